/*
 * Collects shared constants for several card and mahjong games and their lobby UI. It holds enums
 * for screens, seats, player and round states, tiles, card points and scoring patterns. Small
 * structs carry block-notification, scroll-message and hall-server data, and interfaces describe
 * menu items, resource loaders and showable states. Nothing here has behaviour; explicit numbers
 * pin each member to a fixed integer. The regions repeat similar enums per game with differing
 * numbers, so a value from one game's enum can't be reused in another's without checking.
 */
using System;
using System.Collections;

public enum CurrentState
{
    GameSelect, RoomSelect, DeskSelect, HomePage
}

public enum IMGFormat
{
    Tga,Jpg
}

public enum ShowQualityEnum
{
    Simple, Good, Fantastic
}

public enum MsgDialogType
{
    Infomation, Question, Alert, JinBiBuZu, Prize,MatchTip
}

public enum HuMenSoundEnum
{
    /// <summary>
    /// The first member takes the implicit value 0, so a default or unset HuMenSoundEnum equals it.
    /// </summary>
    未初始化,男声一, 男声二, 女声一, 女声二
}
public enum GameEventName
{
    /// <summary>
    /// Numbering starts at 1, so default(GameEventName), which is 0, matches no named event; ESWN,
    /// VipLevel, Hua, Feng and Jian below likewise leave 0 unnamed.
    /// </summary>
    GameBegin = 1, BuHuaAction = 2, ChuPaiAction = 3,
    ChiPaiAction = 4, PengPaiAction = 5, GangPaiAction = 6,
    HuPaiAction = 7, TingAction = 8, FangQiAction = 9
}

public enum ESWN
{
    east = 1, south = 2, west = 3, north = 4

}


public enum VipLevel
{
    蓝钻 = 1, 红钻 = 2, 皇冠 = 3
}

/// <summary>
/// Waiting, Gameing, Ending and Ready take 0–3 in order; Init and Free share Waiting's 0, so
/// ToString on 0 may print any of the three names, and switch labels for two of them would be
/// duplicates that fail to compile.
/// </summary>
public enum GameStatus
{
    Waiting, Gameing, Ending,
    Ready,                          // 已准备，等待开局
    Init = Waiting, Free = Waiting  // 未在游戏中（同 Waiting）
}

public enum DeskPosition
{
    /// <summary>
    /// Init = -1 marks no seat; 0–3 are seat indices, so a valid position can index a four-element
    /// array directly while Init must be checked first.
    /// </summary>
    Init = -1, Zero = 0, One = 1, Two = 2, Three = 3
}

public enum PlayerState
{
    /// <summary>
    /// Numbers 6–18 have no member; casting such an integer still succeeds and yields an unnamed
    /// PlayerState value.
    /// </summary>
    USER_NO_STATE = 0,
    USER_LOOK_STATE = 1,
    USER_SITTING = 2,
    USER_ARGEE = 3,
    USER_WATCH_GAME = 4,
    USER_DESK_AGREE = 5,
    USER_FORCEQUIT_GAME = 19,
    USER_CUT_GAME = 20,
    USER_PLAY_GAME = 21,
}

public enum AlllInvitedState
{
    ALLOW_ALL, ALLOW_FRIENDS, NO_ALLOW
}

public enum AllowChatInSecretState
{
    ALLOW_ALL, ALLOW_FRIENDS, NO_ALLLOW
}

public enum SettingFormState
{
    SHOW_FORM,
    HIDE_FORM,
}

public enum BlockType
{
    Chi = 0, Peng = 1, Gang = 2, Ting = 3, Hu = 4

}

/// <summary>
/// Being a struct, assigning or passing it copies all three fields together.
/// </summary>
public struct TCMD_NOTIFY_Block
{
    public BlockType blockType;
    public MaJiang LastMJ;
    public DeskPosition DeskIndex;
}

