/// <summary>
/// Tile suit values as Dzmj_LanPaiRule and Dzmj_Main compare them with MaJiang.Suite (the high four
/// bits of a tile code): 17..25 wan, 33..41 suo, 49..57 bing, 65..68 winds, 81..83 dragons, 97..104
/// flowers (the codes DZMJ_PeiPaiQi builds; the same values as MaJiangSuite).
/// </summary>
public static class Suite
{
    public const int Wan = 16;
    public const int Suo = 32;
    public const int Bing = 48;
    /// <summary>Winds (东南西北).</summary>
    public const int ZiSe = 64;
    /// <summary>Dragons (中发白).</summary>
    public const int ShiSe = 80;
    /// <summary>Flowers (春夏秋冬梅兰竹菊), replaced at once by a draw (补花).</summary>
    public const int HuaSe = 96;
}
