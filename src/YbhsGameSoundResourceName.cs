/*
 * Names sound resources as fixed one-word strings with no format placeholders, so callers use them
 * directly.
 */
using UnityEngine;

public class YbhsGameSoundResourceName
{
    public const string Sound_GameObjcet_BackGround = "BackGround";
    public const string Sound_GameObjcet_Deal = "Deal";
    public const string Sound_GameObjcet_ShowCardSound = "ShowCard";
    public const string Sound_GameObjcet_Shuffling = "Shuffling";
}
