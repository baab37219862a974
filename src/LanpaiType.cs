/// <summary>
/// What a MoreSelectAction option sends, as Main sets MoreLanPaiType: 0 a chow choice, 1 a concealed
/// kong, 2 a ready-hand (kou ting) concealed kong, 3 an added kong (Main.MoreAnGang's type).
/// </summary>
public enum LanpaiType
{
    MORECHI = 0,
    ANGANG = 1,
    KOUTINGAANGANG = 2,
    JIANGANG = 3,
}
