/*
 * Stores system announcements and draws them in three ways: a scrollable announcement panel, a
 * one-line scrolling ticker and a timed broadcast banner. AnnouncementFrameView keeps a static
 * dictionary, deduplicated by id and fed by AddNewAnnouncement, and lists every entry in a
 * GUILayout scroll area with a right-click menu for copying the text or opening the link.
 * AnnouncementLis is a List wrapper like the advertisement list, except that GetAnnounce clamps
 * its index. AnnouncementView draws the static announList in show and animates it through the
 * Chang coroutine. ReBroadcast and HTReBroadcast drain the static ScrollMsgList queue and share
 * the static iBroadcastCount repeat counter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Bzw.Winform.Library;
/// <summary>
/// 公告
/// </summary>
public class Announcement
{
    private int id;
    private string message;
    private string url;
    /// <summary>
    /// 构造函数
    /// </summary>
    public Announcement()
    {
        this.id = -1;
        this.message = string.Empty;
        this.url = string.Empty;
    }
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="id"></param>
    /// <param name="message"></param>
    /// <param name="url"></param>
    public Announcement(int id, string message, string url)
    {
        this.id = id;
        this.message = message;
        // url must not be null, because Trim is called on it; message is stored as given and may
        // be null.
        this.url = url.Trim();
    }

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public string Message
    {
        get { return message; }
        set { message = value; }
    }

    public string Url
    {
        get { return url; }
        // The setter trims too, and a null value throws.
        set { url = value.Trim(); }
    }
}
/// <summary>
/// 公告绘制类
/// </summary>
public class AnnouncementFrameView
{
    #region Member Variables
    /// <summary>
    /// Static, so every frame view shares one scroll offset; each constructor resets it to the top.
    /// </summary>
    private static Vector2 scrollPosition = Vector2.zero;
    /// <summary>
    /// Static store keyed 0, 1, 2 in insertion order. ShowTextBox and showMenu read it by those
    /// keys as if it were a list, so the keys have to stay contiguous.
    /// </summary>
    private static Dictionary<int, Announcement> contentList = new Dictionary<int, Announcement>();
    private Rect winPosition = new Rect(721, 558, 289, 181);
    private Rect lastRect;
    /// <summary>
    /// Key of the entry that the context menu acts on.
    /// </summary>
    private int announcementIdSelected;
    private bool isShowMenu = false;
    private Rect menuPosition = new Rect(0, 0, 122, 59);
    private Color myColor = new Color(80f / 255, 110f / 255, 150f / 255);
    /// <summary>
    /// Background strip for the scrollbar, in coordinates local to winPosition.
    /// </summary>
    private Rect scrollBackRect = new Rect(267, 0, 23, 181);
    private Vector2 mousePosition = Vector2.zero;
    /// <summary>
    /// Stays false until a Layout event has been seen, so the GUILayout calls below never run in a
    /// pass that had no layout step first.
    /// </summary>
    private bool canShowTextBox;
    #endregion

    public AnnouncementFrameView()
    {
        scrollPosition = Vector2.zero;
    }
    /// <summary>
    /// 显示
    /// </summary>
    public void show()
    {
        ShowTextBox();
        if (isShowMenu)
        {
            // Keeps the menu on screen. If it touches the bottom, it moves up by a quarter of its
            // height (about 15 px for the 59 px menu) on each call until it fits. If it touches
            // the right edge, it is right-aligned with the panel.
            if (menuPosition.y + menuPosition.height >= Screen.height)
            {
                menuPosition.y -= menuPosition.height / 4;
            }
            if (menuPosition.x + menuPosition.width >= Screen.width)
            {
                menuPosition.x = winPosition.x + winPosition.width - menuPosition.width;
            }
            // Window id 2; BringWindowToFront uses the same id so that the menu is drawn above
            // other windows. Its contents come from showMenu.
            GUI.Window(2, menuPosition, showMenu, string.Empty, "gonggao_menu");
            GUI.BringWindowToFront(2);
        }
    }

    private void ShowTextBox()
    {
        if (Event.current.type == EventType.Layout)
        {
            canShowTextBox = true;
        }
        if (!canShowTextBox)
        {
            return;
        }
        // Everything inside this area uses coordinates relative to winPosition.
        GUILayout.BeginArea(winPosition);
        Common.ScrollBackGround(scrollBackRect, AssetsLoader.LoadingRes.images["note_scroll"] as Texture2D);
        // The vertical scrollbar is always shown; both scrollbar arguments use the vertical
        // scrollbar style.
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, true, GUI.skin.verticalScrollbar, GUI.skin.verticalScrollbar,
        GUILayout.MaxWidth(winPosition.width - 2));
        // Assumes keys 0 through Count-1 exist, which AddNewAnnouncement ensures by keying on
        // Count.
        for (int i = 0; i < contentList.Count; ++i)
        {
            GUI.contentColor = myColor;
            GUILayout.Label("【系统信息】：" + contentList[i].Message,
                SetGUIStyle.SetFontStyle(12, new Color(49f / 255, 135f / 255, 179f / 255), FontStyle.Normal, true),
                GUILayout.Width(261),
                GUILayout.ExpandWidth(false)
                );
            // Rectangle of the label just drawn, used to test whether a right-click landed on this
            // entry.
            lastRect = GUILayoutUtility.GetLastRect();

            // A right-click on this label opens the context menu. Window positions are in screen
            // space while the mouse position here is local to the area, so the point is converted
            // first and then offset 20 left and 10 up.
            if (lastRect.Contains(Event.current.mousePosition) && Input.GetMouseButtonDown(1))
            {
                Vector2 screenPositio = GUIUtility.GUIToScreenPoint(Event.current.mousePosition);
                menuPosition.x = screenPositio.x - 20;//window position is screen posi ;current posi is window posi
                menuPosition.y = screenPositio.y - 10;
                announcementIdSelected = i;
                isShowMenu = true;
            }


            if (!string.IsNullOrEmpty(contentList[i].Url))
            {
                GUI.color = Color.blue;
                GUI.contentColor = Color.blue;
                // An empty fixed-size label reserves layout space. The link button is then drawn
                // by hand over it, in a rect enlarged to 120 by 27 and moved 10 up and 7 left.
                GUILayout.Label(string.Empty, GUILayout.Width(120), GUILayout.Height(12));
                Rect rect = GUILayoutUtility.GetLastRect();
                rect.y -= 10;
                rect.width = 120;
                rect.height = 27;
                rect.x -= 7;
                if (GUI.Button(rect, " 点击查看详情>>>"))
                {
                    Application.OpenURL(contentList[i].Url);
                }
                // A row of underscores drawn 2 px lower and 10 px to the right serves as the
                // link's underline.
                rect.y += 2;
                rect.x += 10;
                GUI.Label(rect, "_________________");
                GUI.contentColor = Color.blue;
            }
            // Resets the tint so that the next entry and later GUI code are not drawn in blue.
            GUI.color = Color.white;
        }
        GUILayout.EndScrollView();
        // Converts the mouse from area-local to screen coordinates by adding the area origin, so
        // it can be compared with menuPosition; moving outside the menu rectangle closes the menu.
        mousePosition.x = Event.current.mousePosition.x + winPosition.x;
        mousePosition.y = Event.current.mousePosition.y + winPosition.y;
        if (!menuPosition.Contains(mousePosition))
        {
            isShowMenu = false;
        }
        GUILayout.EndArea();
    }
    /// <summary>
    /// 增加公告信息
    /// </summary>
    /// <param name="item"></param>
    public static void AddNewAnnouncement(Announcement item)
    {
        // An announcement whose Id is already stored is ignored; the check scans every entry.
        foreach (int key in contentList.Keys)
        {
            if (contentList[key].Id == item.Id)
            {
                return;
            }
        }
        // Using Count as the key keeps the keys contiguous, because nothing removes entries here.
        contentList.Add(contentList.Count, item);
        // The scroll view clamps this very large y, so the panel jumps to the newest entry at the
        // bottom.
        scrollPosition.y = 10000000f;
    }

    private void showMenu(int winId)
    {
        // Copies the selected entry's message as text and closes the menu.
        if (GUI.Button(new Rect(32, 6, 84, 23), string.Empty, "CipBoard"))
        {
            Clipboard.SetText(contentList[announcementIdSelected].Message, "Text");
            isShowMenu = false;
        }
        // Without a URL, the detail item is drawn as a plain label, so it is visible but does
        // nothing.
        if (!string.IsNullOrEmpty(contentList[announcementIdSelected].Url))
        {
            if (GUI.Button(new Rect(32, 30, 84, 23), string.Empty, "DetailedInfo"))
            {
                Application.OpenURL(contentList[announcementIdSelected].Url);
                isShowMenu = false;
            }
        }
        else
        {
            GUI.Label(new Rect(32, 30, 84, 23), string.Empty, "DetailedInfo");
        }
    }
}
/// <summary>
/// 公告管理类
/// </summary>
public class AnnouncementLis
{
    #region Member Variables
    private List<Announcement> list;
    private int currectIndex;

    /// <summary>
    /// 当前公告索引
    /// </summary>
    public int CurrectIndex
    {
        get { return currectIndex; }
        set { currectIndex = value; }
    }
    #endregion
    /// <summary>
    /// 构造函数
    /// </summary>
    public AnnouncementLis()
    {
        list = new List<Announcement>();
    }
    /// <summary>
    /// 在后方添加公告
    /// </summary>
    /// <param name="ad"></param>
    public void AddAtBack(Announcement ad)
    {
        try
        {
            list.Add(ad);
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
    }
    /// <summary>
    /// 在前方添加公告
    /// </summary>
    /// <param name="ad"></param>
    public void AddAtFront(Announcement ad)
    {
        try
        {
            Insert(0, ad);
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
    }
    /// <summary>
    /// 更改公告
    /// </summary>
    /// <param name="index"></param>
    /// <param name="ad"></param>
    /// <returns></returns>
    public bool Alert(int index, Announcement ad)
    {
        bool flag = false;
        try
        {
            int num = list.Count;
            if (index < 0 || index >= num)
            {
                return flag;
            }

            list[index] = ad;
            flag = true;
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
        return flag;
    }
    /// <summary>
    /// 插入公告
    /// </summary>
    /// <param name="index"></param>
    /// <param name="ad"></param>
    public void Insert(int index, Announcement ad)
    {
        try
        {
            list.Insert(index, ad);
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
    }
    /// <summary>
    /// 根据索引值删除公告
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool Delete(int index)
    {
        bool flag = false;
        try
        {
            int num = list.Count;
            if (index < 0 || index >= num)
            {
                return flag;
            }
            list.RemoveAt(index);
            flag = true;
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
        return flag;
    }
    /// <summary>
    /// 根据指定公告删除
    /// </summary>
    /// <param name="ad"></param>
    /// <returns></returns>
    public bool Delete(Announcement ad)
    {
        bool flag = false;
        try
        {
            if (list.Remove(ad))
            {
                flag = true;
            }
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
        return flag;
    }
    /// <summary>
    /// 清空公告
    /// </summary>
    /// <returns></returns>
    public bool Clear()
    {
        bool flag = false;
        try
        {
            list.Clear();
            flag = true;
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
        return flag;
    }

    /// <summary>
    /// 根据索引值返回公告
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Announcement GetAnnounce(int index)
    {
        Announcement ad = null;
        try
        {
            int num = list.Count;
            // Clamps instead of rejecting: with 3 items, index -2 reads item 0 and index 5 reads
            // item 2. On an empty list the index becomes -1, the indexer throws, the error is
            // logged and null is returned.
            if (index < 0)
            {
                index = 0;
            }
            else if (index >= num)
            {
                index = num - 1;
            }
            ad = list[index];
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
        return ad;
    }
    /// <summary>
    /// 返回公告在公告列表中的索引值
    /// </summary>
    /// <param name="announcementId"></param>
    /// <returns></returns>
    public int GetIndex(int announcementId)
    {
        // Probe that carries only the id. An empty url is needed because the constructor trims it;
        // a null message is fine because it is not trimmed.
        Announcement ad = new Announcement(announcementId, null, string.Empty);

        return GetIndex(ad);
    }
    /// <summary>
    /// 根据公告返回其在公告列表中的索引值
    /// </summary>
    /// <param name="ad"></param>
    /// <returns></returns>
    public int GetIndex(Announcement ad)
    {
        int index = -1;
        // Keeps scanning after a match, so when Ids repeat the last index wins; -1 means not
        // found.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Id == ad.Id)
            {
                index = i;
            }
        }
        return index;
    }
    /// <summary>
    /// 获取公告总数
    /// </summary>
    /// <returns></returns>
    public int GetCount()
    {
        return list.Count;
    }
}

/// <summary>
/// 公告管理显示类
/// </summary>
public class AnnouncementView
{
    #region Member Variables
    /// <summary>
    /// Shared by all views; the AnnounList setter replaces this one instance for every view.
    /// </summary>
    public static AnnouncementLis announList = new AnnouncementLis();
    /// <summary>
    /// Queue of broadcast messages. Index 0 is the message being played, and it is removed once its
    /// plays are done.
    /// </summary>
    public static List<ScrollMsgStruct> ScrollMsgList = new List<ScrollMsgStruct>();
    /// <summary>
    /// Plays left for the head message, shared by both broadcast coroutines.
    /// </summary>
    public static int iBroadcastCount = 3;
    private float intervalTime;
    private Rect currectPosition;
    private int currectIndex;
    private int yMin;
    private int yMax;
    private int VerticalSpeed;
    private float HorizontalSpeed;
    private Texture TextureBG;
    private Rect btnPosition;
    public bool bShowBroadcast;//是否正在显示大喇叭
    private Rect BroadcastPosition;
    private Rect BroadcastWordPosition;
    private Color myFontColor;
    private GUISkin myskin;
    private GameObject BoreadCastBg;
    private GameObject NewBoreadCast;
    #endregion
    public AnnouncementView(GUISkin myskin)
    {
        this.myskin = myskin;
        currectIndex = announList.CurrectIndex;
        //扫屏公告的初始化
        currectPosition = new Rect(20, 246, 700, 23);//滑动窗口大小
        yMax = 246;//滑动幅度
        yMin = 234;
        // With yMax 246 and yMin 234, integer division gives 24 - 23 = 1, so the ticker moves one
        // pixel per tick.
        VerticalSpeed = (yMax / 10) - (yMin / 10);
        btnPosition = new Rect(17, 243, 686, 22);
        // -1 means the ticker has not started. show copies announList.CurrectIndex on its first
        // pass over a non-empty list, and Chang moves the text only while the index is above -1.
        currectIndex = -1;

        //大喇叭的初始化
        BroadcastPosition = new Rect(300f, 35f, 500f, 50f);
        BroadcastWordPosition = new Rect(600f, 0f, 600f, 30f);
        HorizontalSpeed = 1;
        intervalTime = 0.08f;
        myFontColor = Color.blue;
        // The ticker text starts fully transparent; Chang fades it in and out.
        myFontColor.a = 0;
        // The broadcast background is looked up by name. NewBoreadCast is created only when it is
        // found, and ReBroadcast uses both objects, so it needs this object in the scene.
        BoreadCastBg = GameObject.Find("System_action");
        if(BoreadCastBg != null)
        {
            // The text object is instantiated from the common resources and stays hidden until a
            // broadcast plays.
            NewBoreadCast= GameObject.Instantiate(AssetsLoader.CoomonRes.Spare1["System_action_new"]) as GameObject;
            NewBoreadCast.active = false;
            // For these specific GameID values, the background and text are moved to fixed
            // positions and the text mesh is resized to match.
            if(GlobalClass.CurrentRoomInfo.GameID == 20038400 || GlobalClass.CurrentRoomInfo.GameID == 20000400)
            {
                BoreadCastBg.transform.position = new Vector3(-6.5f, 23.127f, -35f);
            }
            if(GlobalClass.CurrentRoomInfo.GameID == 10101010)
            {
                BoreadCastBg.transform.position = new Vector3(0, 2.56f, -5.0f);
                NewBoreadCast.transform.position = new Vector3(-0.1464682f, 2.544746f, -5.0f);
                NewBoreadCast.GetComponent<TextMesh>().offsetZ = -0.02999999f;
                NewBoreadCast.GetComponent<TextMesh>().characterSize = 0.042f;
            }
            if (GlobalClass.CurrentRoomInfo.GameID == 10000300)
            {
                BoreadCastBg.transform.position = new Vector3(-0.9351109f, 2.019718f, -7.738094f);
                BoreadCastBg.transform.localScale = new Vector3(1.279115f, 1, 1);
                NewBoreadCast.transform.position = new Vector3(-0.9971652f, 1.999f, -7.794055f);
                NewBoreadCast.GetComponent<TextMesh>().offsetZ = 0f;
                NewBoreadCast.GetComponent<TextMesh>().characterSize = 0.021f;
            }
            BoreadCastBg.renderer.material = AssetsLoader.CoomonRes.Materials["systemaction"] as Material;

        }
    }
    /// <summary>
    /// 显示
    /// </summary>
    public void show()
    {
        
        
        GUI.contentColor = Color.blue;
        // With nothing to show, only the empty background strip is drawn.
        if (announList == null)
        {
            GUI.Label(btnPosition, string.Empty, "gonggaodise");
            return;
        }
        if (announList.GetCount() == 0)
        {
            GUI.Label(btnPosition, string.Empty, "gonggaodise");
            return;
        }
        // The first call copies the list's index. If that index is 0, this frame draws nothing,
        // but currectIndex is now 0, so later calls draw normally and Chang starts scrolling.
        if (currectIndex < 0)
        {
            currectIndex = announList.CurrectIndex;  //第一次比较特殊
            if (currectIndex == 0)
            {//第一次值为0，默认为默认值，因此当用户是登录失败重登录时，不应该继续运行
                return;
            }
        }
        if (GUI.Button(btnPosition, string.Empty, "gonggaodise"))
        {
            // GetAnnounce clamps the index, so an index beyond the end still reads an existing
            // entry.
            if (!string.IsNullOrEmpty(announList.GetAnnounce(currectIndex).Url))
            {
                Application.OpenURL(announList.GetAnnounce(currectIndex).Url);
            }
        }
        // Only the message label uses the fading colour; the tint is restored afterwards.
        GUI.contentColor = myFontColor;
        GUI.Label(currectPosition, "【系统广播】 " + announList.GetAnnounce(currectIndex).Message);
        GUI.contentColor = Color.blue;
    }
    /// <summary>
    /// 切换公告
    /// </summary>
    /// <returns></returns>
    public System.Collections.IEnumerator Chang()
    {
        while (true)
        {
            // One tick every 0.08 s. From y 246, ticks to 245 through 241 add 0.2 alpha each,
            // reaching 1.0. At 240 (234 + 12 / 2) the coroutine pauses for IntervalTime * 44,
            // which is 3.52 s by default. From 239 to 234 the text fades by 0.2 per tick down to
            // 0.
            yield return new WaitForSeconds(0.08f);      
            if (currectIndex > -1)
            {
                currectPosition.y -= VerticalSpeed;
                // Exact equality works because y starts at the whole number 246 and moves by whole
                // pixels.
                if (currectPosition.y > yMin + (yMax - yMin) / 2)
                {
                    myFontColor.a += 0.2f;
                }
                else if (currectPosition.y == yMin + (yMax - yMin) / 2)
                {
                    yield return new WaitForSeconds(IntervalTime * 44);
                }
                else
                {
                    myFontColor.a = myFontColor.a - 0.2f > 0 ? myFontColor.a - 0.2f : 0;
                }

                // At the top bound the next announcement is chosen cyclically (index 2 of 3 wraps
                // to 0), and the text restarts transparent at the bottom.
                if (currectPosition.y <= yMin)
                {
                    currectIndex++;
                    currectIndex = currectIndex % announList.GetCount();
                    currectPosition.y = yMax;
                    myFontColor.a = 0;
                }
            }
        }
    }
    /// <summary>
    /// 切换公告时间间隔
    /// </summary>
    public float IntervalTime
    {
        get
        {
            return intervalTime;
        }
        set
        {
            intervalTime = value;
        }
    }
    /// <summary>
    /// 当前公告索引
    /// </summary>
    public int CurrectIndex
    {
        get
        {
            return currectIndex;
        }
        set
        {
            currectIndex = value;
            // Setting the index restarts the ticker text from the bottom position.
            currectPosition.y = yMax;
        }
    }
    /// <summary>
    /// 公告列表
    /// </summary>
    public AnnouncementLis AnnounList
    {
        get
        {
            return announList;
        }
        set
        {
            // Replaces the static list that all views share.
            announList = value;
        }

    }

    public void ShowBroadcast()
    {
    }
    private void BroadcastLable(int windowID)
    {
    }
    public System.Collections.IEnumerator ReBroadcast()
    {

            while (true)
            {
                // WaitForSeconds(0) resumes on a later frame, so an empty queue is polled about
                // once per frame.
                yield return new WaitForSeconds(0);


                if (ScrollMsgList.Count > 0)
                {
                    // The loop index and the shared counter both advance. Starting from 3, the
                    // first pass plays twice (i 0 and 1, counter 2 then 1) and exits without
                    // removing the message. The next outer pass plays once more, the counter
                    // reaches 0, it is reset to 3 and the message is dequeued, giving three plays
                    // in total.
                    for (int i = 0; i < iBroadcastCount; i++)//报三次
                    {
                        iBroadcastCount--;
                        // The banner is shown only in these scenes. Elsewhere the colour change,
                        // the animation call and the waits still run, so the message is used up
                        // without being seen.
                        if (Application.loadedLevelName == "DdzMain" || Application.loadedLevelName == "JiLinHongShiMain" || Application.loadedLevelName == "HongShiYanBianMain" || Application.loadedLevelName == "DzmjMain" || Application.loadedLevelName == "YBMJMain")
                        {
                            BoreadCastBg.renderer.enabled = true;
                            NewBoreadCast.active = true;
                            NewBoreadCast.animation.Play("zoumadeng");
                            NewBoreadCast.GetComponent<TextMesh>().text = ScrollMsgList[0].Msg;
                        }
                        // The message Type picks the text colour: 1 is red, 2 yellow, 3 green.
                        if (ScrollMsgList[0].Type == 1)
                        {
                            NewBoreadCast.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
                        }
                        else if (ScrollMsgList[0].Type == 2)
                        {
                            NewBoreadCast.GetComponent<Renderer>().material.SetColor("_Color", Color.yellow);
                        }
                        else if (ScrollMsgList[0].Type == 3)
                        {
                            NewBoreadCast.GetComponent<Renderer>().material.SetColor("_Color", Color.green);
                        }
                        // The message stays visible for 10 s, then the closing animation gets 2 s
                        // before both objects are hidden.
                        yield return new WaitForSeconds(10.0f);
                        //动画放完是1.8秒,所以从此时开始倒计时1.8秒
                        NewBoreadCast.animation.Play("zoumadeng_1");
                        yield return new WaitForSeconds(2);
                        NewBoreadCast.active = false;
                        BoreadCastBg.renderer.enabled = false;
                        // Pause before the next play: 60 s after a type 1 message, 10 s otherwise.
                        if (ScrollMsgList[0].Type == 1)
                        {
                            yield return new WaitForSeconds(60f);

                        }
                        else
                        {
                            yield return new WaitForSeconds(10.0f);

                        }
                        // A type 3 message is dequeued after a single play; other types continue
                        // while plays remain.
                        if (iBroadcastCount != 0 && ScrollMsgList[0].Type != 3)
                        {
                            continue;
                        }

                        iBroadcastCount = 3;


                        ScrollMsgList.RemoveAt(0);//将循环完毕的公告从表中删除
                        break;
                    }
                }


            }

    }

    /// <summary>
    /// Follows the same schedule and repeat counting as ReBroadcast. It shows ob, sets the UILabel
    /// text on its zoumadeng_label child and applies no colour. It shares ScrollMsgList and
    /// iBroadcastCount with ReBroadcast, so running both at once interleaves their counts.
    /// </summary>
    public System.Collections.IEnumerator HTReBroadcast(GameObject ob)
    {
        while (true)
        {
            yield return new WaitForSeconds(0);


            if (ScrollMsgList.Count > 0)
            {
                for (int i = 0; i < iBroadcastCount; i++)//报三次
                {
                    iBroadcastCount--;
                    // This list also allows HuaTuMain.
                    if (Application.loadedLevelName == "DdzMain" || Application.loadedLevelName == "JiLinHongShiMain" || Application.loadedLevelName == "HongShiYanBianMain" || Application.loadedLevelName == "DzmjMain" || Application.loadedLevelName == "YBMJMain" || Application.loadedLevelName == "HuaTuMain")
                    {
                        ob.SetActive(true);
                        Common.FindChild(ob, "zoumadeng_label").GetComponent<UILabel>().text = ScrollMsgList[0].Msg;
                    }
                    // ob stays visible for 10 s plus 2 s before it is hidden.
                    yield return new WaitForSeconds(10.0f);
                    yield return new WaitForSeconds(2);
                    ob.SetActive(false);
                    if (ScrollMsgList[0].Type == 1)
                    {
                        yield return new WaitForSeconds(60f);

                    }
                    else
                    {
                        yield return new WaitForSeconds(10.0f);

                    }
                    if (iBroadcastCount != 0 && ScrollMsgList[0].Type != 3)
                    {
                        continue;
                    }

                    iBroadcastCount = 3;


                    ScrollMsgList.RemoveAt(0);//将循环完毕的公告从表中删除
                    break;
                }
            }


        }
    }
}
