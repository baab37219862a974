/*
 * Declares a nested enum listing three players: left, right and self.
 */
using UnityEngine;

public class DDZ_Enum
{
    public enum ChuPaiPlayer
    {
        LeftPlayer,
        RightPlayer,
        Self
    }
}
