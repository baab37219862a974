/*
 * Holds static fields shared across the card interface: mouse press state, selected card names,
 * the next card behaviour, the player info toggle, the hovered object name and a mouse direction.
 */
using System.Collections.Generic;

public class YbhsCardConstant
{
    /// <summary>
    /// 鼠标是否已经点击
    /// </summary>
    public static bool IsMouseDown = false;

    public static List<string> CardListBySelected = new List<string>();

    /// <summary>
    /// 下一个牌的行为
    /// </summary>
    public static EnumYbhsCardBehavior NextBehavior = EnumYbhsCardBehavior.NoBehavior;

    /// <summary>
    /// 是否显示人物信息
    /// </summary>
    public static bool isShowPlayerInfo = false;

    /// <summary>
    /// 当前鼠标的碰撞对象的名称
    /// </summary>
    public static string MouserEnterObjName = string.Empty;

    public static HsCardMouseDirectionEnum CardDirection = HsCardMouseDirectionEnum.None;
};
