/*
 * Coroutines that move a card into the shared play area, tween it under a numbered player slot and
 * record it in GgpList, where each slot is a string of card levels, each followed by a comma.
 * Before a card's level is appended, the length of its slot string picks the row it tweens to:
 * CommonCard0 for the first card, then CommonCard1, CommonCard2 and CommonCard3. _CommonCard
 * places the local player's chosen card and reports it with SendMyOutCard. DrawAllPlayersCard
 * routes the shared GGP card to a slot. DelayDrawCommonCard builds a new card from a level and
 * routes it the same way. With two-digit levels each card adds three characters, so lengths 0, 3,
 * 6 and 9 mean zero to three cards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 游戏主框架
/// </summary>
public partial class YBHT_Main : GameParent
{
    /// <summary>
    /// 玩家选择出的牌（无需服务器验证）
    /// </summary>
    /// <returns></returns>
    IEnumerator _CommonCard(float time, GameObject go, GameObject ob)
    {
        // Waits before placing the card, then shows a clone at the hand card's x and y with z -0.9
        // and hides the hand card's renderer, so the clone stands in for it.
        yield return new WaitForSeconds(time);
        //把手牌放到出牌区
        GameObject outCard = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["huangcard"]);
        outCard.transform.parent = CommonCard.transform;
        outCard.transform.localScale = go.transform.localScale;
        outCard.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -0.9f);
        outCard.name = "myoutcard";
        go.renderer.enabled = false;
        outCard.GetComponent<CardDataValue>().Data = go.GetComponent<CardDataValue>().Data;
        YBHTCardStructure.DrawBigCard(outCard, outCard.GetComponent<CardDataValue>().Data, false);
        //牌值
        byte outCardlevel = Convert.ToByte(outCard.GetComponent<CardDataValue>().Data.Level);

        // A non-null ob is a slot object whose name is a one-based slot number, so slot "2" reads
        // GgpList[1]; a name that is not a number makes int.Parse throw.
        if (ob != null)
        {
            Debug.Log("=========GgpList[int.Parse(ob.name)]===" + GgpList[int.Parse(ob.name) - 1] + "=ob.name==" + ob.name + "==========" + GgpList[int.Parse(ob.name) - 1].Length);

            // Row choice reads the length before this card is appended: "15," (length 3) sends the
            // card to CommonCard1. Lengths 9 and 12 both use CommonCard3, and any other length
            // keeps the prefab's tween target.
            if (GgpList[int.Parse(ob.name) - 1].Length == 0)
            {
                outCard.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + ob.name).transform;
            }
            else if (GgpList[int.Parse(ob.name) - 1].Length == 3)
            {
                outCard.GetComponent<TweenTransform>().to = FindChild(CommonCard1, "Plane" + ob.name).transform;
            }
            else if (GgpList[int.Parse(ob.name) - 1].Length == 6)
            {
                outCard.GetComponent<TweenTransform>().to = FindChild(CommonCard2, "Plane" + ob.name).transform;
            }
            else if (GgpList[int.Parse(ob.name) - 1].Length == 9)
            {
                outCard.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + ob.name).transform;
            }
            else if (GgpList[int.Parse(ob.name) - 1].Length == 12)
            {
                outCard.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + ob.name).transform;
            }

            // Appending after the row choice means the length checks below see the slot with this
            // card included.
            GgpList[int.Parse(ob.name) - 1] += go.GetComponent<CardDataValue>().Data.Level + ",";//保存玩家牌放到对应的父物体里
            Debug.Log("=========GgpList[(int.Parse(ob.name) - 1)======" + GgpList[int.Parse(ob.name) - 1]);
            // Removing the clone's collider and disabling the hand card's collider keeps either
            // from being clicked again.
            Destroy(outCard.GetComponent<BoxCollider>());
            go.GetComponent<BoxCollider>().enabled = false;
            NGUITools.SetActive(Myspui_san, false);

            // Hides the ten hint markers mycardTip1 to mycardTip10.
            for (int MyShouPaiTipIndex = 1; MyShouPaiTipIndex < 11; MyShouPaiTipIndex++)
            {
                FindChild(MyShouPaiTip, "mycardTip" + MyShouPaiTipIndex).renderer.enabled = false;
            }

                int p = int.Parse(ob.name) - 1;
                // The level is read again from the child of MyShouPai that has the hand card's
                // name, and the zero-based slot index is reported as the player.
                byte card1 = Convert.ToByte(FindChild(MyShouPai, go.name.ToString()).GetComponent<CardDataValue>().Data.Level);//牌值
                Debug.Log("======byte card=======" + card1);
                Debug.Log("========GgpList[p].Length===" + GgpList[p].Length + "=========" + GgpList[p]);
                string currentPlayer = (int.Parse(ob.name) - 1).ToString();//出牌人
                byte currentPlayerExchange = Convert.ToByte(currentPlayer);

                // A three-card slot that holds level 92 or 93 is sent here with type 0; length 9
                // is not in the next list, and the later length-9 branch needs neither level, so
                // the card is reported only once.
                if (GgpList[p].Length == 9)//如果是三张牌
                {
                    if (GgpList[p].Contains("92") || GgpList[p].Contains("93"))//如果这三张里有百搭
                    {
                        SendMyOutCard(card1, currentPlayerExchange, 0);//告诉服务器我打出了这张牌
                    }
                }
                // Two, four, five or six cards send type 0; a slot left with one card sends
                // nothing.
                if (GgpList[p].Length == 6 || GgpList[p].Length == 12 || GgpList[p].Length == 15 || GgpList[p].Length == 18)//此玩家有三张牌，可以点或者接
                {
                    SendMyOutCard(card1, currentPlayerExchange, 0);//告诉服务器我打出了这张牌
                }
                else if (GgpList[p].Length == 9)
                {
                    if (!GgpList[p].Contains("92") && !GgpList[p].Contains("93"))
                    {
                        Debug.Log("===GgpList[p].Split(',')[0]===="+ GgpList[p].Split(',')[0] + "====GetYBHTKind==" + GetYBHTKind(Convert.ToByte(GgpList[p].Split(',')[0])));
                        Debug.Log("===GgpList[p].Split(',')[1]===="+ GgpList[p].Split(',')[1] + "====GetYBHTKind==" + GetYBHTKind(Convert.ToByte(GgpList[p].Split(',')[1])));
                        //选出第一张牌是皮且 第二张牌是皮
                        if (GetYBHTKind(Convert.ToByte(GgpList[p].Split(',')[0])) == YBHTKind.皮 && GetYBHTKind(Convert.ToByte(GgpList[p].Split(',')[1])) == YBHTKind.皮)
                        {
                            // When the first two stored cards are both of kind 皮, the type sent is
                            // the second card's level, read from the comma-split string.
                            SendMyOutCard(card1, currentPlayerExchange, Convert.ToByte(GgpList[p].Split(',')[1]));//Type值为第二张牌的值 
                            Debug.Log("==SendMyOutCard===="+ card1);
                        }
                        else
                            if (!GgpList[p].Contains("92") || !GgpList[p].Contains("93"))
                            {
                                // In every other three-card case the first-chi selection is
                                // started, isfirstchi is set and the card is sent with type 0.
                                StartCoroutine(delayshowfirstchiselect(card1, currentPlayer, p, false));
                                isfirstchi = true;
                                SendMyOutCard(card1, currentPlayerExchange, 0);
                            }
                    }
                }

            for (int MyShouPaiTipIndex = 1; MyShouPaiTipIndex < 11; MyShouPaiTipIndex++)
            {
                FindChild(MyShouPaiTip, "mycardTip" + MyShouPaiTipIndex).renderer.enabled = false;
            }
        }
        else
        {
            //玩家选出的牌放到对应位置
            Transform[] child = CommonCard.GetComponentsInChildren<Transform>();
            // A level-99 card is discarded and reported with player 0 and type 0; it gets no slot
            // and no GgpList entry.
            if (go.GetComponent<CardDataValue>().Data.Level == 99)//选择出随机牌
            {
                NGUITools.Destroy(outCard);
                StartCoroutine(delayDestoryBoomcard(outCard, 0));
                byte card = Convert.ToByte(FindChild(MyShouPai, go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
                SendMyOutCard(card, 0, 0);
            }
            else
            {
                // GetComponentsInChildren includes CommonCard itself at index 0, so i starts at 1.
                // The first i with no child named i is taken as the free slot: the card goes to
                // CommonCard0/Plane i and is renamed i.
                for (int i = 1; i < child.Length; i++)
                {
                    if (FindChild(CommonCard, i.ToString()) == null)
                    {
                        Debug.Log("==SelectShouPai====iiiiiiiiiiiii=====" + i);
                        outCard.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + i).transform;
                        outCard.name = i + string.Empty;
                        // The card is recorded in the zero-based entry i - 1 to match the
                        // one-based name.
                        GgpList[i - 1] += go.GetComponent<CardDataValue>().Data.Level + ",";//保存玩家牌放到对应的父物体里
                        Debug.Log("=========GgpList[i - 1)======" + GgpList[i - 1]);
                        break;
                    }
                }
                // The player sent is the renamed card minus one. If no free slot was found, the
                // name is still "myoutcard" and int.Parse throws.
                byte card2 = Convert.ToByte(FindChild(MyShouPai, go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
                Debug.Log("======byte card=======" + card2);
                //发送当前打出的牌
                SendMyOutCard(card2, Convert.ToByte(int.Parse(outCard.name) - 1), 0);

            }
            // As in the slot branch, the hand card is made unclickable and the hint markers are
            // hidden.
            go.GetComponent<BoxCollider>().enabled = false;
            NGUITools.SetActive(Myspui_san, false);
            for (int MyShouPaiIndex = 1; MyShouPaiIndex < 11; MyShouPaiIndex++)
            {
                FindChild(MyShouPaiTip, "mycardTip" + MyShouPaiIndex).renderer.enabled = false;
            }
        }

    }

    /// <summary>
    /// 给当前玩家抓牌
    /// </summary>
    IEnumerator DrawAllPlayersCard(byte location)
    {
        // Builds an HH:MM:SS:ms stamp for the log. Milliseconds are padded only to two digits, so
        // 5 ms shows "05" and 123 ms shows "123".
        string nowTime = "   ";
        nowTime += DateTime.Now.Hour > 9 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString();
        nowTime += ":";
        nowTime += DateTime.Now.Minute > 9 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString();
        nowTime += ":";
        nowTime += DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString();
        nowTime += ":";
        nowTime += DateTime.Now.Millisecond > 9 ? DateTime.Now.Millisecond.ToString() : "0" + DateTime.Now.Millisecond.ToString();
        Debug.Log("======给当前玩家抓牌===DRAW_ALL_PLAYERS====111111111111===" + nowTime);

        int index = Convert.ToInt32(location);
        // GGP takes the one-based slot number as its name: location 0 gives "1".
        GGP.name = (index + 1).ToString();
        // A null slot sends GGP to the first row, but nothing is appended, so the entry stays
        // null.
        if (GgpList[index] == null)
        {
            Debug.Log("=====给当前玩家抓牌=====DRAW_ALL_PLAYERS=2222222222==");
            // FindChild can return null, so .transform may throw; the exception is logged, and
            // finally still sets the name.
            try
            {
                GGP.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + (index + 1)).transform;
                GGP.name = (index + 1).ToString();
            }
            catch (Exception e)
            {
                Debug.Log("=====Exception==0==DRAW_ALL_PLAYERS===" + e);
            }
            finally
            {
                GGP.name = (index + 1).ToString();
            }
            // ggpOnFinishd is subscribed only when the card tweens to the first row.
            EventDelegate.Add(GGP.GetComponent<TweenTransform>().onFinished, ggpOnFinishd);
        }
        else
        {
            bool playChiSound = false;
            // Lengths 1 and 2 also count as empty.
            if (GgpList[index].Length < 3)
            {
                try
                {
                    GGP.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + (index + 1)).transform;
                    GGP.name = (index + 1).ToString();
                }
                catch (Exception e)
                {
                    Debug.Log("=====Exception==0==DRAW_ALL_PLAYERS===" + e);
                }
                finally
                {
                    GGP.name = (index + 1).ToString();
                }
                EventDelegate.Add(GGP.GetComponent<TweenTransform>().onFinished, ggpOnFinishd);
            }
            else if (GgpList[index].Length == 3)
            {
                try
                {
                    // A lone 92 or 93 leaves the next card on the first row; any other single card
                    // moves it to CommonCard1.
                    if (GgpList[index].Contains("92") || GgpList[index].Contains("93"))
                    {
                        GGP.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + (index + 1)).transform;
                    }
                    else
                    {
                        GGP.GetComponent<TweenTransform>().to = FindChild(CommonCard1, "Plane" + (index + 1)).transform;
                    }
                    GGP.name = (index + 1).ToString();
                }
                catch (Exception e)
                {
                    Debug.Log("=====Exception==3==DRAW_ALL_PLAYERS===" + e);
                }
                finally
                {
                    GGP.name = (index + 1).ToString();
                }
                // From the second card in a slot onward, the chi sound plays.
                playChiSound = true;
            }
            else if (GgpList[index].Length == 6)
            {
                try
                {
                    GGP.GetComponent<TweenTransform>().to = FindChild(CommonCard2, "Plane" + (index + 1)).transform;
                    GGP.name = (index + 1).ToString();
                }
                catch (Exception e)
                {
                    Debug.Log("=====Exception===6=DRAW_ALL_PLAYERS===" + e);
                }
                finally
                {
                    GGP.name = (index + 1).ToString();
                }
                playChiSound = true;
            }
            else if (GgpList[index].Length == 9)
            {
                // Lengths 9 and 12 or more share CommonCard3; lengths such as 4, 7 or 10 set no
                // target and play no sound.
                GGP.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + (index + 1)).transform;
                GGP.name = (index + 1).ToString();
                playChiSound = true;
            }
            else if (GgpList[index].Length >= 12)
            {
                GGP.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + (index + 1)).transform;
                GGP.name = (index + 1).ToString();
                playChiSound = true;
            }

            if (playChiSound)
            {
                // isOpenSound 0 loads the chi clip and 1 clears it. Play is called either way, so
                // any other value replays whatever clip was set before.
                if (isOpenSound == 0)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["outcard_chi"] as AudioClip;
                }
                if (isOpenSound == 1)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
                }
                Sound_Texiao.GetComponent<UIPlaySound>().Play();
            }

            // GGP's level is appended for every non-null slot, including lengths that set no tween
            // target.
            GgpList[index] += GGP.GetComponent<CardDataValue>().Data.Level + ",";
            // Names longer than three characters are reset to the slot number before the routine
            // ends.
            if (GGP.name.Length > 3)
            {
                GGP.name = (index + 1).ToString();
                Debug.Log("============DRAW_ALL_PLAYERS============GGP.nameGGP.nameGGP.name============" + GGP.name);
            }
        }
        Debug.Log("======给当前玩家抓牌===DRAW_ALL_PLAYERS====Done===");
        // All of the work runs before this first yield, so it finishes in the frame in which the
        // coroutine starts.
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// 延时把公共牌放到对应玩家的位置
    /// </summary>
    IEnumerator DelayDrawCommonCard(float time, byte cardlocation1, byte cardindex1)
    {
        // After the delay, builds a common card at a fixed local scale and position under
        // CommonCard, with data made from cardindex1.
        yield return new WaitForSeconds(time);
        int location = Convert.ToInt32(cardlocation1);
        GameObject commonCardObj = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["Gongongpai"]);
        commonCardObj.transform.parent = CommonCard.transform;
        commonCardObj.transform.localScale = new Vector3(4.70016f, 1f, 7.400064f);
        commonCardObj.transform.localPosition = new Vector3(-135.3999f, -12.17011f, -200f);
        commonCardObj.GetComponent<CardDataValue>().Data = new YBHTCard(cardindex1);
        YBHTCardStructure.DrawBigCard(commonCardObj, commonCardObj.GetComponent<CardDataValue>().Data, false);

        // Only a slot's first card subscribes ggpOnFinishd and takes the slot's name; at lengths
        // above 9 the card keeps its clone name and the prefab's tween target.
        if (GgpList[location].Length == 0)
        {
            commonCardObj.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + (location + 1)).transform;
            commonCardObj.name = (location + 1).ToString();
            EventDelegate.Add(commonCardObj.GetComponent<TweenTransform>().onFinished, ggpOnFinishd);
        }
        else if (GgpList[location].Length == 3)
        {
            // Here the whole string must be exactly "92," or "93,". _CommonCard and
            // DrawAllPlayersCard instead use Contains for this test.
            if (GgpList[location].Equals("92,") || GgpList[location].Equals("93,"))
            {
                commonCardObj.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + (location + 1)).transform;
            }
            else
            {
                commonCardObj.GetComponent<TweenTransform>().to = FindChild(CommonCard1, "Plane" + (location + 1)).transform;
            }
            commonCardObj.name = (location + 1).ToString();
            Debug.Log("==333==GgpList[" + location + "]=====" + GgpList[location]);
        }
        else if (GgpList[location].Length == 6)
        {
            // The default row is CommonCard2, but any stored card with level 92 or 93 pulls it
            // back one row: "92,15," gives CommonCard1. Several such cards still move it back only
            // one row.
            List<YBHTCard> cards = StringToHuaTuList(GgpList[location]);
            commonCardObj.GetComponent<TweenTransform>().to = FindChild(CommonCard2, "Plane" + (location + 1)).transform;
            for (int i = 0; i < cards.Count; i++)
            {
                if (cards[i].Level == 92 || cards[i].Level == 93)
                {
                    commonCardObj.GetComponent<TweenTransform>().to = FindChild(CommonCard1, "Plane" + (location + 1)).transform;
                }
            }
            commonCardObj.name = (location + 1).ToString();
            Debug.Log("==666==GgpList[" + location + "]=====" + GgpList[location]);
        }
        else if (GgpList[location].Length == 9)
        {
            // Same rule one row further: CommonCard3 by default, CommonCard2 if any stored card is
            // 92 or 93.
            List<YBHTCard> cards = StringToHuaTuList(GgpList[location]);
            commonCardObj.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + (location + 1)).transform;
            for (int i = 0; i < cards.Count; i++)
            {
                if (cards[i].Level == 92 || cards[i].Level == 93)
                {
                    commonCardObj.GetComponent<TweenTransform>().to = FindChild(CommonCard2, "Plane" + (location + 1)).transform;
                }
            }
            commonCardObj.name = (location + 1).ToString();
            Debug.Log("==999==GgpList[" + location + "]=====" + GgpList[location]);
        }

        // The new card's level is always appended, so the next card routed to this slot lands one
        // row on.
        GgpList[location] += commonCardObj.GetComponent<CardDataValue>().Data.Level + ",";
        Debug.Log("==11111111==GgpList[" + location + "]=====" + GgpList[location]);
    }
}
