/*
 * Holds the card game's shared client state in static fields and defines small holders for values
 * passed between game scripts. The four message parameter classes and MatchResultClass take every
 * value in their constructor and expose only getters, so their fields never change after
 * construction. The card lists they hold are the caller's own list objects, not copies.
 * GlobalEngin keeps the current room, the local cards, selections, match results and window
 * visibility flags in static members that any script can read. It also provides comparison methods
 * shaped for List<T>.Sort.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartFoxClientAPI.Data;


namespace MagicJoker
{
    public class ThrowRequestMessageParam
    {
        private string m_Name;
        private RealName m_RealName;
        private bool m_FirstMoveFlag;
        private List<CardClass> m_ThrownCards;
        public ThrowRequestMessageParam(string name, RealName realName, bool firstMoveFlag, List<CardClass> thrownCards)
        {
            m_FirstMoveFlag = firstMoveFlag;
            m_ThrownCards = thrownCards;
            m_RealName = realName;
            m_Name = name;
        }

        public bool GetFirstMoveFlag()
        {
            return m_FirstMoveFlag;
        }

        public List<CardClass> GetThrownCards()
        {
            return m_ThrownCards;
        }

        public RealName GetRealName()
        {
            return m_RealName;
        }

        public string GetName()
        {
            return m_Name;
        }
    }

    public class GiveUpMessageParam
    {
        private string m_Name;
        private RealName m_RealName;
        public GiveUpMessageParam(string name, RealName realName)
        {
            m_Name = name;
            m_RealName = realName;
        }

        public string GetName()
        {
            return m_Name;
        }

        public RealName GetRealName()
        {
            return m_RealName;
        }
    }

    public class ThrowMessageParam
    {
        private string m_Name;
        private RealName m_RealName;
        private List<CardClass> m_ThrownCards;

        public ThrowMessageParam(string name, RealName realName, List<CardClass> thrownCards)
        {
            m_Name = name;
            m_RealName = realName;
            m_ThrownCards = thrownCards;

        }

        public List<CardClass> GetThrownCards()
        {
            return m_ThrownCards;
        }

        public RealName GetRealName()
        {
            return m_RealName;
        }

        public string GetName()
        {
            return m_Name;
        }
    }

    public class DealMessageParam
    {
        private string m_Name;
        private RealName m_RealName;
        private CardClass m_DealedCard;
        public DealMessageParam(string name, RealName realName, CardClass dealedCard)
        {
            m_Name = name;
            m_RealName = realName;
            m_DealedCard = dealedCard;
        }

        public RealName GetRealName()
        {
            return m_RealName;
        }

        public string GetName()
        {
            return m_Name;
        }

        public CardClass GetDealedCard()
        {
            return m_DealedCard;
        }
    }

    /// <summary>
    /// One row of end-of-match results. ResultWindowControl shows entry 0 in the local player's
    /// area, and for every other row it shows x2 when the remaining card count is exactly 5.
    /// </summary>
    public class MatchResultClass
    {
        int m_UserSite;
        string m_UserName;
        int m_Money;
        int m_remainCards;
        int m_multiple;
        public MatchResultClass(int userSite, string userName, int money, int remainCards, int multiple)
        {
            m_UserSite = userSite;
            m_UserName = userName;
            m_Money = money;
            m_remainCards = remainCards;
            m_multiple = multiple;
        }

        public int GetUserSite()
        {
            return m_UserSite;
        }

        public string GetUserName()
        {
            return m_UserName;
        }

        public int GetMoney()
        {
            return m_Money;
        }

        public int GetRemainCards()
        {
            return m_remainCards;
        }

        public int GetMultiple()
        {
            return m_multiple;
        }
    }
    /// <summary>
    /// Mutable bot record with public fields. The ids, roomId and siteNum start at -1 and the
    /// strings start empty rather than null, so reading a record that was never filled yields -1 or
    /// an empty name instead of throwing.
    /// </summary>
    public class BotInfoClass
    {
    	public int gameUserId = -1;//-1表示作为比赛机器人
        public int dbUserId = -1;
        public string name = string.Empty;
        public string nickName = string.Empty;
        public bool sex = true;
        public int money = 0;
        public int vip = 0;
        public int exp = 0;
        public int winCount = 0;
        public int lostCount = 0;
        public int midCount = 0;
        public int cutCount = 0;
        public int roomId=-1;
        public int siteNum=-1;
        public bool isPlaying;
    }
    /// <summary>
    /// The bots list is created with the object, so bots can be added at once without a null check.
    /// </summary>
    public class RoomBotInfoClass
    {
    	public int roomId;
    	public List<BotInfoClass> bots = new List<BotInfoClass>();
    }
    public static class GlobalEngin
    {
        public static Room curRoom;
        public static int selectedRoomIndex;
        public static List<BotInfoClass> botsInfo = new List<BotInfoClass>();
        static public bool determinedFlag = false;
        static public bool ignoreThrowTimeFlag = false;
        /// <summary>
        /// Sized 13 + 6 = 19 entries, all starting at 0.
        /// </summary>
        static public int[] cardValueStates = new int[13 + 6];
        static public bool isPlaying = true;
        static public bool logged = false;
        /// <summary>
        /// Sized 13 * 4 + 3 = 55 slots, all null until assigned.
        /// </summary>
        static public CardClass[] originCards = new CardClass[13 * 4 + 3];
        /// <summary>
        /// Sized 52 + 2 = 54 texture slots, all null until assigned.
        /// </summary>
        static public Texture2D[] cardTexture = new Texture2D[52 + 2];
        /// <summary>
        /// Five positions, each starting at (0, 0).
        /// </summary>
        public static Vector2[] playerPos = new Vector2[5];
        public static int myUserId = -1;
        public static bool requestFlag = false;
        public static List<CardClass> autoDeterminedCards = new List<CardClass>();
        public static List<CardClass> determinedCards = new List<CardClass>();
        public static List<CardClass> myCards = new List<CardClass>();
        public static List<MatchResultClass> matchResult = new List<MatchResultClass>();
        public static int myLevel;
        public static int currentExp;
        /// <summary>
        /// Starts at -1, and the multiple below starts at 1, until game code sets them.
        /// </summary>
        static public int firstThrowSite = -1;
        static public int currentMultiple = 1;
        static public int gameRemainCardsCount = 0;
        /// <summary>
        /// MessageControl flips these flags in its toggle methods and then enables or disables the
        /// matching panel to follow them.
        /// </summary>
        static public bool broadCastMessageShow = false;
        static public bool broadCastInviteShow = false;
        static public bool settingWindowShow = false;
        static public bool exitWindowShow = false;
        static public bool isPickedCard = false;
        static public bool firstPickedCardState = false;
        //将cardValue的值14和16转为1和2(但aValue与kValue的cardValue不变)。
        static public int ConvertCardValueToOriginal(int cardValue)
        {
            // Only 14 and 16 are remapped. Every other value, e.g. 15 or 13, comes back unchanged.
            switch (cardValue)
            {
                case 14:
                    return 1;
                case 16:
                    return 2;
                default:
                    return cardValue;
            }
        }

        /// <summary>
        /// Orders results by ascending seat for List.Sort. Seats 2 and 0 give 1, so seat 0 sorts
        /// first. Equal seats give 0 and keep no defined order.
        /// </summary>
        static public int CompareMatchSite(MatchResultClass a, MatchResultClass b)
        {
            if (a.GetUserSite() == b.GetUserSite())
            {
                return 0;
            }
            if (a.GetUserSite() > b.GetUserSite())
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Ascending order by card value only; suit or virtual value is not considered, so cards of
        /// equal value compare as 0.
        /// </summary>
        static public int CompareCard(CardClass a, CardClass b)
        {
            if (a.GetCardValue() == b.GetCardValue())
            {
                return 0;
            }
            if (a.GetCardValue() > b.GetCardValue())
            {
                return 1;
            }
            return -1;
        }
        /// <summary>
        /// Same test as CompareCard with the sign flipped, so sorting puts the highest value first.
        /// For example, values 3 and 9 give 1, which places 9 before 3.
        /// </summary>
        static public int DeCompareCard(CardClass a, CardClass b)
        {
            if (a.GetCardValue() == b.GetCardValue())
            {
                return 0;
            }
            if (a.GetCardValue() < b.GetCardValue())
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Compares each card by its effective value: the virtual value when it is non-zero,
        /// otherwise the card value. The four branches only decide which side supplies a virtual
        /// value. For example, a with virtual 5 against b with card value 7 and no virtual value
        /// gives -1. A virtual value of 0 counts as unset, so it is never compared as 0.
        /// </summary>
        static public int CompareCard_J(CardClass a, CardClass b)
        {
            if (a.GetVirtualValue() != 0 && b.GetVirtualValue() != 0)//比较虚拟值
            {
                if (a.GetVirtualValue() == b.GetVirtualValue())
                {
                    return 0;
                }
                if (a.GetVirtualValue() > b.GetVirtualValue())
                {
                    return 1;
                }
                return -1;
            }
            else if (a.GetVirtualValue() != 0)
            {
                if (a.GetVirtualValue() == b.GetCardValue())
                {
                    return 0;
                }
                if (a.GetVirtualValue() > b.GetCardValue())
                {
                    return 1;
                }
                return -1;
            }
            else if (b.GetVirtualValue() != 0)
            {
                if (a.GetCardValue() == b.GetVirtualValue())
                {
                    return 0;
                }
                if (a.GetCardValue() > b.GetVirtualValue())
                {
                    return 1;
                }
                return -1;
            }
            if (a.GetCardValue() == b.GetCardValue())
            {
                return 0;
            }
            if (a.GetCardValue() > b.GetCardValue())
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Mirror of CompareCard_J with &lt; in place of &gt;, giving descending order of effective
        /// value. For example, a with virtual 5 against b with card value 7 gives 1, so 7 sorts
        /// first.
        /// </summary>
        static public int DeCompareCard_J(CardClass a, CardClass b)
        {
            if (a.GetVirtualValue() != 0 && b.GetVirtualValue() != 0)//比较虚拟值
            {
                if (a.GetVirtualValue() == b.GetVirtualValue())
                {
                    return 0;
                }
                if (a.GetVirtualValue() < b.GetVirtualValue())
                {
                    return 1;
                }
                return -1;
            }
            else if (a.GetVirtualValue() != 0)
            {
                if (a.GetVirtualValue() == b.GetCardValue())
                {
                    return 0;
                }
                if (a.GetVirtualValue() < b.GetCardValue())
                {
                    return 1;
                }
                return -1;
            }
            else if (b.GetVirtualValue() != 0)
            {
                if (a.GetCardValue() == b.GetVirtualValue())
                {
                    return 0;
                }
                if (a.GetCardValue() < b.GetVirtualValue())
                {
                    return 1;
                }
                return -1;
            }

            if (a.GetCardValue() == b.GetCardValue())
            {
                return 0;
            }
            if (a.GetCardValue() < b.GetCardValue())
            {
                return 1;
            }
            return -1;
        }
    }
}
