/// <summary>
/// 商城道具定义
/// </summary>
public class ShopDefine
{
    /// <summary>
    /// Empty constructor; the class only serves as a container for the nested enums.
    /// </summary>
    public ShopDefine()
    {
    }

    /// <summary>
    /// 麻将专用道具类型
    /// </summary>
    public enum MaJiangZhuanYongType : int
    {
        /// <summary>
        /// These values, 71 to 78, are also used by PropID's Tatto_Man3 to Tatto_Man10, so a raw
        /// number has to be cast to the enum that fits its context.
        /// </summary>
        纹身 = 71,
        戒指 = 72,
        手指甲 = 73,
        腕 = 74,
        拇指 = 75,
        食指 = 76,
        无名指 = 77,
        小指 = 78,
    }

    /// <summary>
    /// 道具ID
    /// </summary>
    public enum PropID : int
    {
        /// <summary>
        /// The numeric value is what identifies a prop; declaration order does not matter, as
        /// MyWatch = 18 placed between 17 and 19 shows.
        /// </summary>
        Small_Speaker = 14,
        Big_Speaker = 16,
        ZuanJie_Man = 17,
        ZuanJie_Woman = 19,
        MyWatch = 18,
        Tatto_Man = 20,
        Tatto_Woman = 21,
        FoZhu_Man = 22,
        ShouLian_Woman = 23,
        Watch_Woman = 24,
        PiHuWan_Man = 25,
        WanWatch_Woman = 26,
        Fingernail_Blue = 27,
        Fingernail_Red = 28,
        Fingernail_Yellow = 29,
        kullou_ring = 30,
        ying_ring = 31,
        yinyang_ring = 32,
        gutou_ring = 33,
        lv_ring = 34,
        gold_ring = 35,
        glodbule_ring = 36,
        yanjing_ring = 37,
        xinxing_ring = 38,
        mao_ring = 39,
        ciqi_ring = 40,
        goldfloer_ring = 41,
        maonao_ring = 42,
        redF_ring = 43,
        zihua_ring = 44,
        start_s_ring = 45,
        longbanzhi_ring = 46,
        banzhi_ring = 47,
        pibiao_watch = 48,
        dianzibiao_watch = 49,
        jinshe_shoulian = 50,
        pengke_shoulian = 51,
        jiaoquan2_shoulian = 52,
        heart_shoulian = 53,
        fangxing_shoulian = 54,
        jiaoquan1_shoulian = 55,
        jiaodai_shoulian = 56,
        start_shoulian = 57,
        hudie_shoulian = 58,
        /// <summary>
        /// Values 59 to 68 and 96 to 101 have only numbered names, and ToString returns exactly
        /// those names.
        /// </summary>
        Prop_59 = 59,
        Prop_60 = 60,
        Prop_61 = 61,
        Prop_62 = 62,
        Prop_63 = 63,
        Prop_64 = 64,
        Prop_65 = 65,
        Prop_66 = 66,
        Prop_67 = 67,
        Prop_68 = 68,
        Tatto_Man1 = 69,
        Tatto_Man2 = 70,
        Tatto_Man3 = 71,
        Tatto_Man4 = 72,
        Tatto_Man5 = 73,
        Tatto_Man6 = 74,
        Tatto_Man7 = 75,
        Tatto_Man8 = 76,
        Tatto_Man9 = 77,
        Tatto_Man10 = 78,
        Tatto_Man11 = 79,
        Tatto_Man12 = 80,
        Tatto_Man13 = 81,
        Tatto_Man14 = 82,
        Tatto_Man15 = 83,
        Tatto_Man16 = 84,
        Tatto_Man17 = 85,
        Tatto_Man18 = 86,
        Tatto_Woman1 = 87,
        Tatto_Woman2 = 88,
        Tatto_Woman3 = 89,
        Tatto_Woman4 = 90,
        Tatto_Woman5 = 91,
        Tatto_Woman6 = 92,
        Tatto_Woman7 = 93,
        Tatto_Woman8 = 94,
        Tatto_Woman9 = 95,
        Prop_96 = 96,
        Prop_97 = 97,
        Prop_98 = 98,
        Prop_99 = 99,
        Prop_100 = 100,
        Prop_101 = 101,
        /// <summary>
        /// 102 is the highest PropID value.
        /// </summary>
        xiuzi_point = 102,
    }

    /// <summary>
    /// 道具类型
    /// </summary>
    public enum PropType : int
    {
        /// <summary>
        /// Only 1, 7 and 8 are named; casting any other int, such as 2, gives a PropType whose
        /// ToString prints "2".
        /// </summary>
        形象 = 1,
        麻将专用 = 7,
        消耗品 = 8,
    }
}