public enum PlayerAction
{
    吃 = 0, 碰 = 1, 杠 = 2, 胡 = 3, 扣听 = 4, 扣听暗杠 = 5, 听牌 = 6, 自摸 = 7, 补花 = 8
}

public enum PaiZuHe
{
    无类型 = 0, 对子 = 1, 顺子 = 2, 刻子 = 3, 碰子 = 4, 杠子 = 5
}

public enum Hua
{
    春 = 1, 夏 = 2, 秋 = 3, 冬 = 4, 梅 = 5, 兰 = 6, 竹 = 7, 菊 = 8
}

public enum Feng
{
    东 = 1, 南 = 2, 西 = 3, 北 = 4
}

public enum Jian
{
    中 = 1, 发 = 2, 白 = 3
}

public enum FanXing
{
    扣听 = 1, 手把一 = 2, 海底捞月 = 3, 杠上开花 = 4, 杠后炮 = 5, 抢杠 = 6,
    飘胡 = 7, 七小对 = 8, 清一色 = 9, 混一色 = 10
}


public enum MaJiangSuite
{
    /// <summary>
    /// Values step by 16 (0x10 through 0x60), so each uses only the high four bits of a byte;
    /// adding any number from 1 to 15 keeps it distinct from every other suit, e.g. 条 + 5 = 37.
    /// </summary>
    万 = 16, 条 = 32, 筒 = 48, 风 = 64, 箭 = 80, 花 = 96
}

public enum HuaTuSuite
{
    /// <summary>
    /// Months advance by 4 from 44 to 80, while 炸弹 sits apart at 99.
    /// </summary>
    一月 = 44, 二月 = 48, 三月 = 52, 四月 = 56, 五月 = 60, 六月 = 64, 七月 = 68, 八月 = 72, 九月 = 76, 十月 = 80,
    炸弹 = 99
}


public enum DeskDircetion
{
    当前 = 0, 右边 = 1, 对面 = 2, 左边 = 3
}

public enum RightNavState
{
    ShowPlayerlist = 0, Showjiangjuan = 1, Showfriends = 2
}


public struct ScrollMsgStruct
{
    public string Msg;
    public byte Type;//1 大号顶部滚动 2 小号信息滚动
}



 public enum MenuListState
 {
     SHOW_MENULIST,//显示菜单列表
     HIDE_MENULIST,//隐藏菜单列表
 }

public struct HallServerInfo
{
    public int port;//大厅连接的Game端口
    public int onlinePlayers;//大厅在线玩家数
    public string lobbyIpAddr;
}


public interface IMenuItem
{
    /// <summary>
    /// 菜单项画出来的时候执行的函数
    /// </summary>
    void draw();
    /// <summary>
    /// 菜单项当被点击之后执行的函数
    /// </summary>
    void execute();
}

public interface IResLoader
{
	/// <summary>
	/// Returning IEnumerator lets Load be stepped as a Unity coroutine, with LoadingProgress
	/// readable between steps.
	/// </summary>
	IEnumerator Load ();
	void Dispose ();
	
	float LoadingProgress { get; }

}

