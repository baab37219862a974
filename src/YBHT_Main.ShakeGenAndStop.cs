/*
 * Handles four server messages for the YBHT table: the shake notice sent to the player who timed
 * out, the prompt asking whether to change the root (gen), the root-change result, and game end.
 * Each message arrives as a byte array that DataParse.AnalysisData turns into a YBHTDataClass
 * record. The JuHuaGen prompt panel is shared state. JUHUAGEN opens it, and its two buttons, the
 * countdown's timeout, GEN_CHANGED and STOP each close it. GEN_CHANGED redraws the gen row of
 * whichever side the message names. It moves each card of level 76 into the first hidden pi slot
 * and uses timed coroutines so the slot appears while the copy animates toward it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class YBHT_Main : GameParent
{
    /// <summary>
    /// Coroutine that waits 1.5 seconds and then deactivates the given object through NGUITools, so
    /// a caller can start it to hide something after a delay.
    /// </summary>
    IEnumerator delayDesotherhuang(GameObject go)
    {
        yield return new WaitForSeconds(1.5f);
        NGUITools.SetActive(go, false);
    }
    #region【19】【显示-下发晃牌的超时者出】
    /// 说明: 显示-下发晃牌的超时者出
    public void SHAKE_SHOW(object message)
    {
        // The server says which card the timed-out player shakes. The card is matched by comparing
        // cardIndex with each hand card's Level.
        YBHTDataClass.SHAKE_SHOW p_data = DataParse.AnalysisData<YBHTDataClass.SHAKE_SHOW>((byte[])message);
        Debug.Log("=======下发给当前出牌超时者的晃的信息.======cardIndex===" + p_data.cardIndex);
        // GetComponentsInChildren includes MyShouPai's own Transform at index 0, so the loop
        // starts at 1 to visit only the cards under it.
        Transform[] child = MyShouPai.GetComponentsInChildren<Transform>();
        // The flag is set before the search, so it stays set even when no hand card matches
        // cardIndex.
        ishuangchaoshi = true;
        for (int i = 1; i < child.Length; i++)
        {
            // Only the first card whose Level equals cardIndex is selected. Duplicates after it
            // are ignored because of the break.
            if (child[i].gameObject.GetComponent<CardDataValue>().Data.Level == Convert.ToInt32(p_data.cardIndex))
            {
                
                SelectShouPai(child[i].gameObject);
                Debug.Log("=====下发给当前出牌超时者的晃的信息====child[i].gameObject.name==" + child[i].gameObject.name);
                break;
            }
               
        }
    }
    #endregion
    #region【21】【显示-询问是否根变化】
    /// 说明: 显示-询问是否根变化
    public void JUHUAGEN(object message)
    {
        Debug.Log("===JUHUAGEN====JUHUAGEN=====JUHUAGEN===");

        NGUITools.SetActive(JuHuaGen, true);
        // onClick is assigned with =, not +=, so a repeated prompt replaces the earlier handlers
        // instead of stacking them. Yes sends GEN_CHANGE(1) and No sends GEN_CHANGE(0). Both hide
        // the panel and call EnableTimer.
        UIEventListener.Get(FindChild(JuHuaGen, "yes_btn")).onClick = delegate(GameObject yy)
        {
            NGUITools.SetActive(JuHuaGen, false);
            GEN_CHANGE(1);
            EnableTimer();
        };
        UIEventListener.Get(FindChild(JuHuaGen, "no_btn")).onClick = delegate(GameObject yy)
        {
            NGUITools.SetActive(JuHuaGen, false);
            GEN_CHANGE(0);
            EnableTimer();
        };
        // The shared countdown is reset to index 0 and given a 10-second wait for this prompt.
        // When it runs out, the panel only closes, and no GEN_CHANGE is sent from here.
        TimeCount.GetComponent<HTCountdowntimer>().index = 0;
        TimeCount.GetComponent<HTCountdowntimer>().BeginToCount();
        TimeCount.GetComponent<HTCountdowntimer>().WaitTime = 10;
        TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = () =>
        {
            Debug.Log("=//时间到响应事件======//时间到响应事件====//时间到响应事件===//时间到响应事件=");
            NGUITools.SetActive(JuHuaGen, false);
            // The handler clears itself, so this timeout action runs once and does not fire for a
            // later countdown.
            TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = null;
        };
        // A value of 0 loads the button-click clip and 1 silences it. Any other value keeps
        // whatever clip was assigned before Play runs.
        if (isOpenSound == 0)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["buttonclick"] as AudioClip;
        }
        if (isOpenSound == 1)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
        }

        Sound_Texiao.GetComponent<UIPlaySound>().Play();
    }
    #endregion

    #region【22】【显示-根变化】
    /// 说明: 显示-根变化
    public void GEN_CHANGED(object message)
    {
        YBHTDataClass.GEN_CHANGED p_data = DataParse.AnalysisData<YBHTDataClass.GEN_CHANGED>((byte[])message);
        Debug.Log("===GEN_CHANGED=isChanged==" + p_data.isChanged + "==playerindex=" + p_data.playerindex + "=genstring==" + p_data.genstring + "=genpoint=" + p_data.genpoint);
    // When isChanged is not 1, nothing is redrawn and only the prompt panel is closed at the end.
    if (p_data.isChanged == 1)
        {
            int k;
            GameObject go;
            int n = 0; 
            List<byte> fpggp =new List<byte>  ();
            // The array holds nine cards, so genstring must carry at most nine values, and
            // unfilled entries stay null.
            YBHTCard[] shoupai = new YBHTCard[9];
            string[] strSplit = p_data.genstring.Split(';');
            // The loop stops one short because genstring is expected to end with ';'. For example,
            // "76;12;" splits into "76", "12" and "", which gives the two bytes 76 and 12.
            for (int j = 0; j < strSplit.Length - 1; j++)
            {
                fpggp.Add(Convert.ToByte(strSplit[j]));
                Debug.Log("========fpggp====111====" + fpggp[j]);
            }
            for (k = 0; k < fpggp.Count; k++)
            {
                shoupai[k] = new YBHTCard(fpggp[k]);
            }
            // Compares the local seat with playerindex to choose between the player's own
            // MyChiCard_* rows and the opponent's DMChiCard_* rows. The opponent branch below
            // repeats the same steps.
            if ((byte)(int)GlobalClass.CurrentPlayer.DeskIndex == p_data.playerindex)
            {//删除吃过的菊花根内容，然后把之之前的吃过的菊花根现出来，然后再创建新的的根   
                Transform[] child = MyChiCard_gen.GetComponentsInChildren<Transform>();
                for (int i = 1; i < child.Length; i++)
                {
                    // Only a gen card of level 76 is moved to the pi row. Every other child is
                    // just refilled further down.
                    if (child[i].GetComponent<CardDataValue>().Data.Level == Convert.ToInt32(76))
                    {
                        go = (GameObject)UnityEngine.Object.Instantiate(AssetsLoader.HTRes.prefab["myoutcard"] as GameObject);  //复制手牌
                        go.transform.parent = MyChiCard_gen.transform;
                        // The copy keeps the card's x, y and scale but sits at z = -0.6, so it is
                        // drawn over the original, which is hidden next.
                        go.transform.localPosition = new Vector3(child[i].gameObject.transform.localPosition.x, child[i].gameObject.transform.localPosition.y, -0.6f);
                        go.transform.localScale = child[i].gameObject.transform.localScale;
                        YBHTCardStructure.DrawBigCard(go, new YBHTCard((byte)(76)), false);

                        child[i].gameObject.renderer.enabled = false;
                        Debug.Log("====菊花根的转换结果====name=" + child[i].gameObject.name + "=enabled==" + child[i].gameObject.renderer.enabled);
                        // Looks through the slots MyChiCard_pi1 to MyChiCard_pi24 for the first
                        // one whose renderer is off, treating it as free. If none is free, the
                        // hidden gen card has no visible replacement.
                        for (int j = 1; j < 25; j++)
                        {
                            if (FindChild(MyChiCard_pi, "MyChiCard_pi" + j).renderer.enabled == false)
                            {
                                Debug.Log("===菊花根的转换结果=1111====" + FindChild(MyChiCard_pi, "MyChiCard_pi" + j).name);

                                go.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi, "MyChiCard_pi" + j).transform;  //菊花根的转换

                                FindChild(MyChiCard_pi, "MyChiCard_pi" + j).GetComponent<CardDataValue>().Data = new YBHTCard((byte)(76));
                                // The slot gets its data and drawing now but stays hidden for 2
                                // seconds while the copy tweens toward it. The copy is passed with
                                // 2.5 seconds to delayDestoryspecard.
                                StartCoroutine(delayshowjuhuagen(FindChild(MyChiCard_pi, "MyChiCard_pi" + j)));  

                                YBHTCardStructure.DrawBigCard(FindChild(MyChiCard_pi, "MyChiCard_pi" + j), new YBHTCard((byte)(76)), false);  //牌皮的牌赋值
                                StartCoroutine(delayDestoryspecard(go, 2.5f));     //协成
                                n = Convert.ToInt32(MY_pi_count.GetComponentInChildren<UILabel>().text);
                                MY_pi_count.GetComponentInChildren<UILabel>().text = (Convert.ToInt32(n) + 2).ToString(); 
                                int genpointNew = Convert.ToInt32(p_data.genpoint);
                                // Adds 2 minus the drop in gen points. For example, with
                                // genpoint_my at 5 and a new genpoint of 3, it adds 2 - (5 - 3) =
                                // 0. With equal values it adds 2. genpoint_my itself is not
                                // changed here.
                                gendiguangpoint_my = gendiguangpoint_my + (2 - (genpoint_my - genpointNew));
                                refreshcountAni(MY_pi_count);
                                Debug.Log("===菊花根的转换结果=1111==(Convert.ToInt32(n) +2).ToString()==" + (Convert.ToInt32(n) + 2).ToString());
                                // The gen label is only updated while it is shown in the
                                // hierarchy. Hidden labels keep their old text. Init never looks the
                                // gen counters up (they stay null), so a missing one is skipped too.
                                if (MY_gen_count != null && MY_gen_count.activeInHierarchy)
                                {
                                    MY_gen_count.GetComponentInChildren<UILabel>().text = Convert.ToInt32(p_data.genpoint).ToString();
                                    refreshcountAni(MY_gen_count);
                                }
                                    
                                break;
                            }
                        }
                    }
                    // strSplit has one more entry than there are cards because of the trailing
                    // empty string. With two cards (Length 3), children 1 and 2 get cards and
                    // child 3 onward are hidden.
                    if (i >= strSplit.Length)
                    {
                        Debug.Log("========child["+i+"].name======" + child[i].gameObject.name);
                        child[i].gameObject.renderer.enabled = false;
                    }
                    // Child i takes shoupai[i - 1], so hidden children past the parsed values
                    // receive null entries. More than nine children would run past the array.
                    child[i].GetComponent<CardDataValue>().Data = shoupai[i-1];
                    YBHTCardStructure.DrawBigCard(child[i].gameObject, child[i].GetComponent<CardDataValue>().Data, false);
                }              
            }
            else
            {
                Transform[] child = DMChiCard_gen.GetComponentsInChildren<Transform>();
                // The opponent's point label rises by 2 once per message, before and regardless of
                // whether a level-76 card is found.
                int point = Convert.ToInt32(Point_lable_DM.GetComponent<UILabel>().text);
                Point_lable_DM.GetComponent<UILabel>().text =(point + 2).ToString();
                Debug.Log("===========Point_lable_DM.GetComponent<UILabel>().text==="+Point_lable_DM.GetComponent<UILabel>().text);
                for (int i = 1; i < child.Length; i++)
                {
                    if (child[i].GetComponent<CardDataValue>().Data.Level == Convert.ToInt32(76))
                    {
                        go = (GameObject)UnityEngine.Object.Instantiate(AssetsLoader.HTRes.prefab["myoutcard"] as GameObject);  //复制手牌
                        go.transform.parent = DMChiCard_gen.transform;
                        go.transform.localPosition = new Vector3(child[i].gameObject.transform.localPosition.x, child[i].gameObject.transform.localPosition.y, -0.6f);
                        go.transform.localScale = child[i].gameObject.transform.localScale;
                        YBHTCardStructure.DrawBigCard(go, new YBHTCard((byte)(76)), false);

                        child[i].gameObject.renderer.enabled = false;

                        for (int j = 1; j < 25; j++)
                        {
                            Debug.Log("===菊花根的转换结果==22=" + j);
                            if (FindChild(DMChiCard_pi, "DMChiCard_pi" + j).renderer.enabled == false)
                            {
                                Debug.Log("===菊花根的转换结果=2222====" + FindChild(DMChiCard_pi, "DMChiCard_pi" + j).name);
                                go.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + j).transform;  //菊花根的转换
                                FindChild(DMChiCard_pi, "DMChiCard_pi" + j).GetComponent<CardDataValue>().Data = new YBHTCard((byte)(76));
                                StartCoroutine(delayshowjuhuagen(FindChild(DMChiCard_pi, "DMChiCard_pi" + j)));
                                YBHTCardStructure.DrawBigCard(FindChild(DMChiCard_pi, "DMChiCard_pi" + j), new YBHTCard((byte)(76)), false);  //牌皮的牌赋值
                                StartCoroutine(delayDestoryspecard(go, 2.5f));     //协成  
                                n = Convert.ToInt32(DM_pi_count.GetComponentInChildren<UILabel>().text);
                                DM_pi_count.GetComponentInChildren<UILabel>().text = (n + 2).ToString(); 

                                Debug.Log("===菊花根的转换结果=2222==(Convert.ToInt32(n) +2).ToString()==" + (Convert.ToInt32(n) + 2).ToString());
                                int genpointNew = Convert.ToInt32(p_data.genpoint);
                                // Uses the same formula as the player's branch, applied to the
                                // opponent's genpoint_DM and gendiguangpoint_DM.
                                gendiguangpoint_DM = gendiguangpoint_DM + (2 - (genpoint_DM - genpointNew));
                                refreshcountAni(DM_pi_count);
                                if (DM_gen_count != null && DM_gen_count.activeInHierarchy)
                                {
                                   
                                        DM_gen_count.GetComponentInChildren<UILabel>().text = Convert.ToInt32(p_data.genpoint).ToString();
                                        refreshcountAni(DM_gen_count);
                                }
                                break;
                            }
                        }
                    }
                    if (i >= strSplit.Length)
                    {
                        Debug.Log("========child[" + i + "].name======" + child[i].gameObject.name);
                        child[i].gameObject.renderer.enabled = false;
                    }
                    child[i].GetComponent<CardDataValue>().Data = shoupai[i-1];
                    YBHTCardStructure.DrawBigCard(child[i].gameObject, child[i].GetComponent<CardDataValue>().Data, false);
                }   
            }
        }
        // Runs on every GEN_CHANGED, whether or not anything changed, so the prompt cannot stay
        // open after the result arrives.
        NGUITools.SetActive(JuHuaGen, false);
    }
    /// <summary>
    /// Shows a pi slot 2 seconds after it was filled, which is 0.5 seconds before the moving copy
    /// is handed off for removal.
    /// </summary>
    private IEnumerator delayshowjuhuagen(GameObject go)
    {
        yield return new WaitForSeconds(2f);
        go.renderer.enabled = true;
    }
    #endregion
    #region【23】【显示-游戏结束】
    /// 说明: 显示-游戏结束
    public void STOP(object message)
    {
        // The end display is left to the delayshowstop coroutine. The state switches to Ending and
        // the panels close right away, without waiting for it.
        StartCoroutine(delayshowstop(message));
        gameStatus = GameStatus.Ending;
        Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
        if (setHuaTusound == 0)
        {
            // The lose voice clip name is built from a random number cast to int. Setting 1 adds
            // the "_labi" suffix, setting 2 clears the clip, and other values leave the clip
            // unchanged.
            Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["LOSE" + (int)UnityEngine.Random.Range(0f, 4f)] as AudioClip;
        }
        if (setHuaTusound == 1)
        {
            Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["LOSE" + (int)UnityEngine.Random.Range(0f, 4f) + "_labi"] as AudioClip;
        }
        if (setHuaTusound == 2)
        {
            Sound.GetComponent<UIPlaySound>().audioClip = null;
        }
        NGUITools.SetActive(selectGo, false);
        NGUITools.SetActive(JuHuaGen, false);
    }
    #endregion
}
