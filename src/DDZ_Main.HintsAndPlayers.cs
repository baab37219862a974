/*
 * Drives the hand-card hint button, the auto-raise of matching cards when a card is clicked, the
 * seat panels of the three players, and the clearing of card objects between rounds. Both hint
 * paths build a method name from the pattern to beat, find it on Logic by reflection, run it on
 * PlayManager with the hand, and then raise the returned cards through the CardAction on each
 * object in MyCardsDic. AddUserInfo stores a joining user in its seat slot before DisPlayerInfo
 * draws that seat from the Userinfo dictionary, and UserLeave hides the same objects again. The
 * opponents' face-down card lists, the counters in JiShuQi and the out-card parents are shrunk or
 * emptied here as cards are played or a deal is dropped.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
/// <summary>
/// 描述：斗地主逻辑处理类
/// </summary>
public partial class DDZ_Main : GameParent
{
    #region 点击"提示"按钮触发的函数
    /// <summary>
    /// Hint button handler. hisp is the pattern to beat and tempCardList the previous hint; both
    /// come back updated, so the next press starts from the hint now shown. When the lookup finds
    /// nothing, a hint that was already shown (isTishi), or one of the listed Single or Pair cases,
    /// resets the search to the last played cards in history and calls itself again. Otherwise it
    /// passes the turn.
    /// </summary>
    void Tips_Method(ref DdzRule.CardPatterns hisp, ref List<Card> tempCardList, ref bool isTishi, List<Card> history)
    {
        // None as the pattern to beat means there is nothing to follow, so the hint is every card
        // sharing the Level of the last card in the hand list.
        if (hisp == DdzRule.CardPatterns.None)
        {
            // MyListCards must hold at least one card here, because its last element is read by
            // index.
            tempCardList = MyListCards.FindAll(item => (item.Level == MyListCards[MyListCards.Count - 1].Level));
        }
        else
        {
            Type ty = typeof(Logic);
            // The method name comes from the enum member name, so Pair looks up "Tips_Pair".
            // Renaming a CardPatterns member needs the matching public Logic method to be renamed
            // too. If no method matches, methodInfo is null and the Invoke below throws a
            // NullReferenceException.
            var methodInfo = ty.GetMethod("Tips_" + hisp.ToString());
            CardLevelsList tempCardLevelList = PlayManager.GetMyCardsLevels(MyListCards);
            // Invoked on the PlayManager instance with the hand, the previous hint and the hand's
            // level counts. The returned object is cast to List<Card> and becomes the new hint.
            tempCardList = (List<Card>)methodInfo.Invoke(PlayManager, new object[] { MyListCards, tempCardList, tempCardLevelList });
        }

        // With a hint found, every raised card is lowered first and then only the hinted cards are
        // raised, so earlier manual picks never stay mixed into the hint.
        if (tempCardList.Count > 0)
        {
            foreach (GameObject cardgo in MyCardsDic.Values)
            {
                Card mycard = cardgo.GetComponent<CardAttribute>().MyAttribute;
                CardAction action = cardgo.GetComponent<CardAction>();
                if (action.isOut)
                {
                    action.SetCardsDown();
                }

                if (tempCardList.Contains(mycard))
                {
                    action.SetCardsUp();
                }
            }

            if (!isTishi)
            {
                isTishi = true;
            }

            // hisp now holds the pattern of the hint itself, and that pattern is what the next
            // press passes to the lookup.
            hisp = DdzRule.GetPatterns(tempCardList);
        }
        else if (isTishi || (hisp == DdzRule.CardPatterns.Single && iCount < 3 && iCount > 0) ||
                 (hisp == DdzRule.CardPatterns.Pair && iCount < 2 && iCount > 0))
        {
            // No hint was found. The search restarts from the cards on the table: tempCardList
            // becomes a copy of history and hisp its pattern. The recursive call then repeats the
            // lookup from that base, which lets the hints start over from the lowest one again.
            tempCardList.Clear();
            tempCardList.AddRange(history);
            hisp = DdzRule.GetPatterns(tempCardList);
            Tips_Method(ref hisp, ref tempCardList, ref isTishi, history);
        }
        else
        {
            // Nothing to hint and no restart case applies, so a pass is sent, handled locally, and
            // the play button is disabled with no delay.
            RequestBuChuPai();
            BuChuPai();
            StartCoroutine(SetButtonEnable(Buttons["bt_ChuPai"], false, 0.0f));
        }
    }

    /// <summary>
    /// 选牌时，辅助选牌算牌类型并将符合该牌型的牌翻上去
    /// </summary>
    /// <param name="hisp"></param>
    /// <param name="tempCardList"></param>
    /// <param name="history"></param>
    public void Tips_AutoMethod(ref DdzRule.CardPatterns hisp, ref List<Card> tempCardList,
        List<Card> history, GameObject SelectCardGO)
    {
        // Runs only when there is a pattern to beat and bCurChupai is set. It computes the same
        // hint the button would, then raises a set built around the clicked card, depending on the
        // pattern. Single, Bomb and King_bomb leave the cards as they are.
        if (hisp != DdzRule.CardPatterns.None && bCurChupai)
        {
            CardAction selectcardGO_action = SelectCardGO.GetComponent<CardAction>();
            Card selcetCard = SelectCardGO.GetComponent<CardAttribute>().MyAttribute;
            CardLevelsList tempCardLevelList = PlayManager.GetMyCardsLevels(MyListCards);

            Type ty = typeof(Logic);
            var methodInfo = ty.GetMethod("Tips_" + hisp.ToString());

            List<int> levelList = new List<int>();
            // The incoming tempCardList is passed as the previous hint and then replaced.
            // levelList collects one entry per hinted card, so a hinted pair of 5s adds the level
            // of 5 twice.
            tempCardList = (List<Card>)methodInfo.Invoke(PlayManager, new object[] { MyListCards, tempCardList, tempCardLevelList});
            foreach (Card item in tempCardList)
            {
                levelList.Add(item.Level);
            }

            switch (hisp)
            {
                case DdzRule.CardPatterns.Single:
                    break;
                // Acts only when the hint really is a pair and the clicked card has the same level
                // as the hint.
                case DdzRule.CardPatterns.Pair:
                    //选的牌等级(数值大小)和提示的大一级的等级一样，直接显示出来
                    if (tempCardList.Count > 0 && DdzRule.GetPatterns(tempCardList) == DdzRule.CardPatterns.Pair)
                    {
                        if (selcetCard.Level == tempCardList[0].Level)
                        {
                            foreach (GameObject cardgo in MyCardsDic.Values)
                            {
                                Card mycard = cardgo.GetComponent<CardAttribute>().MyAttribute;

                                CardAction action = cardgo.GetComponent<CardAction>();
                                if (action.isOut)
                                {
                                    action.SetCardsDown();
                                }

                                // The clicked card is always raised. The hinted cards rise too
                                // when the clicked card is one of them, or when it is not and
                                // fewer than hint-size minus one cards are selected. Example: hint
                                // 7,7, click one of those 7s, and both 7s rise.
                                if (mycard.Equals(selcetCard) || (tempCardList.Contains(mycard) && !tempCardList.Contains(selcetCard) && SelectCardList.Count < tempCardList.Count - 1) ||
                                    (tempCardList.Contains(mycard) && tempCardList.Contains(selcetCard)))
                                {
                                    action.SetCardsUp();
                                }
                            }
                        }
                    }
                    break;
                case DdzRule.CardPatterns.Three:
                case DdzRule.CardPatterns.Three_one:
                case DdzRule.CardPatterns.Three_pair:
                    // FindThreePatterns replaces levelList with its own out list. This branch
                    // needs a result of 1, a hint that is not a bomb, and a clicked card at
                    // levelList[0].
                    if (tempCardList.Count > 0 && DdzRule.FindThreePatterns(tempCardList, out levelList) == 1 &&
                        DdzRule.GetPatterns(tempCardList) != DdzRule.CardPatterns.Bomb && selcetCard.Level == levelList[0])
                    {
                        foreach (GameObject cardgo in MyCardsDic.Values)
                        {
                            Card mycard = cardgo.GetComponent<CardAttribute>().MyAttribute;

                            CardAction action = cardgo.GetComponent<CardAction>();
                            if (action.isOut)
                            {
                                action.SetCardsDown();
                            }

                            // Only the hinted cards at the triple's level rise, so any single or
                            // pair attached to the triple stays down.
                            if (tempCardList.Contains(mycard) && mycard.Level == levelList[0])
                            {
                                action.SetCardsUp();
                            }
                        }
                    }
                    break;
                // Acts when the hint is neither kind of bomb and the clicked card is in the hint
                // or shares a level with it.
                case DdzRule.CardPatterns.Pairs:
                    if (tempCardList.Count > 0 && DdzRule.GetPatterns(tempCardList) != DdzRule.CardPatterns.Bomb &&
                        DdzRule.GetPatterns(tempCardList) != DdzRule.CardPatterns.King_bomb)
                    {
                        if (tempCardList.Contains(selcetCard) || levelList.Contains(selcetCard.Level))
                        {
                            foreach (GameObject cardgo in MyCardsDic.Values)
                            {
                                Card mycard = cardgo.GetComponent<CardAttribute>().MyAttribute;

                                CardAction action = cardgo.GetComponent<CardAction>();
                                if (action.isOut)
                                {
                                    action.SetCardsDown();
                                }

                                // Raises the clicked card, every hinted card of another level, and
                                // cards at the clicked level while that level is still listed. The
                                // two SelectCardList branches differ only in that check, so
                                // selection state makes no difference to them.
                                if (mycard.Equals(selcetCard) || (tempCardList.Contains(mycard) && (mycard.Level != selcetCard.Level))
                                    || (mycard.Level == selcetCard.Level && SelectCardList.Contains(selcetCard) && levelList.Contains(mycard.Level))
                                    || (mycard.Level == selcetCard.Level && !SelectCardList.Contains(selcetCard) && levelList.Contains(mycard.Level)))
                                {
                                    action.SetCardsUp();
                                    // List.Remove drops one occurrence, so each level-matched
                                    // raise uses up one hint slot of that level. Cards at the
                                    // clicked level, other than the clicked card, rise at most as
                                    // often as that level appears in the hint.
                                    levelList.Remove(mycard.Level);
                                }
                            }
                        }

                    }
                    break;
                // Same entry test as for Pairs.
                case DdzRule.CardPatterns.Sister:
                    if (tempCardList.Count > 0 && DdzRule.GetPatterns(tempCardList) != DdzRule.CardPatterns.Bomb &&
                        DdzRule.GetPatterns(tempCardList) != DdzRule.CardPatterns.King_bomb)
                    {
                        if (tempCardList.Contains(selcetCard) || levelList.Contains(selcetCard.Level))
                        {
                            foreach (GameObject cardgo in MyCardsDic.Values)
                            {
                                Card mycard = cardgo.GetComponent<CardAttribute>().MyAttribute;

                                CardAction action = cardgo.GetComponent<CardAction>();
                                if (action.isOut)
                                {
                                    action.SetCardsDown();
                                }

                                // && binds tighter than ||, so the test means (hinted and of
                                // another level) or the clicked card itself. The clicked card
                                // takes the place of the hinted card of its level in the run.
                                if (tempCardList.Contains(mycard) && (mycard.Level != selcetCard.Level)
                                    || mycard.Equals(selcetCard))
                                {
                                    action.SetCardsUp();
                                }
                            }
                        }

                    }
                    break;
                case DdzRule.CardPatterns.Threes:
                case DdzRule.CardPatterns.Plane:
                    // Needs FindThreePatterns to return 1 and the hint to be neither kind of bomb.
                    if (tempCardList.Count > 0 && DdzRule.FindThreePatterns(tempCardList, out levelList) == 1 &&
                        DdzRule.GetPatterns(tempCardList) != DdzRule.CardPatterns.Bomb &&
                        DdzRule.GetPatterns(tempCardList) != DdzRule.CardPatterns.King_bomb)
                    {
                        // Stricter than the other cases: the clicked card must itself be in the
                        // hint and its level must be one of the triple levels. Then the whole hint
                        // is raised.
                        if (tempCardList.Contains(selcetCard) && levelList.Contains(selcetCard.Level))
                        {
                            foreach (GameObject cardgo in MyCardsDic.Values)
                            {
                                Card mycard = cardgo.GetComponent<CardAttribute>().MyAttribute;

                                CardAction action = cardgo.GetComponent<CardAction>();
                                if (action.isOut)
                                {
                                    action.SetCardsDown();
                                }

                                if (tempCardList.Contains(mycard))
                                {
                                    action.SetCardsUp();
                                }
                            }
                        }

                    }
                    break;
                case DdzRule.CardPatterns.Bomb:
                case DdzRule.CardPatterns.King_bomb:
                    break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Draws one seat's panel, chosen by user.DeskDirection. The local seat also gets win, loss and
    /// escape statistics and the room label. The right and left seats switch on the renderers that
    /// UserLeave turns off.
    /// </summary>
    void DisPlayerInfo(UserInfo user)
    {
        int levelno = 0; //此值有传址调用改变
        int ExpNextLvl = 0;
        // levelno and ExpNextLvl are filled through ref from the user's experience. levelno picks
        // the level icon and ExpNextLvl is shown beside the experience.
        Common.GetExperienceLevelHelp(10000300, user.Experience, ref levelno, ref ExpNextLvl);

        switch(user.DeskDirection)
        {
            case DeskDircetion.当前:
                // Color takes components from 0 to 1, so 0–255 values are divided by 255. For
                // example 149/255 is about 0.584.
                Color colorC = new Color(149f/255f, 134f/255f, 101f/255f);
                Color colorB = new Color(195f / 255f, 181f / 255f, 161f / 255f);
                Userinfo["LevelexpCount"].renderer.material.color = colorC;
                Userinfo["WinCount_1"].renderer.material.color = colorC;
                Userinfo["LostCount"].renderer.material.color = colorC;
                Userinfo["Probability"].renderer.material.color = colorC;
                Userinfo["Qiangtui_0"].renderer.material.color = colorC;

                // The texture key is built from the level number, so level 3 reads "level3". A
                // missing key throws KeyNotFoundException.
                Userinfo["LevelIcon_0"].renderer.material.mainTexture = ExpLevel_Textures["level" + levelno];
                Userinfo["LevelexpCount"].GetComponent<TextMesh>().text = "(" + user.Experience.ToString() + "/" + ExpNextLvl + ")";
                // "N0" prints the count with group separators and no decimals, for example 12345
                // as "12,345" in an English culture.
                Userinfo["WinCount_1"].GetComponent<TextMesh>().text = user.WinCount.ToString("N0");
                Userinfo["LostCount"].GetComponent<TextMesh>().text = user.LoseCount.ToString("N0");
                Userinfo["Qiangtui_0"].GetComponent<TextMesh>().text = user.EscapeCount.ToString("N0");
                // Every finished game counts toward the win rate, including escapes and MidCount.
                int denominator = user.LoseCount + user.EscapeCount + user.MidCount + user.WinCount;
                // A zero denominator is replaced by 1, so a new player shows 0% instead of
                // dividing by zero. "{0:0%}" multiplies by 100 and rounds: 7 wins out of 20 gives
                // 0.35, shown as "35%".
                Userinfo["Probability"].GetComponent<TextMesh>().text = string.Format("{0:0%}", (float)user.WinCount/(float)(denominator==0?1:denominator));
                Userinfo["username_0"].renderer.material.color = user.IsVIP > 0 ? Color.red : colorB;
                Userinfo["username_0"].GetComponent<TextMesh>().text = user.NickName;
                Userinfo["usermoney_0"].GetComponent<SpriteText>().Text = user.WalletMoney.ToString("N0");

                // Any positive IsVIP shows the icon and a red name. Levels 1 to 3 set their own
                // material. A value above 3 shows the icon with whatever material it already has.
                if (user.IsVIP > 0)
                {
                    Userinfo["LanzuanIcon_0"].renderer.enabled = true;
                    #region 以下if,elseif,else是在实现VIP1，VIP2，VIP3标识
                    if (user.IsVIP == 1)
                    {
                        Userinfo["LanzuanIcon_0"].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip1"] as Material;
                    }
                    else if (user.IsVIP == 2)
                    {
                        AnimationClip c = AssetsLoader.CoomonRes.Spare1["button_animation_new"] as AnimationClip;
                        // Adds an Animation only if the icon has none, so redrawing this panel
                        // reuses the existing one.
                        if (Userinfo["LanzuanIcon_0"].GetComponent<Animation>() == null)
                        {
                            Userinfo["LanzuanIcon_0"].AddComponent<Animation>();
                        }
                        Userinfo["LanzuanIcon_0"].animation.AddClip(c, "button_animation_new");
                        Userinfo["LanzuanIcon_0"].animation.clip = c;
                        Userinfo["LanzuanIcon_0"].animation.Play("button_animation_new");
                        // Every pass through this branch adds another UVScroller_DecalTex, with
                        // scrollSpeed and OldSpeed both set to 0.01.
                        UVScroller_DecalTex UVS = Userinfo["LanzuanIcon_0"].AddComponent<UVScroller_DecalTex>();
                        UVS.scrollSpeed = 0.01f;
                        UVS.OldSpeed = 0.01f;
                        Userinfo["LanzuanIcon_0"].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip2"] as Material;
                    }
                    else if (user.IsVIP == 3)
                    {
                        AnimationClip c = AssetsLoader.CoomonRes.Spare1["button_animation_new"] as AnimationClip;
                        Userinfo["LanzuanIcon_0"].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip3"] as Material;
                        if (Userinfo["LanzuanIcon_0"].GetComponent<Animation>() == null)
                        {
                            Userinfo["LanzuanIcon_0"].AddComponent<Animation>();
                        }
                        Userinfo["LanzuanIcon_0"].animation.AddClip(c, "button_animation_new");
                        Userinfo["LanzuanIcon_0"].animation.clip = c;
                        Userinfo["LanzuanIcon_0"].animation.Play("button_animation_new");
                        UVScroller_DecalTex UVS = Userinfo["LanzuanIcon_0"].AddComponent<UVScroller_DecalTex>();
                        UVS.scrollSpeed = 0.01f;
                        UVS.OldSpeed = 0.01f;
                    }
                    #endregion
                }
                else
                {
                    Userinfo["LanzuanIcon_0"].renderer.enabled = false;
                }
                Userinfo["Renwu_0"].renderer.material.mainTexture = user.Head;
                // The desk number is shown counting from 1, so DeskID 0 reads "1号桌".
                FangjianInfo.GetComponent<TextMesh>().text = "【" + GlobalClass.CurrentRoomInfo.Coin.ToString() + "金币场/" + GlobalClass.CurrentRoomInfo.RoomName + "/" + (GlobalClass.CurrenDeskInfo.DeskID + 1).ToString() + "号桌】";
                FangjianInfo.renderer.material.color = new Color(39f / 255f, 148f / 255f, 240f / 255f);
                break;
            // Right seat: re-enables the avatar, money, panel, level icon and card-count renderers
            // hidden by UserLeave, and turns the avatar collider back on.
            case DeskDircetion.右边:
                Userinfo["Renwu_1"].renderer.enabled = true;
                Userinfo["usermoney_1"].renderer.enabled = true;
                Userinfo["pnl_0"].renderer.enabled = true;
                Userinfo["username_1"].renderer.material.color = user.IsVIP > 0 ? Color.red : Color.white;
                Userinfo["username_1"].GetComponent<TextMesh>().text = user.NickName;
                Userinfo["LevelIcon_1"].renderer.material.mainTexture = ExpLevel_Textures["level" + levelno];
                Userinfo["LevelIcon_1"].renderer.enabled = true;
                Userinfo["RightLastcard"].renderer.enabled = true;
                Userinfo["usermoney_1"].GetComponent<SpriteText>().Text = user.WalletMoney.ToString("N0");

                if (user.IsVIP > 0)
                {
                    Userinfo["LanzuanIcon_1"].renderer.enabled = true;
                    #region 以下if,elseif,else是在实现VIP1，VIP2，VIP3标识
                    if (user.IsVIP == 1)
                    {
                        Userinfo["LanzuanIcon_1"].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip1"] as Material;
                    }
                    else if (user.IsVIP == 2)
                    {
                        AnimationClip c = AssetsLoader.CoomonRes.Spare1["button_animation_new"] as AnimationClip;
                        Userinfo["LanzuanIcon_1"].AddComponent<Animation>();
                        Userinfo["LanzuanIcon_1"].animation.AddClip(c, "button_animation_new");
                        Userinfo["LanzuanIcon_1"].animation.clip = c;
                        Userinfo["LanzuanIcon_1"].animation.Play("button_animation_new");
                        UVScroller_DecalTex UVS = Userinfo["LanzuanIcon_1"].AddComponent<UVScroller_DecalTex>();
                        UVS.scrollSpeed = 0.01f;
                        UVS.OldSpeed = 0.01f;
                        Userinfo["LanzuanIcon_1"].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip2"] as Material;
                    }
                    else if (user.IsVIP == 3)
                    {
                        AnimationClip c = AssetsLoader.CoomonRes.Spare1["button_animation_new"] as AnimationClip;
                        Userinfo["LanzuanIcon_1"].renderer.sharedMaterial =
                            AssetsLoader.CoomonRes.Materials["vip3"] as Material;
                        Userinfo["LanzuanIcon_1"].AddComponent<Animation>();
                        Userinfo["LanzuanIcon_1"].animation.AddClip(c, "button_animation_new");
                        Userinfo["LanzuanIcon_1"].animation.clip = c;
                        Userinfo["LanzuanIcon_1"].animation.Play("button_animation_new");
                        UVScroller_DecalTex UVS = Userinfo["LanzuanIcon_1"].AddComponent<UVScroller_DecalTex>();
                        UVS.scrollSpeed = 0.01f;
                        UVS.OldSpeed = 0.01f;
                    }
                    #endregion
                }
                else
                {
                    Userinfo["LanzuanIcon_1"].renderer.enabled = false;
                }
                Userinfo["Renwu_1"].renderer.material.mainTexture = user.Head;
                Userinfo["Renwu_1"].GetComponent<MeshCollider>().enabled = true;
                break;
            // Left seat: same steps as the right seat, using the _2 and pnl_1 objects and
            // LeftLastcard.
            case DeskDircetion.左边:
                Userinfo["Renwu_2"].renderer.enabled = true;
                Userinfo["usermoney_2"].renderer.enabled = true;
                Userinfo["pnl_1"].renderer.enabled = true;
                Userinfo["username_2"].renderer.material.color = user.IsVIP > 0 ? Color.red : Color.white;
                Userinfo["username_2"].GetComponent<TextMesh>().text = user.NickName;
                Userinfo["LevelIcon_2"].renderer.material.mainTexture = ExpLevel_Textures["level" + levelno];
                Userinfo["LevelIcon_2"].renderer.enabled = true;
                Userinfo["LeftLastcard"].renderer.enabled = true;
                Userinfo["usermoney_2"].GetComponent<SpriteText>().Text = user.WalletMoney.ToString("N0");

                if (user.IsVIP > 0)
                {
                    Userinfo["LanzuanIcon_2"].renderer.enabled = true;
                    #region 以下if,elseif,else是在实现VIP1，VIP2，VIP3VIP0标识
                    if (user.IsVIP == 1)
                    {
                        Userinfo["LanzuanIcon_2"].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip1"] as Material;
                    }
                    else if (user.IsVIP == 2)
                    {
                        AnimationClip c = AssetsLoader.CoomonRes.Spare1["button_animation_new"] as AnimationClip;
                        Userinfo["LanzuanIcon_2"].AddComponent<Animation>();
                        Userinfo["LanzuanIcon_2"].animation.AddClip(c, "button_animation_new");
                        Userinfo["LanzuanIcon_2"].animation.clip = c;
                        Userinfo["LanzuanIcon_2"].animation.Play("button_animation_new");
                        UVScroller_DecalTex UVS = Userinfo["LanzuanIcon_2"].AddComponent<UVScroller_DecalTex>();
                        UVS.scrollSpeed = 0.01f;
                        UVS.OldSpeed = 0.01f;
                        Userinfo["LanzuanIcon_2"].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip2"] as Material;
                    }
                    else if (user.IsVIP == 3)
                    {
                        AnimationClip c = AssetsLoader.CoomonRes.Spare1["button_animation_new"] as AnimationClip;
                        Userinfo["LanzuanIcon_2"].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip3"] as Material;
                        Userinfo["LanzuanIcon_2"].AddComponent<Animation>();
                        Userinfo["LanzuanIcon_2"].animation.AddClip(c, "button_animation_new");
                        Userinfo["LanzuanIcon_2"].animation.clip = c;
                        Userinfo["LanzuanIcon_2"].animation.Play("button_animation_new");
                        UVScroller_DecalTex UVS = Userinfo["LanzuanIcon_2"].AddComponent<UVScroller_DecalTex>();
                        UVS.scrollSpeed = 0.01f;
                        UVS.OldSpeed = 0.01f;
                    }
                    #endregion
                }
                else
                {
                    Userinfo["LanzuanIcon_2"].renderer.enabled = false;
                }

                Userinfo["Renwu_2"].renderer.material.mainTexture = user.Head;
                Userinfo["Renwu_2"].GetComponent<MeshCollider>().enabled = true;
                break;
            default:
                break;
        }

        // The ready tip appears only for a ready player while the game is not in the Ending state.
        if (user.IsReady && gameStatus != GameStatus.Ending)
        {
            ReadyBeforeTip(user.DeskDirection);
        }
    }

    #region 添加用户信息方法
    /// <summary>
    /// Order matters. Head and DeskDirection must be set before DisPlayerInfo, which reads both. A
    /// direction that matches no case skips the seat slot, and the switch in DisPlayerInfo then
    /// does nothing.
    /// </summary>
    void AddUserInfo(UserInfo user)
    {
        Common.Log("user.UserID:" + user.UserID);
        int index = (int)user.DeskIndex;
        user.Head = LogoLoad.GetLogo(user.LogoName, user.UserID,user.Sex);
        // GetDirection turns the absolute desk index into a seat relative to the local player:
        // current, right or left.
        user.DeskDirection = GetDirection(index);

        switch (user.DeskDirection)
        {
            case DeskDircetion.当前:
                GlobalClass.CurrentPlayer = user;
                break;
            case DeskDircetion.右边:
                RightPlayer = user;
                break;
            case DeskDircetion.左边:
                LeftPlayer = user;
                break;
        }

        DisPlayerInfo(user);
    }
    #endregion

    #region 用户离开方法
    /// <summary>
    /// 有用户离开桌子时调用此方法
    /// </summary>
    /// <param name="deskIndex"></param>
    void UserLeave(int deskIndex)
    {
        // Ignored while a game is running, so a leaving player's panel stays until the game ends.
        if(IsGaming)
        {
            return;
        }
        DeskDircetion switchIndex = GetDirection(deskIndex);

        switch(switchIndex)
        {
            case DeskDircetion.右边:
                // Reads the nickname from RightPlayer, which AddUserInfo stored when this player
                // joined.
                PublicChat.AddSystemMessage(RightPlayer.NickName + "已离开");
                Userinfo["pnl_0"].renderer.enabled = false;
                Userinfo["Renwu_1"].renderer.enabled = false;
                Userinfo["Renwu_1"].GetComponent<MeshCollider>().enabled = false;
                Userinfo["JiabeiText_1"].renderer.enabled = false;
                Userinfo["LanzuanIcon_1"].renderer.enabled = false;
                Userinfo["LevelIcon_1"].renderer.enabled = false;
                Userinfo["RightLastcard"].GetComponent<SpriteText>().Text = "0";
                Userinfo["RightLastcard"].renderer.enabled = false;
                Userinfo["username_1"].GetComponent<TextMesh>().text = string.Empty;
                Userinfo["usermoney_1"].GetComponent<SpriteText>().Text = string.Empty;
                Userinfo["dizhu_1"].renderer.enabled = false;
                Userinfo["dead_1"].renderer.enabled = false;
                Userinfo["tuoguan_1"].renderer.enabled = false;
                // Destroys the face-down card objects under this seat's card parent.
                UninstallObjects(RightCardsParent);
                break;
            case DeskDircetion.左边:
                PublicChat.AddSystemMessage(LeftPlayer.NickName + "已离开");
                Userinfo["pnl_1"].renderer.enabled = false;
                Userinfo["Renwu_2"].renderer.enabled = false;
                Userinfo["Renwu_2"].GetComponent<MeshCollider>().enabled = false;
                Userinfo["JiabeiText_2"].renderer.enabled = false;
                Userinfo["LanzuanIcon_2"].renderer.enabled = false;
                Userinfo["LevelIcon_2"].renderer.enabled = false;
                Userinfo["LeftLastcard"].GetComponent<SpriteText>().Text = "0";
                Userinfo["LeftLastcard"].renderer.enabled = false;
                Userinfo["username_2"].GetComponent<TextMesh>().text = string.Empty;
                Userinfo["usermoney_2"].GetComponent<SpriteText>().Text = string.Empty;
                Userinfo["dizhu_2"].renderer.enabled = false;
                Userinfo["dead_2"].renderer.enabled = false;
                UninstallObjects(LeftCardsParent);
                Userinfo["tuoguan_2"].renderer.enabled = false;
                break;
            // A leave that maps to the local seat reaches this branch, so only the sound below
            // plays.
            default:
                break;
        }
        MusicObjects["Heart_Music"].audio.PlayOneShot(AssetsLoader.LoadingRes.Sounds["ssg_fx_User_out"] as AudioClip);
    }
    #endregion

    #region 添加牌对象方法
    /// <summary>
    /// Each call adds one more CardAction to every card object, so call it once per set of cards.
    /// </summary>
    void AddCardAction(Dictionary<string, GameObject> MyCards)
    {
        //防止list中包含重复的儿子，因此用字典
        foreach (var card_go in MyCards.Values)
        {
            card_go.AddComponent<CardAction>();
        }
    }
    #endregion

    #region 卸载牌的方法
    void UninstallObjects(GameObject tempObject)
    {
        if (tempObject == null)
        {
            return;
        }
        // GetComponentsInChildren includes the parent's own Transform. The name test skips it, and
        // also any child that has the parent's name.
        Transform[] tt = tempObject.GetComponentsInChildren<Transform>();

        for (int ii = 0; ii < tt.Length; ii++)
        {
            if (tt[ii].name != tempObject.name)
            {
                // Destroy takes effect at the end of the frame, so the children are still found
                // until then.
                UnityEngine.Object.Destroy(tt[ii].gameObject);
            }
        }
    }
    #endregion

    #region 左右两边玩家出牌完毕方法
    //flag 2边为左边，1边为右边
    void LeftOrRightChuPaiResult(List<Card> OutCards, int flag)
    {
        // For each played card, the last active back is destroyed and the last list entry removed.
        // The list must hold at least as many active backs as cards played, or Last() throws
        // InvalidOperationException. JiShuQi[1] shows the left count and JiShuQi[0] the right
        // count.
        if (flag == 2)
        {
            for (int ii = OutCards.Count; ii > 0; ii--)
            {
                UnityEngine.Object.Destroy(LeftPaiBeiList.Where(item => item.active).Last());
                LeftPaiBeiList.RemoveAt(LeftPaiBeiList.Count - 1);
            }

            JiShuQi[1].GetComponent<SpriteText>().Text = LeftPaiBeiList.Count.ToString();

            // bLastPlane is set only when a Plane empties that player's hand. Example: 8 backs
            // left and an 8-card Plane played leaves 0.
            if (DdzRule.GetPatterns(OutCards) == DdzRule.CardPatterns.Plane && LeftPaiBeiList.Count == 0)
            {
                bLastPlane = true;
            }
        }
        else if (flag == 1)
        {
            for (int ii = OutCards.Count; ii > 0; ii--)
            {
                UnityEngine.Object.Destroy(RightPaiBeiList.Where(item => item.active).Last());
                RightPaiBeiList.RemoveAt(RightPaiBeiList.Count - 1);
            }

            JiShuQi[0].GetComponent<SpriteText>().Text = RightPaiBeiList.Count.ToString();

            if (DdzRule.GetPatterns(OutCards) == DdzRule.CardPatterns.Plane && RightPaiBeiList.Count == 0)
            {
                bLastPlane = true;
            }
        }
    }

    /// <summary>
    /// 若玩家剩余1或2张牌时，播放出牌语音
    /// </summary>
    /// <param name="user"></param>
    /// <param name="PaibeiList"></param>
    /// <returns></returns>
    IEnumerator PlaySound(UserInfo user, List<GameObject> PaibeiList)
    {
        // Coroutine. Only exactly 2 or 1 remaining backs trigger it: a warning sound, then one
        // second later a voice clip chosen by user.Sex for that count. Any other count plays
        // nothing.
        if (PaibeiList.Count == 2)
        {
            MusicObjects["Heart_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_2SecWarning"] as AudioClip);
            yield return new WaitForSeconds(1.0f);

            if (user.Sex)
            {
                MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bLeft2z"] as AudioClip);
            }
            else
            {
                MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gLeft2z"] as AudioClip);
            }
        }
        else if (PaibeiList.Count == 1)
        {
            MusicObjects["Heart_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_2SecWarning"] as AudioClip);
            yield return new WaitForSeconds(1.0f);

            if (user.Sex)
            {
                MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bLeft1z"] as AudioClip);
            }
            else
            {
                MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gLeft1z"] as AudioClip);
            }
        }
    }

    /// <summary>
    /// Count-only variant of the method above. It removes backs and updates the counter the same
    /// way but never checks the pattern or sets bLastPlane.
    /// </summary>
    void LeftOrRightChuPaiResult(int OutCardsCount, int flag)
    {
        if (flag == 2)
        {
            for (int i = OutCardsCount; i > 0; i--)
            {
                UnityEngine.Object.Destroy(LeftPaiBeiList.Where(item => item.active).Last());
                LeftPaiBeiList.RemoveAt(LeftPaiBeiList.Count - 1);
            }

            JiShuQi[1].GetComponent<SpriteText>().Text = LeftPaiBeiList.Count.ToString();
        }
        else if (flag == 1)
        {
            for (int i = OutCardsCount; i > 0; i--)
            {
                UnityEngine.Object.Destroy(RightPaiBeiList.Where(item => item.active).Last());
                RightPaiBeiList.RemoveAt(RightPaiBeiList.Count - 1);
            }

            JiShuQi[0].GetComponent<SpriteText>().Text = RightPaiBeiList.Count.ToString();
        }
    }
    #endregion

    #region 卸载用户出牌游戏对象
    /// <summary>
    /// Empties all four out-card parents, including the one used at the start of a round. Each
    /// parent object itself is kept.
    /// </summary>
    void UnistallAllCards()
    {
        UninstallObjects(LeftOutCardsParent);
        UninstallObjects(RightOutCardsParent);
        UninstallObjects(SelfOutCardsParent);
        UninstallObjects(SelfOutCardsParentBegin);
    }
    #endregion

    #region 准备倒计时
    /// <summary>
    /// Clears the kick, leave and enter queues, then plays "Rotation" for byReadyTime seconds.
    /// After that it plays "Startpush" and four "DDZ_blow1" ticks a second apart, then "DDZ_blow2".
    /// Each sound plays only while the start button is active. With byReadyTime 10, the last sound
    /// comes at about 14 s, after which the looping animation music is stopped.
    /// </summary>
    IEnumerator WaitToReady()
    {
        UserKickList.Clear();
        UserLeaveList.Clear();
        UserEnterList.Clear();

        Buttons["StartButton"].animation.Play("Rotation");
        yield return new WaitForSeconds((float)GameSettings.byReadyTime);
        Buttons["StartButton"].animation.Play("Startpush");
        if (Buttons["StartButton"].active)
        {
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_blow1"] as AudioClip);
        }
        yield return new WaitForSeconds(1.0f);
        if (Buttons["StartButton"].active)
        {
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_blow1"] as AudioClip);
        }
        yield return new WaitForSeconds(1.0f);
        if (Buttons["StartButton"].active)
        {
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_blow1"] as AudioClip);
        }
        yield return new WaitForSeconds(1.0f);
        if (Buttons["StartButton"].active)
        {
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_blow1"] as AudioClip);
        }
        yield return new WaitForSeconds(1.0f);
        if (Buttons["StartButton"].active)
        {
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_blow2"] as AudioClip);
        }

        MusicObjects["Animation_Music"].audio.clip = null;
        MusicObjects["Animation_Music"].audio.Stop();
        MusicObjects["Animation_Music"].audio.loop = false;
    }
    #endregion

    #region 去除大小王后分配牌给自己的方法
    void AllotCards()
    {
        var tempList = new List<byte>();
        // i runs 1 to 16 and j 1 to 4, giving j*16+i values 17 through 80. All 64 values are
        // distinct, so the Contains check never skips one and every value becomes a Card.
        for (int i = 1; i < 17; i++)
        {
            for (int j = 1; j < 5; j++)
            {
                byte bit = (byte)(j * 16 + i);
                if (!tempList.Contains(bit))
                {
                    tempList.Add(bit);
                }
            }
        }

        foreach (byte item in tempList)
        {
            MyListCards.Add(new Card(item));
        }
        // Ordering relies on Card's own comparison.
        MyListCards.Sort();
    }
    #endregion

    #region 以下为紧跟大厅内部其他游戏框架的变化
    public void AutoExit()
    {
        // Sends the leave request first and then sets the kick-tip flag to 2.
        SendUserLeave();
        GlobalClass.KickUserTip = 2;
    }
    #endregion

        /// <summary>
        /// 没有玩家叫分，清理牌
        /// </summary>
        void NobodyJioFen()
        {
            // Destroys every card object of this deal: both opponents' backs, the local hand and
            // the bottom cards. The collections are cleared only after all loops, because clearing
            // inside a foreach would break the enumeration. Destroy is deferred, so the objects
            // vanish at the end of the frame.
            foreach (var item in LeftPaiBeiList)
            {
                UnityEngine.Object.Destroy(item);
            }

            foreach (var item in RightPaiBeiList)
            {
                UnityEngine.Object.Destroy(item);
            }

            foreach (var item in MyCardsDic.Values)
            {
                UnityEngine.Object.Destroy(item);
            }

            foreach (var item in DipaiList)
            {
                UnityEngine.Object.Destroy(item);
            }

            DipaiList.Clear();
            LeftPaiBeiList.Clear();
            RightPaiBeiList.Clear();
            MyCardsDic.Clear();
        }
}
