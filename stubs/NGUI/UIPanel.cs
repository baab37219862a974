// Stand-in for NGUI's UIPanel: the component that draws the widgets under it; here only enabled or not.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