public interface IState
{
    void show();
    void closed();

}
#region 息烽晃晃麻将专用类
/// <summary>
/// Dispose is redeclared with new but keeps IDisposable's signature, so one public Dispose method
/// on an implementing class satisfies both interfaces.
/// </summary>
public interface IYbhsGameState : IDisposable
{
    void Execution();
    void InitGameData();
    void OnEnd();
    new void Dispose();
}
/// <summary>
/// 游戏状态枚举(上传服务器)
/// </summary>
public enum YbhsGameStateFromServerEnum
{
	LiangCardOrJiuCard = 1,/// <summary>亮牌或者酒牌</summary>
	DingCardOrSurrender = 2,/// <summary>顶牌</summary>
	RoundStart = 3/// <summary>牌局开始</summary>
}
/// <summary>
/// 晃晃麻将牌局状态
/// </summary>
public enum YbhsPlayingState
{
	NOState = 0,/// <summary>初始状态</summary>
	WaitForChuPai = 1,/// <summary>等待出牌</summary>
	ChuPai = 2,/// <summary>出牌</summary>
	WaitForChaPai = 3,/// <summary>等待叉牌</summary>
	WaitForGouPai = 4,/// <summary>等待勾牌</summary>
	Pass = 5,/// <summary>不要</summary>
	LiangPai = 6,/// <summary>亮牌</summary>
	JiuPai = 7,/// <summary>酒牌</summary>
	DingPai = 8,/// <summary>顶牌</summary>
	WaitForBidCard = 9/// <summary>等待爆炸牌</summary>
}
/// <summary>
/// 角色显示状态
/// </summary>
public enum YbhsRoleStateEnum
{
	NoState = 0,/// <summary>无状态</summary>
	SelectRole = 1,/// <summary>未选择</summary>
	SitDown = 2,/// <summary>选择</summary>
	Playing = 3,/// <summary>游戏中</summary>
	Waitting = 4,/// <summary>等待中</summary>
	Happiness = 5,/// <summary>高兴</summary>
	Sad = 6/// <summary>忧伤</summary>
}
/// <summary>
/// 玩家坐的位置
/// </summary>
public enum YbhsRoleSeatIDEnum
{
	/// <summary>
	/// NoSeat is 4, one past the seats 0–3, whereas JlhsRoleSeatIDEnum uses -1 for no seat, so the
	/// integer can't be copied between the two unchanged for that case.
	/// </summary>
	NoSeat = 4,/// <summary>没座位</summary>
	RightDown = 0,/// <summary>右下座位</summary>
	RightUp = 1,/// <summary>右上座位</summary>
	LeftUp = 2,/// <summary>左上座位</summary>
	LeftDown = 3/// <summary>左下座位</summary>
}
/// <summary>
/// 气泡显示状态
/// </summary>
public enum YbhsRoleBubbleCircleEnum
{
	LiangPai = 1,/// <summary>亮牌</summary>
	JiuPai = 2,/// <summary>酒牌</summary>
	DingPai = 3,/// <summary>顶牌</summary>
	ChaPai = 4,/// <summary>叉牌</summary>
	GouPai = 5,/// <summary>勾牌</summary>
	Pass = 6/// <summary>不要</summary>
}
public enum YbhsRoleBubbleRectEnum
{
	LiangPai = 1,/// <summary>亮牌</summary>
	JiuPai = 2,/// <summary>酒牌</summary>
	DingPai = 3,/// <summary>顶牌</summary>
	ChaPai = 4,/// <summary>叉牌</summary>
	GouPai = 5/// <summary>勾牌</summary>
}
/// <summary>
/// 牌的方向
/// </summary>
public enum YBHTDeskDircetion
{
	当前位置 = 0,
	一号位置 = 1
}
/// <summary>
/// 爆炸牌的花色
/// </summary>
public enum YBHTKind
{
	光 = 0,
	根 = 1,
	地 = 2,
	皮 = 3,
	特殊 = 4,
	无 = 5
}
#endregion

#region 掼蛋专用枚举
//牌的花色
public enum EnumCardVariety
{
	FANGKUAI = 1,
	MEIHUA = 2,
	HONGTAO = 3,
	HEITAO = 4,
	SMALLKING = 5,
	BIGKING = 6
}
#endregion

