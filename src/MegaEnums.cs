/*
 * Declares option enums for mesh-deformation settings, including axes, colour and weight channels,
 * falloff shapes, integrators, interpolation, job kinds, and paint and repeat modes. It also
 * declares MegaModContext, a struct grouping a bounding box, an offset, a MegaModifiers reference
 * and a GameObject so they travel as one value.
 */
using UnityEngine;

public enum MegaAxis
{
    X = 0,
    Y = 1,
    Z = 2
}

public enum MegaBlendAnimMode
{
    Replace = 0,
    Additive = 1
}

public enum MegaChannel
{
    Red = 0,
    Green = 1,
    Blue = 2,
    Alpha = 3
}

public enum MegaEffectAxis
{
    X = 0,
    Y = 1,
    XY = 2
}

public enum MegaFallOff
{
    Gauss = 0,
    Linear = 1,
    Point = 2
}

public enum MegaIntegrator
{
    Euler = 0,
    Verlet = 1,
    VerletTimeCorrected = 2,
    MidPoint = 3
}

public enum MegaInterpMethod
{
    None = 0,
    Linear = 1,
    Bez = 2
}

public enum MegaJobType
{
    Modifier = 0,
    FaceNormalCalc = 1,
    VertexNormalCalc = 2,
    FaceTangentCalc = 3,
    VertexTangentCalc = 4
}

public enum MegaMeltMat
{
    Ice = 0,
    Glass = 1,
    Jelly = 2,
    Plastic = 3,
    Custom = 4
}

public enum MegaModChannel
{
    /// <summary>
    /// Verts through Selection are single bits from 1 to 128, so they can be OR-combined without
    /// overlap; All = 32767 has the low 15 bits set and so contains every listed bit. Without a
    /// Flags attribute, ToString on a combined value returns the number rather than names.
    /// </summary>
    None = 0,
    Verts = 1,
    UV = 2,
    UV1 = 4,
    UV2 = 8,
    Normals = 16,
    Tris = 32,
    Col = 64,
    Selection = 128,
    All = 32767
}

public struct MegaModContext
{
    public MegaBox3 bbox;
    public Vector3 Offset;
    public MegaModifiers mod;
    public GameObject go;
}

public enum MegaNormType
{
    Normals = 0,
    Vertices = 1,
    Average = 2
}

public enum MegaNormalMethod
{
    Unity = 0,
    Mega = 1
}

public enum MegaPaintMode
{
    Add = 0,
    Subtract = 1,
    Set = 2,
    Multiply = 3
}

public enum MegaRepeatMode
{
    Loop = 0,
    Clamp = 1,
    PingPong = 2
}

public enum MegaRubberType
{
    Custom = 0,
    SoftRubber = 1,
    HardRubber = 2,
    Jelly = 3,
    SoftLatex = 4
}

public enum MegaWeightChannel
{
    /// <summary>
    /// The first four values match MegaChannel; None = 4 adds a no-channel option.
    /// </summary>
    Red = 0,
    Green = 1,
    Blue = 2,
    Alpha = 3,
    None = 4
}

public enum MeshShapeType
{
    Fill = 0,
    Tube = 1,
    Line = 2,
    Lathe = 3
}
