// Stand-in for Unity's standard-assets image effect MotionBlur: a camera component the scripts turn on and off; nothing is rendered.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