#region 接炸胡专用
public enum EnumJlhsCardPoint
{
    Three = 3,
    Four = 4,
    Five = 5,
    Six = 6,
    Seven = 7,
    Eight = 8,
    Nine = 9,
    Ten = 10,
    J = 11,
    Q = 12,
    K = 13,
    A = 14,
    Two = 15,
    SMALLKING = 16,
    BIGKING = 17
}
//接炸胡的牌的类型
public enum EnumJlhsCardType
{
    NoCardType = 0,	//没牌型
	SingleCard = 1,		//单牌
	SingleRenTen = 2,		//单人头
	Pair = 3,	//对子牌
	Dragon  = 4,			//顺子牌
	DoubleDragon = 5,		//连对牌
    Cannon = 6,		//炮
    Boom = 7,		//炸弹
    DoubleRedTen = 8,			//双红十
	/// <summary>
	/// Value 9 is skipped here; EnumYbhsCardType gives 9 to DoubleRedTen and 10 to DoubleBlackTen,
	/// so only DoubleBlackTen has the same number in both enums.
	/// </summary>
	DoubleBlackTen = 10,		//双黑十


}

//接炸胡:亮牌或者酒牌
public enum EnumJlhsBidCardType
{
	NoBidCard = 0,		//没有亮牌以及酒牌
	SingleRedTen = 1,		//单红十
	DoubleRedTen = 2,		//双红十
	JiuCardCannon = 3,	//酒牌炮
	JiuCardBoom = 4		//酒牌炸弹

}

public enum JlhsGameStateFromServerEnum
{
    /// <summary>
    /// Value 2 has no member, unlike YbhsGameStateFromServerEnum, which uses 2 for
    /// DingCardOrSurrender.
    /// </summary>
    LiangCardOrJiuCard = 1,
    RoundStart = 3
}

public enum JlhsPlayingState
{
    NOState = 0,
    WaitForChuPai = 1,
    ChuPai = 2,
    /// <summary>
    /// Numbering differs from YbhsPlayingState, where Pass is 5 and LiangPai 6, so the two can't be
    /// cast into each other.
    /// </summary>
    Pass = 3,
    LiangPai = 4,
    JiuPai = 5,
    WaitForBidCard = 6
}

public enum JlhsRoleStateEnum
{
    NoState = 0,
    SelectRole = 1,
    SitDown = 2,
    Playing = 3,
    Waitting = 4,
    Happiness = 5,
    Sad = 6
}

public enum JlhsRoleSeatIDEnum
{
    NoSeat = -1,
    RightDown = 0,
    RightUp = 1,
    LeftUp = 2,
    LeftDown = 3
}

public enum JlhsRoleBubbleCircleEnum
{
    LiangPai = 1,
    JiuPai = 2,
    /// <summary>
    /// Pass keeps 6, the same number as in YbhsRoleBubbleCircleEnum, even though 3–5 are unused
    /// here.
    /// </summary>
    Pass = 6
}

public enum JlhsRoleBubbleRectEnum
{
    LiangPai = 1,
    JiuPai = 2
}

#endregion

#region 息烽晃晃麻将专用枚举
//牌点数
public enum EnumYbhsCardPoint
{
    /// <summary>
    /// Same point values as EnumJlhsCardPoint, but the two are separate types and need an explicit
    /// cast between them.
    /// </summary>
    Three = 3,
    Four = 4,
    Five = 5,
    Six = 6,
    Seven = 7,
    Eight = 8,
    Nine = 9,
    Ten = 10,
    J = 11,
    Q = 12,
    K = 13,
    A = 14,
    Two = 15,
    SMALLKING = 16,
    BIGKING = 17
}
//息烽晃晃牌的类型
public enum EnumYbhsCardType
{
    NoCardType = 0,//没牌型
    SingleCard = 1,//单牌
    Pair = 2,//对子牌
    Dragon = 3,//顺子牌
    MaxDragon = 4, //滴滴答
    DoubleDragon = 5, //连对牌
    Cannon = 6,//炮（叉，勾）
    Sisibi = 7, //四四（叉，勾）
    Boom = 8,//炸弹
    DoubleRedTen = 9,//双红十
    DoubleBlackTen = 10, //双黑十
    ChaCard = 11,
    GouCard = 12

}
//息烽晃晃:亮牌或者酒牌
public enum EnumYbhsBidCardType
{
    NoBidCard = 0, //没有亮牌以及酒牌
    SingleRedTen = 1, //单红十
    DoubleRedTen = 2, //双红十
    JiuCardCannon = 3, //酒牌炮（酒牌叉）
    JiuCardBoom = 4 //酒牌炸弹

}
//息烽晃晃牌的行为
public enum EnumYbhsCardBehavior
{
    NoBehavior = 0,
    MoveUp=1,
    MoveDown=2
}
#endregion

