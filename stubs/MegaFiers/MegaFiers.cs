// Stand-in for the MegaFiers mesh-deformation plug-in: only the two types src/MegaEnums.cs names as field types.
using UnityEngine;

public class MegaBox3
{
}

public class MegaModifiers : MonoBehaviour
{
}
