/*
 * Wraps one player seat at the card table. It keeps that player's scene data and owns the display
 * objects for the body, mini info, bubbles, text tips, rank, LiangPai and JiuPai effects and
 * voice. For the local player's seat it also owns the info panel, the buttons and the hand
 * container. Nothing visual exists after construction: assigning SeatDirection while Seat is not
 * NoSeat builds these objects through InitOtherVO, and assigning it while Seat is NoSeat tears
 * them down through ClearVO, so Seat has to be set before SeatDirection. Most public members
 * forward to one of these objects, and many return early when it has not been built yet. Card IDs
 * arrive as delimited strings and become textured card GameObjects kept in separate lists for the
 * hand, the cards just played and the cards left at the end, and Dispose disposes the display
 * objects and drops the shared references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一笔喊三角色的动作与数据整合类
/// </summary>
public class YbhsRoleVO : IDisposable
{
    /// <summary>
    /// 游戏资源对象类引用
    /// </summary>
    private YbhsResource GameResource = null;

    /// <summary>
    /// 游戏数据库配置数据
    /// </summary>
    private YbhsGameConfigData GameConfigData = null;

    /// <summary>
    /// 角色详细数据
    /// </summary>
    private YbhsRoleModelInScenes roleDataInScenes = null;

    /// <summary>
    /// 角色Body形象VO
    /// </summary>
    private YbhsRoleBodyVO roleBodyVO = null;

    /// <summary>
    /// 角色迷你信息VO
    /// </summary>
    private YbhsRoleMiniInfoVO roleMiniInfoVO = null;

    /// <summary>
    /// 角色气泡提示VO
    /// </summary>
    private YbhsRoleBubbleVO roleBubbleVO = null;

    /// <summary>
    /// 角色文字提示VO
    /// </summary>
    private YbhsRoleFontTipVO roleFontTipVO = null;

    /// <summary>
    /// 角色按钮形象VO
    /// </summary>
    public YbhsRoleButtonVO RoleButtonVO = null;

    /// <summary>
    /// 角色详细信息VO
    /// </summary>
    private YbhsRoleInfoVO roleInfoVO = null;

    /// <summary>
    /// 角色累计成绩与排名VO
    /// </summary>
    private YbhsRoleRankVO roleRankVO = null;

    /// <summary>
    /// 角色牌形象列表
    /// </summary>
    private YbhsCardListVO cardListVO = null;

    /// <summary>
    /// 亮牌形象Prefab
    /// </summary>
    private YbhsRoleLiangPaiVO roleLiangPaiVO = null;

    /// <summary>
    /// 救牌形象Prefab
    /// </summary>
    private YbhsRoleJiuPaiVO roleJiuPaiVO = null;

    /// <summary>
    /// 当前已出的牌容器
    /// </summary>
    private List<YbhsCardVO> currectOutCardList = null;

    /// <summary>
    /// 剩牌容器
    /// </summary>
    private List<YbhsCardVO> remainCardList = null;

    /// <summary>
    /// 已经播放了准备Prefab标志
    /// </summary>
    private bool hasPlayPrefavsReady = false;

    /// <summary>
    /// 角色喊叫声
    /// </summary>
    private YbhsRoleHumanSound humanSound = null;

    /// <summary>
    /// 亮牌计数
    /// </summary>
    private int countLiangPai = 0;

    /// <summary>
    /// 是否已经释放资源
    /// </summary>
    private bool isDisposed;

    /// <summary>
    /// 角色数据初始化
    /// </summary>
    /// <param name="roleModelInScenes"></param>
    public YbhsRoleVO(YbhsRoleModelInScenes roleModelInScenes, YbhsResource GameResource, YbhsGameConfigData GameConfigData)
    {
        // Every sub-object starts out null and none is created here. Members that forward without
        // a null check need SeatDirection to have been assigned with a real Seat first.
        isDisposed = false;

        // These two shared references are handed down to each sub-object that InitOtherVO creates.
        // Dispose later drops the resource reference.
        this.GameResource = GameResource;
        this.GameConfigData = GameConfigData;

        // The caller's scene data object itself is stored here, not a copy. Every property below
        // reads and writes through it, so changes are visible to anyone else holding the same
        // object.
        roleDataInScenes = roleModelInScenes;
        hasPlayPrefavsReady = false;
        roleMiniInfoVO = null;
        roleBubbleVO = null;
        roleFontTipVO = null;
        RoleButtonVO = null;
        roleInfoVO = null;
        roleRankVO = null;
        cardListVO = null;
        roleLiangPaiVO = null;
        roleJiuPaiVO = null;
        currectOutCardList = null;
        roleBodyVO = null;
        humanSound = null;
    }

    /// <summary>
    /// 初始化其他对象
    /// </summary>
    private void InitOtherVO()
    {
        // The status is written straight into the data instead of going through the CurrectState
        // setter. The setter would touch roleBodyVO, which is only created on the next lines.
        roleDataInScenes.CurrectStatus = YbhsRoleStateEnum.SitDown;

        //-->Body形象
        if (roleBodyVO == null)
        {
            // Each creation is guarded by a null check. Fields that ClearVO does not reset, such
            // as cardListVO and RoleButtonVO, are therefore reused rather than rebuilt when the
            // role is seated again.
            roleBodyVO = new YbhsRoleBodyVO(roleDataInScenes, GameResource);
        }

        //-->MiniInfo
        if (roleMiniInfoVO == null)
        {
            roleMiniInfoVO = new YbhsRoleMiniInfoVO(roleDataInScenes, GameResource);
        }

        //-->Bubble
        if (roleBubbleVO == null)
        {
            // The bubble, font tip and rank objects are placed by the seat direction cast to int,
            // so SeatDirection must already hold the new value when this runs. The SeatDirection
            // setter assigns it before calling here.
            roleBubbleVO = new YbhsRoleBubbleVO((int)roleDataInScenes.SeatDirection, 0, GameResource);
        }

        //-->FontTip
        if (roleFontTipVO == null)
        {
            roleFontTipVO = new YbhsRoleFontTipVO((int)roleDataInScenes.SeatDirection, GameResource);
        }

        //-->Rank|GameOver
        if (roleRankVO == null)
        {
            roleRankVO = new YbhsRoleRankVO((int)roleDataInScenes.SeatDirection, GameResource);
        }

        //-->LiangPai
        if (roleLiangPaiVO == null)
        {
            roleLiangPaiVO = new YbhsRoleLiangPaiVO(GameResource);
        }

        //-->JiuPai
        if (roleJiuPaiVO == null)
        {
            roleJiuPaiVO = new YbhsRoleJiuPaiVO(GameResource);
        }

        //-->HumanSound
        if (humanSound == null)
        {
            // The voice object is exposed through the HumanSound property and stays null until
            // this runs.
            humanSound = new YbhsRoleHumanSound(roleDataInScenes, GameResource);
        }

        //-->判断当前座位是否是自己所在座位，如果是则初始化生成 RoleInfo|CardContainer|RoleButton
        if (roleDataInScenes.SeatDirection == GlobalClass.CurrentPlayer.DeskDirection)
        {
            //-->RoleInfo
            if (roleInfoVO == null)
            {
                // Only the seat matching the current player's desk direction gets the info panel,
                // hand container and buttons. For every other seat these stay null, which is why
                // the card methods further down check cardListVO or depend on it.
                roleInfoVO = new YbhsRoleInfoVO(roleDataInScenes, GameResource, GameConfigData);
            }
            // The panel is shown right away whether it was just created or already existed.
            roleInfoVO.ShowRoleInfo();

            //-->CardContainer
            if (cardListVO == null)
            {
                cardListVO = new YbhsCardListVO();
            }

            //-->RoleButton
            if (RoleButtonVO == null)
            {
                RoleButtonVO = new YbhsRoleButtonVO(GameResource);
            }
        }
    }
        
    /// <summary>
    /// 初始化游戏数据
    /// </summary>
    public void InitGameData()
    {
        // This resets per-game counters before a round: the bubble's remaining-card figure goes to
        // 0 and the LiangPai counter that InitLiangCardPrefab passes by ref also goes back to 0.
        // The bubble is checked because it exists only once the role is seated.
        if(roleBubbleVO != null)
        {
            roleBubbleVO.SetLastCardCount(0);
        }
        countLiangPai = 0;
    }

    /// <summary>
    /// 初始化未准备状态
    /// </summary>
    public void InitNoReady()
    {
        // This clears the flag so that the next PlayPrefabsReady call plays the ready animation
        // again.
        hasPlayPrefavsReady = false;
    }

    /// <summary>
    /// 清空人物所有形象
    /// </summary>
    private void ClearVO()
    {
        // Called from the SeatDirection setter when the seat becomes NoSeat. Each cleared object
        // is set to null, and a null roleBodyVO is what lets a later seat assignment rebuild
        // everything through InitOtherVO.
        Debug.Log("ClearVO: 清空人物所有形象：调用ClearVO方法");

        //-->Body形象
        roleBodyVO.Clear();
        roleBodyVO = null;

        //-->MiniInfo
        roleMiniInfoVO.Clear();
        roleMiniInfoVO = null;

        //-->Bubble
        roleBubbleVO.Clear();
        roleBubbleVO = null;

        //-->FontTip
        roleFontTipVO.Clear();
        roleFontTipVO = null;

        //-->Rank|GameOver
        roleRankVO.Clear();
        roleRankVO = null;

        //-->RoleInfo
        if (roleInfoVO != null)
        {
            // The info panel is null-checked because only the local player's seat ever creates it.
            Debug.Log("ClearVO: 顺便清空详细面板的信息");
            roleInfoVO.Clear();
            roleInfoVO = null;
        }

        //-->LiangPai
        roleLiangPaiVO.Clear();
        roleLiangPaiVO = null;

        //-->JiuPai
        roleJiuPaiVO.Clear();
        roleJiuPaiVO = null;
    }

    /// <summary>
    /// 获取、设置座位编码
    /// </summary>
    public YbhsRoleSeatIDEnum Seat
    {

        get
        {
            // The Seat value is one of the two inputs the SeatDirection setter checks, so it
            // should be assigned before SeatDirection.
            return roleDataInScenes.Seat;
        }

        set
        {
            roleDataInScenes.Seat = value;
        }
    }

    /// <summary>
    /// 获取、设置当前状态
    /// </summary>
    public YbhsRoleStateEnum CurrectState
    {
        get
        {
            return roleDataInScenes.CurrectStatus;
        }

        set
        {
            // The data is updated first. The body texture is then refreshed for any status other
            // than SitDown, which needs the body object to exist.
            roleDataInScenes.CurrectStatus = value;
            if (roleDataInScenes.CurrectStatus != YbhsRoleStateEnum.SitDown)
            {
                roleBodyVO.UpdateBodyPlaneTexture(roleDataInScenes.CurrectStatus);
            }
        }
    }

    /// <summary>
    /// 更改角色Body形象
    /// </summary>
    public void ChangeBody()
    {
        // Assigning SelectRole through the property also triggers the body texture refresh in the
        // setter.
        roleBodyVO.ChangeBody();
        CurrectState = YbhsRoleStateEnum.SelectRole;
    }

    public void ChangeBodyImage(int roleId)
    {
        roleBodyVO.ChangeBodyImage(roleId);
    }

    /// <summary>
    /// 更新角色迷你信息
    /// </summary>
    public void UpdateMiniInfo()
    {
        // Before the mini panel is redrawn, the data is refreshed from the desk's user list.
        if (roleMiniInfoVO == null)
        {
            Debug.Log("roleMiniInfoVO == null");
            return;
        }
        UpdateRoleData();
        roleMiniInfoVO.UpdateMiniInfo();
    }

    /// <summary>
    /// Flush MiniInfo
    /// </summary>
    public void FlushMiniInfo()
    {
        // These three timer icon calls have no null check, so they require the role to be seated.
        roleMiniInfoVO.FlashTimerTipIcon();
    }

    /// <summary>
    /// Display flush MiniInfo
    /// </summary>
    public void DisplayFlushMiniInfo()
    {
        roleMiniInfoVO.DisplayTimerTipIcon();
    }

    /// <summary>
    /// Stop flush MiniInfo
    /// </summary>
    public void StopFlushMiniInfo()
    {
        roleMiniInfoVO.StopTimerTipIcon();
    }
        
    /// <summary>
    /// 显示、隐藏牌提示气泡
    /// </summary>
    public void DisplayBubbleTipChaCard(bool isDisplay,YbhsRoleBubbleCircleEnum bubbleType)
    {
        if(roleBubbleVO == null)
        {
            return;
        }

        if (isDisplay)
        {
            // The seat direction is passed along with the bubble type so the bubble can be placed
            // for this seat.
            roleBubbleVO.DisplayBubbleTipChaCard(bubbleType, (int)roleDataInScenes.SeatDirection);
        }
        else
        {
            roleBubbleVO.HideBubbleTipChaCard();
        }
    }

    /// <summary>
    /// 显示OR隐藏亮牌气泡
    /// </summary>
    public void DisplayBubbleTipLiangCard(bool isDisplay, YbhsRoleBubbleRectEnum type)
    {
        if(roleBubbleVO == null)
        {
            return;
        }

        if (isDisplay)
        {
            roleBubbleVO.DisplayBubbleTipLiangCard(type);
        }
        else
        {
            roleBubbleVO.HideBubbleTipLiangCard();
        }
    }

    /// <summary>
    /// 显示剩牌数量
    /// </summary>
    public void SetLastCardCount(int cardCount)
    {
        // Unlike HideLastCardCount, this has no null check and needs the bubble to exist.
        roleBubbleVO.SetLastCardCount(cardCount);
    }

    /// <summary>
    /// 隐藏剩牌数量
    /// </summary>
    public void HideLastCardCount()
    {
        if(roleBubbleVO == null)
        {
            return;
        }
        roleBubbleVO.HideLastCardCount();
    }

    /// <summary>
    /// 获取剩余牌数
    /// </summary>
    public int GetLastCardCount()
    {
        return roleBubbleVO.GetLastCardCount();
    }

    /// <summary>
    /// 更新剩余牌数
    /// </summary>
    public void UpdateLastCardCount()
    {
        // For the local seat, the figure is simply the number of cards still in the hand
        // container.
        if(cardListVO != null)
        {
            roleBubbleVO.SetLastCardCount(cardListVO.Count);
        }
        else
        {
            // For other seats, the shown figure is reduced by the number of cards just played. For
            // example, 17 minus 3 played gives 14. This relies on DrawOutCards having created
            // currectOutCardList beforehand.
            int lastCardCount = roleBubbleVO.GetLastCardCount();
            lastCardCount -= currectOutCardList.Count;
            roleBubbleVO.SetLastCardCount(lastCardCount);
        }
        
    }

    /// <summary>
    /// 提示Tips 托管
    /// </summary>
    public void DisplayFontTipHosting(bool isDisplay)
    {
        // Each of the font tip toggles below does nothing when the tip object has not been built,
        // and otherwise shows or hides one specific message.
        if(roleFontTipVO == null)
        {
            return;
        }

        if (isDisplay)
        {
            roleFontTipVO.DisplayTipsHosting();
        }
        else
        {
            roleFontTipVO.HideTipsHosting();
        }
    }

    /// <summary>
    /// 提示Tips 牌型不勾勾
    /// </summary>
    public void DisplayFontTipIllegalCardRule(bool isDisplay)
    {
        if(roleFontTipVO == null)
        {
            return;
        }

        if (isDisplay)
        {
            roleFontTipVO.DisplayTipsIllegalCardRule();
        }
        else
        {
            roleFontTipVO.HideTipsIllegalCardRule();
        }
    }

    /// <summary>
    /// 提示Tips 无牌大过
    /// </summary>
    public void DisplayFontTipNoCardBig(bool isDisplay)
    {
        if(roleFontTipVO == null)
        {
            return;
        }

        if (isDisplay)
        {
            roleFontTipVO.DisplayTipsNoCardBig();
        }
        else
        {
            roleFontTipVO.HideTipsNoCardBig();
        }
    }

    /// <summary>
    /// 提示Tips Pass
    /// </summary>
    public void DisplayFontTipPass(bool isDisplay)
    {
        if(roleFontTipVO == null)
        {
            return;
        }

        if (isDisplay)
        {
            roleFontTipVO.DisplayTipsPass();
        }
        else
        {
            roleFontTipVO.HideTipsPass();
        }
    }

    /// <summary>
    /// 提示Tips 等待定牌
    /// </summary>
    public void DisplayFontTipWaitForDingCard(bool isDisplay)
    {
        if(roleFontTipVO == null)
        {
            return;
        }

        if (isDisplay)
        {
            roleFontTipVO.DisplayTipsWaitForDingCard();
        }
        else
        {
            roleFontTipVO.HideTipsWaitForDingCard();
        }
    }

    /// <summary>
    /// 提示Tips 等待亮牌或者丘牌
    /// </summary>
    public void DisplayFontTipWaitForLiangCardOrQiuCard(bool isDisplay)
    {
        if(roleFontTipVO == null)
        {
            return;
        }

        if (isDisplay)
        {
            roleFontTipVO.DisplayTipsWaitForLiangCardOrQiuCard();
        }
        else
        {
            roleFontTipVO.HideTipsWaitForLiangCardOrQiuCard();
        }
    }

    /// <summary>
    /// 显示详细面板
    /// </summary>
    public void DisplayRoleInfo(bool isDisplay)
    {
        if (isDisplay)
        {
            // roleInfoVO exists only for the local player's seat, so this method is meant to be
            // called for that seat only.
            roleInfoVO.ShowRoleInfo();
        }
        else
        {
            roleInfoVO.HideRoleInfo();
        }
    }

    /// <summary>
    /// 更新角色数据
    /// </summary>
    public void UpdateRoleData()
    {
        //-->通过当前桌座位获取当前相应的的实体座位信息数据
        UserInfo currectGameRoleInfoAtDesk = null;
        // The local seat takes its data from the current player. Other seats search the desk's
        // user list for the first non-null user sitting in the same direction.
        if (roleDataInScenes.SeatDirection == GlobalClass.CurrentPlayer.DeskDirection)
        {
            currectGameRoleInfoAtDesk = GlobalClass.CurrentPlayer;
        }
        else
        {
            foreach (var item in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (item != null && item.DeskDirection == roleDataInScenes.SeatDirection)
                {
                    currectGameRoleInfoAtDesk = item;
                    break;
                }
            }
        }

        if (currectGameRoleInfoAtDesk != null)
        {
            roleDataInScenes.Update(currectGameRoleInfoAtDesk);
        }
        else
        {
            // When no user sits in this direction, the scene data, level and experience are all
            // left unchanged.
            return;
        }
        //---->用经验值计算级数,设置当前级数与当前经验值
        int lv = 1;
        int exp = 1;
        // The level and the remaining experience are both derived from total experience through
        // the ref parameters. They start at 1 and are then written back into the scene data.
        GameConfigData.GetLevelAndExp(roleDataInScenes.TotalExp, ref lv, ref exp);
        roleDataInScenes.Level = lv;
        roleDataInScenes.CurrectExp = exp;
    }

    /// <summary>
    /// 更新角色详细信息
    /// </summary>
    public void UpdateRoleInfo()
    {
        if(roleInfoVO == null)
        {
            return;
        }
        roleInfoVO.UpdateRoleInfo();
    }

    /// <summary>
    /// 显示游戏 Rank | GameOver
    /// </summary>
    public void DisplayGameRank(bool isDisplay, int rank)
    {
        // Only ranks 1 to 4 are accepted, and an out-of-range rank skips the hide branch as well.
        // DisplayRank further down has no such check.
        if (rank < 1 || rank > 4 || roleRankVO == null)
        {
            return;
        }

        //-->显示、隐藏
        if (isDisplay)
        {
            roleRankVO.DisplayGameRank(rank);
        }
        else
        {
            roleRankVO.HideRankVO();
        }
    }
    /// <summary>
    /// 根据一系列CardID构建多张牌Card形象容器
    /// </summary>
    public void ConstructCardListVO(string cardData)
    {
        // The IDs are comma-separated and each one is parsed with int.Parse. An empty string
        // produces one empty entry, which int.Parse rejects with a FormatException.
        string[] cardIdArray = cardData.Split(',');

        string resourceKey = string.Empty;

        YbhsCardData gameCardData = null;

        GameObject cardPrefab = null;
        YbhsCardVO cardVO = null;
        int index = 0;
        MeshRenderer cardPrefabMeshRenderer = null;
        // This reads the hand container's start position, so the method is only usable on the
        // local player's seat.
        Vector3 originalPosition = cardListVO.InitialPositon;
        string textureName = string.Empty;

        foreach (var item in cardIdArray)
        {
            //-->初始化卡片数据信息
            gameCardData = new YbhsCardData(int.Parse(item));

            //-->初始化卡片Perfab
            cardPrefab = GameObject.Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]) as GameObject;

            cardPrefab.name = "Card_" + index;
            // Each card is offset 0.13 to the right and 0.0001 toward the camera on z. For
            // example, the card at index 2 sits at x + 0.26 and z − 0.0002, so later cards overlap
            // earlier ones.
            cardPrefab.transform.position = new Vector3(originalPosition.x + index * .13f, originalPosition.y, originalPosition.z - index * 0.0001f);
            // Cards are created hidden. ShowCards or ShowOneCard reveals them afterwards.
            cardPrefab.active = false;

            cardPrefabMeshRenderer = cardPrefab.GetComponent<MeshRenderer>();

            #region switch
            switch (gameCardData.Variety)
            {
                case EnumCardVariety.HEITAO:
                    // The texture name is a suit prefix plus the point value reduced modulo 13,
                    // with K left unreduced. For example, a point whose integer value is 14 gives
                    // "16_1", one of 5 gives "16_5", and K keeps its own integer value.
                    textureName = "16_" + (int)(gameCardData.Point == EnumYbhsCardPoint.K ? gameCardData.Point : (EnumYbhsCardPoint)((int)gameCardData.Point % 13));
                    break;
                case EnumCardVariety.HONGTAO:
                    textureName = "32_" + (int)(gameCardData.Point == EnumYbhsCardPoint.K ? gameCardData.Point : (EnumYbhsCardPoint)((int)gameCardData.Point % 13));
                    break;
                case EnumCardVariety.MEIHUA:
                    textureName = "48_" + (int)(gameCardData.Point == EnumYbhsCardPoint.K ? gameCardData.Point : (EnumYbhsCardPoint)((int)gameCardData.Point % 13));
                    break;
                case EnumCardVariety.FANGKUAI:
                    textureName = "64_" + (int)(gameCardData.Point == EnumYbhsCardPoint.K ? gameCardData.Point : (EnumYbhsCardPoint)((int)gameCardData.Point % 13));
                    break;
                case EnumCardVariety.BIGKING:
                    // Both jokers use their point value minus 2 with no prefix. For example, a
                    // point of 20 gives the texture name "18".
                    textureName = "" + ((int)gameCardData.Point - 2);
                    break;
                case EnumCardVariety.SMALLKING:
                    textureName = "" + ((int)gameCardData.Point - 2);
                    break;
                default:
                    break;
            } 
            #endregion

            // The texture is looked up by the computed name in the shared image table and applied
            // to the card's material.
            cardPrefabMeshRenderer.material.mainTexture = AssetsLoader.CoomonRes.images[textureName] as Texture;

            // Each card is created with the hand container as its owner and then appended, so
            // container order matches the order of the IDs.
            cardVO = new YbhsCardVO(gameCardData, cardPrefab, cardListVO);
            cardListVO.AddCard(cardVO);
            index++;
        }
    }

    /// <summary>
    /// 根据CardVO的名称（名称为卡牌ID）来删除这张卡牌的形象
    /// </summary>
    public void RemoveCardVO(string name)
    {
        // This and the hand methods that follow forward to cardListVO without a null check, so
        // they apply only to the local player's seat.
        cardListVO.RemoveCard(name);
    }

    /// <summary>
    /// 根据出牌实体形象，从当前玩家牌形象容器中删除这些牌
    /// </summary>
    public void RemoveOutCardVOFromCardList(YbhsChuPaiData outCardData)
    {
        cardListVO.RemoveOutCardVO(outCardData);
    }

    /// <summary>
    /// 显示所有牌形象
    /// </summary>
    public void ShowCards()
    {
        cardListVO.ShowCards();
    }

    /// <summary>
    /// 显示一张牌
    /// </summary>
    public void ShowOneCard(int index)
    {
        cardListVO.ShowOneCard(index);
    }

    /// <summary>
    /// 牌形象向底部居中移动
    /// </summary>
    public void MoveCardsToMiddle()
    {
        if (cardListVO.Count == 0)
        {
            return;
        }
        // The container is given half the card count, using integer division, and a 0.5 value. For
        // example, 17 cards pass 8.
        cardListVO.MoveTo(cardListVO.Count / 2, 0.5f);
    }
    /// <summary>
    /// 卡牌容器排序，增加牌形象排序
    /// </summary>
    public void SortCards()
    {
        if (cardListVO.Count == 0)
        {
            return;
        }
        // The point sort runs first, so the special-type pass works on a list already ordered by
        // point.
        cardListVO.SortWithPoint();

        cardListVO.SortWithSpecialCardType();
    }
    /// <summary>
    /// 牌形象向屏幕左右两边移动
    /// </summary>
    public void MoveCardsToSide()
    {
        if (cardListVO.Count == 0)
        {
            return;
        }
        cardListVO.MoveToSide(cardListVO.Count / 2, 0.5f);
    }

    /// <summary>
    /// 将所有牌下拉,复原原始位置
    /// </summary>
    public void MoveAllCardsDown()
    {
        // This is safe to call for any seat: other seats have no container and simply return.
        if(cardListVO == null)
        {
            return;
        }

        if(cardListVO.Count == 0)
        {
            return;
        }

        cardListVO.MoveDownAllCards();
    }

    /// <summary>
    /// 添加牌形象事件,仅供自己本人调用，显示自己的控制层
    /// </summary>
    public void AddCardsEvent()
    {
        cardListVO.AddCardEvent();
    }
    #region 牌使用相关判断
    /// <summary>
    /// 是否可以亮牌
    /// </summary>
    public bool CanLiangPai()
    {
        // Whether LiangPai is allowed depends only on whether the hand holds the card checked by
        // HasRenTenCard.
        return cardListVO.HasRenTenCard();
    }
    /// <summary>
    /// 是否可以救牌
    /// </summary>
    public bool CanJiuPai()
    {
        // JiuPai is allowed if the hand holds any one of the three combinations.
        return cardListVO.HasBoom() || cardListVO.HasCannon() || cardListVO.HasA44();
    }
    /// <summary>
    /// 要出的牌
    /// </summary>
    /// <returns></returns>
    public List<YbhsCardVO> GetOutCardWill()
    {
        return cardListVO.GetOutCardWill();
    }
    /// <summary>
    /// 获取查牌牌型
    /// </summary>
    public List<YbhsCardVO> GetChaCardVO(EnumYbhsCardPoint ChaCardPoint)
    {
        return cardListVO.GetChaCardVO(ChaCardPoint);
    }
    /// <summary>
    /// 获取勾牌牌型
    /// </summary>
    public List<YbhsCardVO> GetGouCardVO(EnumYbhsCardPoint GouCardPoint)
    {
        return cardListVO.GetGouCardVO(GouCardPoint);
    }
    /// <summary>
    /// 清空当前卡牌容器 
    /// </summary>
    public void ClearCurrectCardList()
    {
        if (cardListVO == null)
        {
            return;
        }
        if (cardListVO.Count == 0)
        {
            return;
        }
        cardListVO.ClearAllCards();
    }
    /// <summary>
    /// 隐藏当前卡牌容器的所有牌
    /// </summary>
    public void HideCurrectCardList()
    {
        if (cardListVO == null)
        {
            return;
        }
        if (cardListVO.Count == 0)
        {
            return;
        }
        cardListVO.HideAllCards();
    }
    /// <summary>
    /// 解救炸弹
    /// </summary>
    /// <param name="bindCards"></param>
    public void BindJiuCards(string bindCards)
    {
        // For seats without a hand container this call is silently ignored.
        if (cardListVO == null)
        {
            return;
        }
        cardListVO.BindCards(bindCards);
    }
    /// <summary>
    /// 是否把牌全部出完了
    /// </summary>
    public bool IsOutAllCards()
    {
        bool isOutAllCards = false;

        // A seat without a hand container always reports false. Only a local hand with a count of
        // 0 reports true.
        if (cardListVO == null)
        {
            return isOutAllCards;
        }
        
        if (cardListVO.Count > 0)
        {
            isOutAllCards = false;
        }
        else if (cardListVO.Count == 0)
        {
            isOutAllCards = true;
        }
        return isOutAllCards;
    }
    #endregion
    /// <summary>
    /// 提示
    /// </summary>
    public bool Tishi(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        // When isMoveUp is set, every raised card is lowered first. The flag is then still passed
        // on to TiShiMiniCardVO.
        if (isMoveUp)
        {
            cardListVO.MoveDownAllCards();
        }
        
        bool isSuccess = false;

        isSuccess = cardListVO.TiShiMiniCardVO(lastCardType, lastMaxPoint, lastOutCardCount,isMoveUp, isContain, cardIdContain);
        return isSuccess;
    }
    /// <summary>
    /// 判断是否是第一次Click出牌Tishi按钮
    /// </summary>
    public bool isTheFistClickTishiButton()
    {
        bool isTheFistClick = true;
        // This counts as the first click only while the Tishi container is empty.
        if (cardListVO.GetCountOfOutCardsTishi() > 0)
        {
            isTheFistClick = false;
        }
        return isTheFistClick;
    }
    /// <summary>
    /// 当由系统智能判断出牌时，记录游戏判准数据
    /// </summary>
    public void RecordGameJudgeData(YbhsGameJudge gameJudge)
    {
        cardListVO.RecordGameJudgeData(gameJudge);
    }
    /// <summary>
    /// 清除TiShi出牌判定数据
    /// </summary>
    public void ClearOutCardsTishi()
    {
        cardListVO.ClearOutCardsTishi();
    }
    /// <summary>
    /// 拿到Tishi出牌容器CardVO列表
    /// </summary>
    public List<YbhsCardVO> OutCardsTishi
    {
        get
        {
            return cardListVO.OutCardsTishi;
        }

    }
    /// <summary>
    /// 拿到Tishi出牌容器中，最大牌型大小，
    /// 用于确定手牌容器的哪些牌可以出
    /// </summary>
    /// <returns></returns>
    public int GetMaxPointAtOutCardsTishi()
    {
        return cardListVO.GetMaxPointAtOutCardsTishi();
    }
    /// <summary>
    /// 判断当前游戏内角色用于实体牌的List是否为NULL如果是：他还未出牌过
    /// </summary>
    /// <returns></returns>
    public bool OutCardListIsNull()
    {
        // This stays true until the first DrawOutCards call or a non-null assignment to
        // CurrectOutCardList. ClearOutCardList empties the list but keeps it, so the result is
        // false afterwards.
        bool result = false;

        if (currectOutCardList == null)
        {
            result = true;
        }

        return result;
    }
    /// <summary>
    /// 根据对象内的实体数据（一定要先有实体数据）描绘出牌的所有牌形象到屏幕上
    /// </summary>
    public void DrawOutCards(YbhsChuPaiData CurrectChuPaiData)
    {
        if (currectOutCardList == null)
        {
            // The list is created lazily on the first play.
            currectOutCardList = new List<YbhsCardVO>();
        }

        if (currectOutCardList.Count > 0)
        {
            YbhsCardVO card = null;
            // The previous play's cards are disposed one by one from the front before the new ones
            // are drawn. TrimExcess runs after each removal.
            while (currectOutCardList.Count > 0)
            {
                card = currectOutCardList[0];
                card.Dispose();
                currectOutCardList.Remove(card);
                currectOutCardList.TrimExcess();
                card = null;
            }
        }

        // The card IDs come from the play data's OutCardData string, separated by commas.
        DrawOutCardVO(CurrectChuPaiData.OutCardData);
    }
    /// <summary>
    /// 根据一系列CardID构建出牌的Card形象卡牌列表
    /// </summary>
    private void DrawOutCardVO(string cardIds)
    {
        // This is built the same way as the hand but uses the "Small_" textures. The cards are not
        // positioned here, because ShowOutCards places them later.
        string[] cardIdArray = cardIds.Split(',');
        int index = 0;
        MeshRenderer cardPrefabMeshRenderer = null;
        YbhsCardData gameCardData = null;
        GameObject cardPrefab = null;
        YbhsCardVO cardVO = null;
        string textureName = string.Empty;
        foreach (var item in cardIdArray)
        {
            //-->初始化卡片数据信息
            gameCardData = new YbhsCardData(int.Parse(item));

            //-->初始化卡片Perfab
            cardPrefab = GameObject.Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]) as GameObject;

            cardPrefabMeshRenderer = cardPrefab.GetComponent<MeshRenderer>();

            //--->根据数据信息分配相应的卡片形象
            #region switch
            switch (gameCardData.Variety)
            {
                case EnumCardVariety.HEITAO:
                    textureName = "Small_16_" + (int)(gameCardData.Point == EnumYbhsCardPoint.K ? gameCardData.Point : (EnumYbhsCardPoint)((int)gameCardData.Point % 13));
                    break;
                case EnumCardVariety.HONGTAO:
                    textureName = "Small_32_" + (int)(gameCardData.Point == EnumYbhsCardPoint.K ? gameCardData.Point : (EnumYbhsCardPoint)((int)gameCardData.Point % 13));
                    break;
                case EnumCardVariety.MEIHUA:
                    textureName = "Small_48_" + (int)(gameCardData.Point == EnumYbhsCardPoint.K ? gameCardData.Point : (EnumYbhsCardPoint)((int)gameCardData.Point % 13));
                    break;
                case EnumCardVariety.FANGKUAI:
                    textureName = "Small_64_" + (int)(gameCardData.Point == EnumYbhsCardPoint.K ? gameCardData.Point : (EnumYbhsCardPoint)((int)gameCardData.Point % 13));
                    break;
                case EnumCardVariety.BIGKING:
                    textureName = "" + ((int)gameCardData.Point - 2);
                    break;
                case EnumCardVariety.SMALLKING:
                    textureName = "" + ((int)gameCardData.Point - 2);
                    break;
                default:
                    break;
            }
            #endregion

            // The GameObject is named after its texture. ShowOutCards renames active cards to
            // "OutCard_" plus their index.
            cardPrefab.name = textureName;
            cardPrefabMeshRenderer.material.mainTexture = AssetsLoader.CoomonRes.images[textureName] as Texture;
            ////-->创建实体卡牌VO
            cardVO = new YbhsCardVO(gameCardData, cardPrefab, cardListVO);

            //-->把当前卡牌加入用于实体牌的List
            currectOutCardList.Add(cardVO);
            index++;
        }
    }

    /// <summary>
    /// 将走出的牌的形象展现到屏幕上
    /// </summary>
    /// <param name="MostRightCardPosition">要出的牌的最大位置坐标</param>
    public void ShowOutCards(Vector3 MostRightCardPosition)
    {
        Vector3 cardPosition = MostRightCardPosition;
        // Sorting first makes the on-screen order follow the cards' own comparison rather than the
        // order of the IDs.
        currectOutCardList.Sort();
        for (int i = currectOutCardList.Count - 1; i > -1; i--)
        {
            // Index 0 lands at the given rightmost position, and each higher index moves 0.13 left
            // and 0.001 further along z. For example, with 3 cards and a right edge at x = 1.0,
            // the cards go to 1.0, 0.87 and 0.74.
            cardPosition.x = MostRightCardPosition.x - i * .13f;
            cardPosition.z = MostRightCardPosition.z + i * 0.001f;
            if (currectOutCardList[i].cardVO.active)
            {
                currectOutCardList[i].cardVO.name = "OutCard_" + i;
                // Cards that are already visible slide into place over 0.25 seconds and have their
                // highlight switched off. Hidden ones are placed directly and then activated.
                iTween.MoveTo(currectOutCardList[i].cardVO, cardPosition, .25f);
                if (currectOutCardList[i].hightLight != null)
                {
                    currectOutCardList[i].hightLight.SetActiveRecursively(false);
                }
            }
            else
            {
                currectOutCardList[i].cardVO.transform.position = cardPosition;
                currectOutCardList[i].cardVO.active = true;
            }
        }
        
    }
    
    /// <summary>
    /// 隐藏当前已出牌牌形象
    /// </summary>
    public void HideOutCard()
    {
        if (currectOutCardList == null)
        {
            return;
        }
        if (currectOutCardList.Count == 0)
        {
            return;
        }

        foreach (var cardVO in currectOutCardList)
        {
            // The cards are only hidden and stay in the list. ClearOutCardList is the call that
            // disposes them.
            cardVO.HideCard();
        }
        
    }
    /// <summary>
    /// 清空出牌实体
    /// </summary>
    public void ClearOutCardList()
    {
        if (currectOutCardList == null)
        {
            return;
        }
        if (currectOutCardList.Count == 0)
        {
            return;
        }

        YbhsCardVO card = null;
        // Each card is disposed and removed from the front until the list is empty. The list
        // object itself is kept.
        while (currectOutCardList.Count > 0)
        {
            card = currectOutCardList[0];
            card.Dispose();
            currectOutCardList.Remove(card);
            currectOutCardList.TrimExcess();
            card = null;
        }
    }

    public List<YbhsCardVO> CurrectOutCardList
    {
        get
        {
            return currectOutCardList;
        }

        set
        {
            // Assigning null here makes OutCardListIsNull true again. The next DrawOutCards call
            // then recreates the list.
            currectOutCardList = value;
        }
    }

    /// <summary>
    /// 根据Result数据描绘最后一手未出的牌
    /// </summary>
    public void DrawRemainCards(YbhsCheckOutData CheckOutData)
    {
        // A blank or whitespace-only string returns before anything else happens, so cards drawn
        // by an earlier call stay in the list.
        if (string.IsNullOrEmpty(CheckOutData.RemainCardData.Trim()))
        {
            return;
        }
        // Remaining-card IDs are separated by backquotes, not by the commas used for the hand and
        // for played cards.
        string[] cardIdArray = CheckOutData.RemainCardData.Split('`');

        if (remainCardList == null)
        {
            remainCardList = new List<YbhsCardVO>();
        }

        // Any remaining cards from an earlier result are disposed before the new ones are built.
        if (remainCardList.Count > 0)
        {
            YbhsCardVO card = null;
            while (remainCardList.Count > 0)
            {
                card = remainCardList[0];
                card.Dispose();
                remainCardList.Remove(card);
                remainCardList.TrimExcess();
                card = null;
            }
        }

        int index = 0;
        MeshRenderer cardPrefabMeshRenderer = null;
        YbhsCardData gameCardData = null;
        GameObject cardPrefab = null;
        YbhsCardVO cardVO = null;

        string textureName = string.Empty;

        foreach (var item in cardIdArray)
        {
            //-->初始化卡片数据信息
            gameCardData = new YbhsCardData(int.Parse(item));

            //-->初始化卡片Perfab
            cardPrefab = GameObject.Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]) as GameObject;

            cardPrefabMeshRenderer = cardPrefab.GetComponent<MeshRenderer>();

            //--->根据数据信息分配相应的卡片形象
            #region switch
            switch (gameCardData.Variety)
            {
                case EnumCardVariety.HEITAO:
                    textureName = "Small_16_" + (int)(gameCardData.Point == EnumYbhsCardPoint.K ? gameCardData.Point : (EnumYbhsCardPoint)((int)gameCardData.Point % 13));
                    break;
                case EnumCardVariety.HONGTAO:
                    textureName = "Small_32_" + (int)(gameCardData.Point == EnumYbhsCardPoint.K ? gameCardData.Point : (EnumYbhsCardPoint)((int)gameCardData.Point % 13));
                    break;
                case EnumCardVariety.MEIHUA:
                    textureName = "Small_48_" + (int)(gameCardData.Point == EnumYbhsCardPoint.K ? gameCardData.Point : (EnumYbhsCardPoint)((int)gameCardData.Point % 13));
                    break;
                case EnumCardVariety.FANGKUAI:
                    textureName = "Small_64_" + (int)(gameCardData.Point == EnumYbhsCardPoint.K ? gameCardData.Point : (EnumYbhsCardPoint)((int)gameCardData.Point % 13));
                    break;
                case EnumCardVariety.BIGKING:
                    textureName = "" + ((int)gameCardData.Point - 2);
                    break;
                case EnumCardVariety.SMALLKING:
                    textureName = "" + ((int)gameCardData.Point - 2);
                    break;
                default:
                    break;
            }
            #endregion

            // The textures and naming are the same as for played cards. The new cards stay at
            // their spawn position until ShowRemainCards places them.
            cardPrefab.name = textureName;

            cardPrefabMeshRenderer.material.mainTexture = AssetsLoader.CoomonRes.images[textureName] as Texture;
            ////-->创建实体卡牌VO
            cardVO = new YbhsCardVO(gameCardData, cardPrefab, cardListVO);

            //-->把当前卡牌加入用于实体牌的List
            remainCardList.Add(cardVO);
            index++;
        }
    }

    /// <summary>
    /// 将剩牌的形象展现到屏幕上
    /// </summary>
    /// <param name="MostRightCardPosition">要出的牌的最大位置坐标</param>
    public void ShowRemainCards(Vector3 MostRightCardPosition)
    {
        if (remainCardList == null)
        {
            return;
        }
        if (remainCardList.Count == 0)
        {
            return;
        }

        Vector3 cardPosition = MostRightCardPosition;

        // When the right edge is at a positive x, the whole row shifts 1.56 further right and
        // 0.012 back on z. For example, with the edge at x = 2.0, index 1 goes to 2.0 − 0.13 +
        // 1.56 = 3.43.
        if (cardPosition.x > 0)
        {
            for (int i = remainCardList.Count - 1; i > -1; i--)
            {
                cardPosition.x = MostRightCardPosition.x - i * .13f+1.56f;
                cardPosition.z = MostRightCardPosition.z + i * 0.001f-0.012f;
                if (remainCardList[i].cardVO.active)
                {
                    remainCardList[i].cardVO.name = "RemainCard_" + i;
                    iTween.MoveTo(remainCardList[i].cardVO, cardPosition, .25f);
                    if (remainCardList[i].hightLight != null)
                    {
                        remainCardList[i].hightLight.SetActiveRecursively(false);
                    }
                }
                else
                {
                    remainCardList[i].cardVO.transform.position = cardPosition;
                    remainCardList[i].cardVO.active = true;
                }
            }
        }
        else
        {
            for (int i = remainCardList.Count - 1; i > -1; i--)
            {
                // For a right edge at zero or negative x, the layout is the same as for played
                // cards.
                cardPosition.x = MostRightCardPosition.x - i * .13f;
                cardPosition.z = MostRightCardPosition.z + i * 0.001f;
                if (remainCardList[i].cardVO.active)
                {
                    remainCardList[i].cardVO.name = "RemainCard_" + i;
                    iTween.MoveTo(remainCardList[i].cardVO, cardPosition, .25f);
                    if (remainCardList[i].hightLight != null)
                    {
                        remainCardList[i].hightLight.SetActiveRecursively(false);
                    }
                    
                }
                else
                {
                    remainCardList[i].cardVO.transform.position = cardPosition;
                    remainCardList[i].cardVO.active = true;
                }
            }
        }
    }

    /// <summary>
    /// 隐藏当前剩牌牌形象
    /// </summary>
    public void HideRemainCard()
    {
        if (remainCardList == null)
        {
            return;
        }
        if (remainCardList.Count == 0)
        {
            return;
        }

        YbhsCardVO card = null;
        // Despite the method's name, the cards are disposed, not hidden. A later ShowRemainCards
        // does nothing until DrawRemainCards builds new ones.
        while (remainCardList.Count > 0)
        {
            card = remainCardList[0];
            card.Dispose();
            remainCardList.Remove(card);
            remainCardList.TrimExcess();
            card = null;
        }
        remainCardList.Clear();
    }


    /// <summary>
    /// 初始化亮牌Prefab
    /// </summary>
    public void InitLiangCardPrefab(EnumYbhsBidCardType bidCardType, string cards) 
    {
        // The counter is passed by ref, so the LiangPai object can change it. The CountLiangPai
        // property and InitGameData also read or reset this same field.
        roleLiangPaiVO.InitLiangPaiVO(bidCardType, cards, (int)SeatDirection, ref countLiangPai);
    }

    public int CountLiangPai
    {
        get { return countLiangPai; }
        set { countLiangPai = value; }
    }

    /// <summary>
    /// 显示亮牌效果图
    /// </summary>
    public void PlayLiangCardPrefab()
    {
        // Play has no null check and needs InitLiangCardPrefab to have run on a seated role. The
        // same holds for PlayJiuCardPrefab.
        roleLiangPaiVO.Play();
    }

    /// <summary>
    /// 隐藏亮牌效果图
    /// </summary>
    public void HideLiangCardPrefab()
    {
        if(roleLiangPaiVO == null)
        {
            return;
        }
        roleLiangPaiVO.Hide();
    }

    /// <summary>
    /// 清空亮牌效果图
    /// </summary>
    public void ClearLiangCardPrefab()
    {
        if (roleLiangPaiVO == null)
        {
            return;
        }
        roleLiangPaiVO.Clear();
    }

    /// <summary>
    /// 初始化救牌Prefab
    /// </summary>
    public void InitJiuCardPrefab(EnumYbhsBidCardType bidCardType, string cards)
    {
        // Unlike the LiangPai version, no counter is passed along here.
        roleJiuPaiVO.InitJiuPaiVO(bidCardType, cards, (int)SeatDirection);
    }

    /// <summary>
    /// 播放炸弹类救牌效果图
    /// </summary>
    public void PlayJiuCardPrefab()
    {
        roleJiuPaiVO.Play();
    }

    /// <summary>
    /// 隐藏炸弹类救牌效果图
    /// </summary>
    public void HideJiuCardPrefab()
    {
        if(roleJiuPaiVO == null)
        {
            return;
        }

        roleJiuPaiVO.Hide();
    }

    /// <summary>
    /// 清楚炸弹类救牌效果图
    /// </summary>
    public void ClearJiuCardPrefab()
    {
        if (roleJiuPaiVO == null)
        {
            return;
        }

        roleJiuPaiVO.Clear();
    }

    /// <summary>
    /// 定牌
    /// </summary>
    public void PlayDingPaiPrefab()
    {
       
        // The DingPai effect is played through the bubble object, not through its own object.
        if(roleBubbleVO != null)
        {
            roleBubbleVO.playDingCardPerfab();
        }
        
    }

    /// <summary>
    /// 隐藏定牌
    /// </summary>
    public void HideDingPaiPrefab()
    {
        if (roleBubbleVO != null)
        {
            roleBubbleVO.HideBubbleTipDingCard();
        }
    }
    
    /// <summary>
    /// 显示游戏第…名
    /// </summary>
    public void DisplayRank(int rank)
    {
        // There is no range or null check here, unlike DisplayGameRank.
        roleRankVO.DisplayGameRank(rank);
    }

    /// <summary>
    /// 播放准备Prefab
    /// </summary>
    public void PlayPrefabsReady()
    {
        // The ready animation plays at most once until InitNoReady clears the flag. The flag is
        // only set when a bubble object exists to play it.
        if (roleBubbleVO != null && hasPlayPrefavsReady == false)
        {
            Debug.Log(this.SeatDirection + "____播放准备动画");
            roleBubbleVO.PlayReadyPrefabs((int)SeatDirection);
            hasPlayPrefavsReady = true;
        }
    }

    /// <summary>
    /// 显示(准备)提示动画
    /// </summary>
    public void DisPlayBubbleTipReady()
    {
        if(roleBubbleVO != null)
        {
            roleBubbleVO.DisplayBubbleTipReady();
        }
    }

    /// <summary>
    /// 隐藏(准备)提示动画
    /// </summary>
    public void HideBubbleTipReady()
    {
        if(roleBubbleVO != null)
        {
            roleBubbleVO.HideBubbleTipReady();
        }
    }

    /// <summary>
    /// 角色的人声对象-比如元宝四声
    /// </summary>
    public YbhsRoleHumanSound HumanSound
    {
        get
        {
            // This is null until the role has been seated through the SeatDirection setter.
            return humanSound;
        }
    }

    #region 属性设置
    /// <summary>
    /// The properties in this region are plain pass-throughs to the shared scene data object.
    /// </summary>
    public int RoleId
    {
        get
        {
            return roleDataInScenes.RoleId;
        }

        set
        {
            roleDataInScenes.RoleId = value;
        }
    }

    public int Level
    {
        get
        {
            return roleDataInScenes.Level;
        }

        set
        {
            roleDataInScenes.Level = value;
        }
    }

    public int CurrectExp
    {
        get
        {
            return roleDataInScenes.CurrectExp;
        }

        set
        {
            roleDataInScenes.CurrectExp = value;
        }
    }

    public DeskDircetion SeatDirection
    {
        set
        {
            // The direction is stored before the checks run, because InitOtherVO places the
            // bubble, tip and rank objects by this value.
            roleDataInScenes.SeatDirection = value;
            // A seated role without a body gets all its objects built. A role moved to NoSeat with
            // a body gets them cleared. In any other case nothing is built or cleared, so
            // assigning a direction again while seated does not rebuild anything.
            if (roleDataInScenes.Seat != YbhsRoleSeatIDEnum.NoSeat && roleBodyVO == null)
            {
                InitOtherVO();
            }
            else if (roleDataInScenes.Seat == YbhsRoleSeatIDEnum.NoSeat && roleBodyVO != null)
            {
                ClearVO();
            }
            else if (roleBodyVO != null)
            {
                Debug.Log("roleBodyVO is not null.................");
            }
        }

        get
        {
            return roleDataInScenes.SeatDirection;
        }
    }

    /// <summary>
    /// 更新Body角色形象
    /// </summary>
    public void UpdateBody()
    {
        // The body is rebuilt and then textured for the current status, including SitDown, which
        // the CurrectState setter skips.
        roleBodyVO.ChangeBody();
        roleBodyVO.UpdateBodyPlaneTexture(roleDataInScenes.CurrectStatus);
    }

    /// <summary>
    /// 获取和设置角色是否可以定牌
    /// </summary>
    public bool CanDingPai
    {
        get
        {
            return roleDataInScenes.CanDingPai;
        }

        set
        {
            roleDataInScenes.CanDingPai = value;
        }
    }

    /// <summary>
    /// 获取和设置角色是否已经定牌
    /// </summary>
    public bool HasDingPai
    {
        get
        {
            return roleDataInScenes.HasDingPai;
        }

        set
        {
            roleDataInScenes.HasDingPai = value;
        }
    }

    /// <summary>
    /// 获取和设置角色是否可以投降
    /// </summary>
    public bool CanSurrender
    {
        get
        {
            return roleDataInScenes.CanSurrender;
        }

        set
        {
            roleDataInScenes.CanSurrender = value;
        }
    }

    /// <summary>
    /// 获取和设置角色是否已经投降
    /// </summary>
    public bool HasSurrender
    {
        get
        {
            return roleDataInScenes.HasSurrender;
        }

        set
        {
            roleDataInScenes.HasSurrender = value;
        }
    }

    public bool IsTuoGuan
    {
        get
        {
            return roleDataInScenes.IsTuoGuan;
        }

        set
        {
            roleDataInScenes.IsTuoGuan = value;
        }
    }

    public int CountOverTime
    {
        get
        {
            return roleDataInScenes.CountOverTime;
        }

        set
        {
            roleDataInScenes.CountOverTime = value;
        }
    }
    #endregion

    #region IDisposable
    /// <summary>
    /// 是否清理和释放资源
    /// </summary>
    public bool IsDisposed
    {
        get
        {
            return isDisposed;
        }
    }
    /// <summary>
    /// 清理和释放资源
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// 清理和释放资源
    /// </summary>
    /// <param name="Diposing"></param>
    protected void Dispose(bool Diposing)
    {
        // The guard makes repeated Dispose calls harmless. The child objects are disposed only on
        // the explicit path, while the finalizer path only drops the two references.
        if (!isDisposed)
        {
            if (Diposing)
            {
                if(roleBodyVO != null)
                    roleBodyVO.Dispose();

                if(roleBubbleVO!=null)
                    roleBubbleVO.Dispose();

                if(RoleButtonVO!=null)
                    RoleButtonVO.Dispose();


                if(roleFontTipVO!=null)
                    roleFontTipVO.Dispose();


                if(roleInfoVO!=null)
                    roleInfoVO.Dispose();

                if(roleJiuPaiVO!=null)
                    roleJiuPaiVO.Dispose();

                if(roleLiangPaiVO!=null)
                    roleLiangPaiVO.Dispose();

                if(roleMiniInfoVO!=null)
                    roleMiniInfoVO.Dispose();

                if(roleRankVO!=null)
                    roleRankVO.Dispose();

                if(cardListVO!=null)
                    cardListVO.Dispose();
            }
            // The scene data and resource references are dropped on both paths. Members that read
            // them afterwards will find null.
            if (roleDataInScenes != null)
                roleDataInScenes = null ;
            if (GameResource != null)
                GameResource = null;
        }
        isDisposed = true;
    }
    /// <summary>
    /// 析构函数
    /// </summary>
    ~YbhsRoleVO()
    {
        // Reached only when Dispose was never called, because Dispose suppresses finalization. It
        // passes false so the child objects are not touched.
        Dispose(false);
    }
    #endregion
}
