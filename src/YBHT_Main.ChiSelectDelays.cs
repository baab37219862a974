/*
 * Coroutines that wait and then act on the table: start the shared countdown timer, remove played
 * card objects, and open the two-card chi choice panels. The choice panels read the option string
 * GgpList[p], turn it into cards with StringToHuaTuList and draw the first two. Clicking a card
 * sends that card's Level through SendMyGgOutCard, hides the panel and calls EnableTimer. The
 * TimeCount countdown component, the panel objects and Sound_Texiao are shared with the rest of
 * YBHT_Main.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class YBHT_Main : GameParent
{
    #region//-----------------------等待--------------------------
    /// <summary>
    /// 延迟开始 startposition（给TimeCount赋值index位置）
    /// </summary>
    IEnumerator delayseptimecount(float time, float waittime, int index)
    {
        yield return new WaitForSeconds(time);
        // The index is set before BeginToCount is called. WaitTime is assigned only after that
        // call.
        TimeCount.GetComponent<HTCountdowntimer>().index = index;//确认时间顶点起始位置

        TimeCount.GetComponent<HTCountdowntimer>().BeginToCount();//开始
        TimeCount.GetComponent<HTCountdowntimer>().WaitTime = waittime;  //预设倒计时时间

        // The callback only logs and then clears itself, so one assignment fires at most once.
        TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = () =>
        {
            UnityEngine.Debug.Log("=//时间到响应事件======//时间到响应事件====//时间到响应事件===//时间到响应事件=");
            TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = null;

        };
    }
    /// <summary>
    /// 炸弹时间
    /// </summary>
    IEnumerator delayDestoryBoomcard(GameObject go, float time)//删除出的牌
    {
        // The timer callback is set to null here, after the wait has passed.
        yield return new WaitForSeconds(time);
        //写入判断，如果存在就销毁
        if (go != null && go.activeInHierarchy)
        {
            // This check is Unity's overloaded null check, so an object that was already destroyed
            // is also skipped. Objects that are inactive in the hierarchy are left in place.
            NGUITools.Destroy(go);
        }
    }

    /// <summary>
    /// 特殊牌
    /// </summary>
    IEnumerator delayDestoryspecard(GameObject go, float time)
    {
        yield return new WaitForSeconds(time);


        // There is no null or active check here, unlike delayDestoryBoomcard.
        NGUITools.Destroy(go);        
        UnityEngine.Debug.Log("=======特殊牌=3333333333======");
    }
    





    #endregion
    #region//--------吃牌选择-------


    //第一次吃牌选择
    IEnumerator delayshowfirstchiselect(byte card, string station, int p, bool isCHIGGP)
    {
        // When IsTuoGuan is true, the coroutine ends at once and no panel is shown.
        if (!IsTuoGuan)
        {
            UnityEngine.Debug.Log("====吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择11111111=");
            // Both click delegates capture this result variable. Each click overwrites it before
            // sending.
            int result = 0;
            NGUITools.SetActive(selectchicard1, true);
            UnityEngine.Debug.Log("====吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择2222222=");

            
            UnityEngine.Debug.Log("===========" + GgpList[p] + "=====StringToHuaTuList(GgpList[p]).Count===" + StringToHuaTuList(GgpList[p]).Count);
            // These lines only log. StringToHuaTuList is parsed again on each use.
            for (int j = 0; j < StringToHuaTuList(GgpList[p]).Count; j++)
            {
                UnityEngine.Debug.Log("=====" + StringToHuaTuList(GgpList[p])[j]);
            }

            UnityEngine.Debug.Log("====吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择3333333333=");
            //显示 牌1
            selectob11.GetComponent<CardDataValue>().Data = StringToHuaTuList(GgpList[p])[0];
            // GgpList[p] must yield at least two cards. Any card after the second is never
            // offered.
            selectob22.GetComponent<CardDataValue>().Data = StringToHuaTuList(GgpList[p])[1];
            YBHTCardStructure.DrawBigCard(selectob11, selectob11.GetComponent<CardDataValue>().Data, false);
            YBHTCardStructure.DrawBigCard(selectob22, selectob22.GetComponent<CardDataValue>().Data, false);

            UnityEngine.Debug.Log("====吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择44444444444=");

            // Assigning onClick with = replaces any earlier handler, so showing the panel again
            // does not stack handlers.
            UIEventListener.Get(selectob11).onClick = delegate(GameObject gg)//牌1
            {
                result = selectob11.GetComponent<CardDataValue>().Data.Level;
                // isCHIGGP does not change what is sent. Convert.ToByte throws OverflowException
                // if Level is outside 0 to 255.
                if (isCHIGGP)
                {
                    SendMyGgOutCard(Convert.ToByte(result));//发送数据，要不要吃
                }
                else
                {
                    //发送数据，要不要吃
                    SendMyGgOutCard(Convert.ToByte(result));
                }
                NGUITools.SetActive(selectchicard1, false);
                // The panel is hidden before the timer is re-enabled.
                EnableTimer();
            };
            UIEventListener.Get(selectob22).onClick = delegate(GameObject gg)//牌2
            {
                result = selectob22.GetComponent<CardDataValue>().Data.Level;
                if (isCHIGGP)
                {
                    SendMyGgOutCard(Convert.ToByte(result));//发送数据，要不要吃
                }
                else
                {
                    //发送数据，要不要吃
                    SendMyGgOutCard(Convert.ToByte(result));
                }
                NGUITools.SetActive(selectchicard1, false);
                EnableTimer();
            };

                //播放声音
            if (isOpenSound == 0)
            {
                Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["buttonclick"] as AudioClip;
            }
            if (isOpenSound == 1)
            {
                Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
            }
            Sound_Texiao.GetComponent<UIPlaySound>().Play();
            NGUITools.SetActive(selectchicard1, false);

            UnityEngine.Debug.Log("====吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择55555555555=");
            // This is the method's only yield. When not in IsTuoGuan mode, all the work above runs
            // in the first frame.
            yield return new WaitForSeconds(0.01f);
        }
    }


    //吃牌选择
    IEnumerator delayshowchiselect(byte card, string station, int p , bool isCHIGGP)
    {
        if (!IsTuoGuan)
        {
            UnityEngine.Debug.Log("====吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择=吃牌选择22222222222=");
            // The panel appears 0.6 s after the coroutine starts.
            yield return new WaitForSeconds(0.6f);
            int result = 0;
            NGUITools.SetActive(selectchicard, true);
            // The countdown restarts from index 0 with a 10-second wait. If the timer stops before
            // a click, the panel is hidden and nothing is sent.
            TimeCount.GetComponent<HTCountdowntimer>().index = 0;
            TimeCount.GetComponent<HTCountdowntimer>().BeginToCount();//开始
            TimeCount.GetComponent<HTCountdowntimer>().WaitTime = 10;  //预设倒计时时间
            TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = () =>
            {
                UnityEngine.Debug.Log("=//时间到响应事件======//时间到响应事件====//时间到响应事件===//时间到响应事件111=");
                NGUITools.SetActive(selectchicard, false);
                UnityEngine.Debug.Log("=//时间到响应事件======//时间到响应事件====//时间到响应事件===//时间到响应事件222=");
                TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = null;

            };

            UnityEngine.Debug.Log("=delayshowchiselect===delayshowchiselect=======" + GgpList[p] + "=====StringToHuaTuList(GgpList[p]).Count===" + StringToHuaTuList(GgpList[p]).Count);
            for (int j = 0; j < StringToHuaTuList(GgpList[p]).Count; j++)
            {
                UnityEngine.Debug.Log("=====" + StringToHuaTuList(GgpList[p])[j]);
            }

            // This path uses selectob1, selectob2 and selectchicard, a separate set of objects
            // from the first-time choice, and fills them the same way.
            selectob1.GetComponent<CardDataValue>().Data = StringToHuaTuList(GgpList[p])[0];
            selectob2.GetComponent<CardDataValue>().Data = StringToHuaTuList(GgpList[p])[1];
            YBHTCardStructure.DrawBigCard(selectob1, selectob1.GetComponent<CardDataValue>().Data, false);
            YBHTCardStructure.DrawBigCard(selectob2, selectob2.GetComponent<CardDataValue>().Data, false);

            UIEventListener.Get(selectob1).onClick = delegate(GameObject gg)//牌1
            {
                result = selectob1.GetComponent<CardDataValue>().Data.Level;
                if (isCHIGGP)
                {
                    SendMyGgOutCard(Convert.ToByte(result));//发送数据，要不要吃
                }
                else
                {
                    //发送数据，要不要吃
                    SendMyGgOutCard(Convert.ToByte(result));
                }
                NGUITools.SetActive(selectchicard, false);
                EnableTimer();
            };
            // The second card's handler matches the first, but reads from selectob2.
            UIEventListener.Get(selectob2).onClick = delegate(GameObject gg)//牌2
            {
                result = selectob2.GetComponent<CardDataValue>().Data.Level;
                if (isCHIGGP)
                {
                    SendMyGgOutCard(Convert.ToByte(result));//发送数据，要不要吃
                }
                else
                {
                    //发送数据，要不要吃
                    SendMyGgOutCard(Convert.ToByte(result));
                }
                NGUITools.SetActive(selectchicard, false);
                EnableTimer();
            };

            //播放声音
            if (isOpenSound == 0)
            {
                Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["buttonclick"] as AudioClip;
            }
            if (isOpenSound == 1)
            {
                Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
            }
            // The sound plays when the panel opens, not when a card is clicked.
            Sound_Texiao.GetComponent<UIPlaySound>().Play();
        }
    }
    #endregion
}