#region 牌的花色

public enum HsCardMouseDirectionEnum
{
    None = 0,    //无方向
    LefToRight = 1,//从左到右
    RightToLeft = 2//从右到左
}

/// <summary>
/// Members and values are identical to HsCardMouseDirectionEnum, yet the types differ, so
/// converting needs a cast.
/// </summary>
public enum DirectionEnum
{
    None = 0,    //无方向
    LefToRight = 1,//从左到右
    RightToLeft = 2//从右到左
}
#endregion

#region 牛逼斗地主
public enum DZMJ_FanXing
{
    /// <summary>
    /// Numbered consecutively from 1 to 81 with no gaps, so any integer in that range casts to a
    /// named pattern.
    /// </summary>
    花牌 = 1, 自摸 = 2, 坎张 = 3, 边张 = 4, 无字 = 5, 明杠 = 6, 断幺 = 7, 暗杠 = 8, 连六 = 9, 平和 = 10, 箭刻 = 11, 花龙 = 12, 清龙 = 13, 全小 = 14,
    全中 = 15, 全大 = 16, 七对 = 17, 三杠 = 18, 四杠 = 19, 单钓将 = 20, 缺一门 = 21, 幺九刻 = 22, 老少副 = 23, 喜相逢 = 24, 一般高 = 25, 双暗刻 = 26,
    双同刻 = 27, 四归一 = 28, 门前清 = 29, 门风刻 = 30, 圈风刻 = 31, 和绝张 = 32, 双明杠 = 33, 不求人 = 34, 全带幺 = 35, 双箭刻 = 36, 全求人 = 37, 五门齐 = 38,
    混一色 = 39, 碰碰和 = 40, 双暗杠 = 41, 抢杠和 = 42, 无番和 = 43, 推不倒 = 44, 三风刻 = 45, 小于五 = 46, 大于五 = 47, 组合龙 = 48, 全不靠 = 49,
    三暗刻 = 50, 三同刻 = 51, 全带五 = 52, 清一色 = 53, 全双刻 = 54, 混幺九 = 55, 四暗刻 = 56, 字一色 = 57, 小三元 = 58, 小四喜 = 59, 清幺九 = 60, 十三幺 = 61,
    连七对 = 62, 绿一色 = 63, 大三元 = 64, 大四喜 = 65, 杠上开花 = 66, 海底捞月 = 67, 妙手回春 = 68, 七星不靠 = 69, 九莲宝灯 = 70, 三色三步高 = 71, 三色三节高 = 72,
    三色三同顺 = 73, 一色三步高 = 74, 三色双龙会 = 75, 一色三节高 = 76, 一色三同顺 = 77, 一色四步高 = 78, 一色四节高 = 79, 一色四同顺 = 80, 一色双龙会 = 81
}
#endregion

namespace MagicJoker
{
    /// <summary>
    /// 玩家名称
    /// </summary>
    public enum RealName
    {
        /// <summary>
        /// Undefined holds 0, so a default RealName is Undefined.
        /// </summary>
        Undefined = 0,
        Player1 = 1,
        Player2 = 2,
        Player3 = 3,
        Player4 = 4,
        Player5 = 5
    }
    /// <summary>
    /// 牌的花色
    /// </summary>
    public enum CardKind
    {
        /// <summary>
        /// Numbering starts at 1, so default(CardKind), which is 0, is no named kind.
        /// </summary>
        Spade = 1,
        Heart = 2,
        Clover = 3,
        Diamond = 4,
        Crown = 5,
        Queen = 6
    }
}
