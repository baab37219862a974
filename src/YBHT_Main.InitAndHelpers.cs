/*
 * Builds the two-player card table scene and holds small lookup helpers for it. Init runs once: it
 * creates the shared-card, own-hand and opponent-hand prefab instances under the Camera and caches
 * dozens of scene objects by name. It then hides most of them, wires NGUI click and submit
 * handlers, and creates the card collections and fixed byte-code lists used by the rest of the
 * class. Clear resets per-round objects and counters, so it needs the collections Init created.
 * FindChild and FindChildCount search a hierarchy by name or count its members. Deferred steps run
 * through Invoke by method name, so renaming delay_ready, delay_showcard or delay_commoncard
 * silently stops them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class YBHT_Main : GameParent
{ 
	/// <summary>
	/// Returns the first object under CommonCard, excluding CommonCard itself, whose card data has
	/// the same Suits as spobject's, or null if none matches. Every searched descendant must carry
	/// CardDataValue.
	/// </summary>
	private GameObject AniSpToGgp(GameObject spobject)
	{
		GameObject sssobj=null;

        // Index 0 of each array is the root transform itself, so both loops start at 1. If
        // MyShouPai has no active descendants, t1.Length is 1, the outer loop never runs and the
        // result is null.
        Transform[] t1 = MyShouPai.GetComponentsInChildren<Transform >();
        Transform[] t2 = CommonCard.GetComponentsInChildren<Transform >();

        for (int j = 1; j < t1.Length; j++)
        {
            // The outer index j is never used. Each pass repeats the same search, so the last
            // match found is the same as a single pass would give.
            YBHTCard mos = spobject.GetComponent<CardDataValue>().Data;
            for (int i = 1; i < t2.Length; i++)
            {

                YBHTCard fpgdata = t2[i].gameObject.GetComponent<CardDataValue>().Data;

                if (fpgdata.Suits==mos.Suits)
                {

                    sssobj=t2[i].gameObject;

                    // Only the inner loop stops here. With two matching cards A before B, sssobj
                    // is A on every pass.
                    break;
                }
            }
       
        }
		return sssobj;
	}
	/// <summary>
	/// Builds the table scene once. It runs every GameObject.Find before the matching
	/// NGUITools.SetActive(false), because GameObject.Find only returns active objects. Hiding
	/// anything earlier would leave its field null.
	/// </summary>
	private void Init()
	{
		Debug.Log("===开始画图初始化========");
        Btn_Ready = GameObject.Find("Btn_Ready");
        my_nickname = GameObject.Find("my_nickname");
        my_coin = GameObject.Find("my_coin");
        DM_nickname = GameObject.Find("DM_nickname");
        DM_coin = GameObject.Find("DM_coin");
        // A reconnect loads the "CommonCard0" prefab instead of "CommonCard". Both are renamed to
        // "CommonCard" below, so later code sees one name in either case.
        if (GlobalClass.IsReconnect)
        {
            CommonCard = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["CommonCard0"] as GameObject);
        }
        else
        {
            CommonCard = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["CommonCard"] as GameObject);
        }
        CommonCard.name = "CommonCard";

        // Each prefab instance is parented under the scene object named "Camera" and reset to
        // local origin and unit scale before the name lookups below run. Objects inside these
        // instances can therefore be found by name too.
        CommonCard.transform.parent = GameObject.Find("Camera").transform;
        CommonCard.transform.localPosition = new Vector3(0, 0, 0);
        CommonCard.transform.localScale = new Vector3(1, 1, 1);
        CommonCard0 = GameObject.Find("CommonCard0");
        CommonCard1 = GameObject.Find("CommonCard1");
        CommonCard2 = GameObject.Find("CommonCard2");
        CommonCard3 = GameObject.Find("CommonCard3");
        MyShouPai = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["MyShouPai"] as GameObject);
        MyShouPai.name = "MyShouPai";

        MyShouPai.transform.parent = GameObject.Find("Camera").transform;
        MyShouPai.transform.localPosition = new Vector3(0, 0, 0);
        MyShouPai.transform.localScale = new Vector3(1, 1, 1);
        DMShouPai = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["DMShouPai"] as GameObject);
        DMShouPai.name = "DMShouPai";

        DMShouPai.transform.parent = GameObject.Find("Camera").transform;
        DMShouPai.transform.localPosition = new Vector3(0, 0, 0);
        DMShouPai.transform.localScale = new Vector3(1, 1, 1);

        CommonCard_position = GameObject.Find("CommonCard_position");
        huatu_closeBtn = GameObject.Find("huatu_closeBtn");
        MyShouPai_position = GameObject.Find("MyShouPai_position");
        DMShouPai_position = GameObject.Find("DMShouPai_position");
        CommonCard_back = GameObject.Find("CommonCard_back");
        yuefen_position = GameObject.Find("yuefen_position");
        Myspui_san = GameObject.Find("Myspui_san");
        Dmspui_san = GameObject.Find("Dmspui_san");
        MyShouPaiTip = GameObject.Find("MyShouPaiTip");
        MyChiCard_pi = GameObject.Find("MyChiCard_pi");
        MyChiCard_gen = GameObject.Find("MyChiCard_gen");
        MyChiCard_di = GameObject.Find("MyChiCard_di");
        MyChiCard_guang = GameObject.Find("MyChiCard_guang");
        DMChiCard_pi = GameObject.Find("DMChiCard_pi");
        DMChiCard_gen = GameObject.Find("DMChiCard_gen");
        DMChiCard_di = GameObject.Find("DMChiCard_di");
        DMChiCard_guang = GameObject.Find("DMChiCard_guang");
        selectchicard = GameObject.Find("selectchicard");
        selectchicard1 = GameObject.Find("selectchicard1");
        JuHuaGen = GameObject.Find("JuHuaGen");
        selectob1 = GameObject.Find("selectedcard1");
        selectob2 = GameObject.Find("selectedcard2");
        selectob11 = GameObject.Find("selectedcard11");
        selectob22 = GameObject.Find("selectedcard22");
        CenterPaiDui = GameObject.Find("CenterPaiDui");
        MY_pi_count = GameObject.Find("MY_pi_count");
        DM_pi_count = GameObject.Find("DM_pi_count");
        selectGo = GameObject.Find("selectGo");
        OtherShowGOStop = GameObject.Find("OtherShowGOStop");
        Huang = GameObject.Find("Huang");
        OtherShowHuang = GameObject.Find("OtherShowHuang");
        WinItem = GameObject.Find("WinItem");
        LostItem = GameObject.Find("LostItem");
        FPS = GameObject.Find("fps");
        TuoGUan = GameObject.Find("TuoGUan");
        Myspui_tuoguan = GameObject.Find("Myspui_tuoguan");
        tuoguantext = GameObject.Find("tuoguantext");
        xianshou_my = GameObject.Find("xianshou_my");
        xianshou_DM = GameObject.Find("xianshou_DM");
        huiyuan_icon_my = GameObject.Find("huiyuan_icon_my");
        huiyuan_icon_DM = GameObject.Find("huiyuan_icon_DM");
        zhanji_label_my = GameObject.Find("zhanji_label_my");
        zhanji_label_DM = GameObject.Find("zhanji_label_DM");
        shake_my = GameObject.Find("shake_my");
        shake_DM = GameObject.Find("shake_DM");
        GoPoint_lable_my = GameObject.Find("GoPoint_lable_my");
        GoPoint_lable_DM = GameObject.Find("GoPoint_lable_DM");
        Level_my = GameObject.Find("Level_my");
        Level_DM = GameObject.Find("Level_DM");
        win_Label = GameObject.Find("win_Label");
        lost_Label = GameObject.Find("lost_Label");
        ChatInput_ht = GameObject.Find("ChatInput");
        ChatArea = GameObject.Find("ChatArea");
        sendBtn = GameObject.Find("sendBtn");
        kuaiSu_Btn = GameObject.Find("kuaiSu_Btn");
        kuaisuliaotian = GameObject.Find("kuaisuliaotian");
        LaBa_btn = GameObject.Find("LaBa_btn");
        LaBa = GameObject.Find("LaBa");
        laba_sendbtn = GameObject.Find("laba_sendbtn");
        laba_InPut = GameObject.Find("laba_InPut");
        laba_closebtn = GameObject.Find("laba_closebtn");
        yaoqing = GameObject.Find("yaoqing");
        yaoqing_back = GameObject.Find("yaoqing_back");
        Grid = GameObject.Find("Grid");
        yaoqingbtn = GameObject.Find("yaoqingbtn");
        yaoqingcancelbtn = GameObject.Find("yaoqingcancelbtn");
        zoumadeng = GameObject.Find("zoumadeng");
        missioncard = GameObject.Find("missioncard");
        missioncard1 = GameObject.Find("missioncard1");
        missioncard2 = GameObject.Find("missioncard2");
        missioncard3 = GameObject.Find("missioncard3");
        missioncard4 = GameObject.Find("missioncard4");
        mission_bg1 = GameObject.Find("mission_bg1");
        mission_bg2 = GameObject.Find("mission_bg2");
        mission_bg3 = GameObject.Find("mission_bg3");
        mission_bg4 = GameObject.Find("mission_bg4");
        missionNUM_Label = GameObject.Find("missionNUM_Label");
        missionNUM_Label1 = GameObject.Find("missionNUM_Label1");
        missionNUM_Label2 = GameObject.Find("missionNUM_Label2");
        missionNUM_Label3 = GameObject.Find("missionNUM_Label3");
        missionNUM_Label4 = GameObject.Find("missionNUM_Label4");
        missionNUM_Label5 = GameObject.Find("missionNUM_Label5");
        missionNUM_Label6 = GameObject.Find("missionNUM_Label6");
        touxiang_Dm = GameObject.Find("touxiang_Dm");
        Sound = GameObject.Find("Sound");
        Sound_daojishi = GameObject.Find("Sound_daojishi");
        SettingBtn = GameObject.Find("SettingBtn");
        SettingWin = GameObject.Find("SettingWin");
        setting_confirmbtn = GameObject.Find("setting_confirmbtn");
        setting_cancelbtn = GameObject.Find("setting_cancelbtn");
        Sound_Texiao = GameObject.Find("Sound_Texiao");
        Sound_shoupai = GameObject.Find("Sound_shoupai");
        zhuangtaiqu_my = GameObject.Find("zhuangtaiqu_my");
        zhuangtaiqu_DM = GameObject.Find("zhuangtaiqu_DM");
        missiondouble = GameObject.Find("missiondouble");
        JieSuan = GameObject.Find("JieSuan");
        Point_lable_my = GameObject.Find("Point_lable_my");
        Point_lable_DM = GameObject.Find("Point_lable_DM");
        miscompleticon1 = GameObject.Find("miscompleticon1");
        miscompleticon2 = GameObject.Find("miscompleticon2");
        miscompleticon3 = GameObject.Find("miscompleticon3");
        miscompleticon4 = GameObject.Find("miscompleticon4");
        Mission = GameObject.Find("Mission");
        OtherShowchipai = GameObject.Find("OtherShowchipai");
        oneGo = GameObject.Find("oneGo");
        yaoqing_Grid = Grid.GetComponent<UIGrid>();
        TimeCount = GameObject.Find("TimeCount");
        // The countdown behaviour is added at runtime rather than expected on the scene object. A
        // second Init call would add a second HTCountdowntimer.
        TimeCount.AddComponent<HTCountdowntimer>();
        for (int i = 1; i < 11; i++)
        {
            UIEventListener.Get(FindChild(kuaisuliaotian, "liaotian" + i)).onClick = sentkuaisu;
        }
        UIEventListener.Get(LaBa_btn).onClick = lababutton;
        UIEventListener.Get(laba_sendbtn).onClick = labasendbutton;
        UIEventListener.Get(yaoqingbtn).onClick = yaoqingbtnevent;
        UIEventListener.Get(yaoqingcancelbtn).onClick = yaoqingcancelbtnevent;
        UIEventListener.Get(SettingBtn).onClick = settingbtnevent;
        UIEventListener.Get(setting_confirmbtn).onClick = setting_confirmbtnevent;
        UIEventListener.Get(setting_cancelbtn).onClick = setting_cancelbtnnevent;
        // The invite helper takes this component and the "YaoQingGUISkin" skin from the shared
        // resource set.
        GameInvateShow = new GameInvate(this,AssetsLoader.CoomonRes.GUISkin["YaoQingGUISkin"] as GUISkin);
        NGUITools.SetActive(Dmspui_san, false);
        // The shared-card instance is pushed to z 12 and the own hand to z 11 after their earlier
        // reset to origin. delay_commoncard later returns CommonCard to z 0.
        CommonCard.transform.localPosition = new Vector3(0, 0, 12);
        MyShouPai.transform.localPosition = new Vector3(0, 0, 11);
        NGUITools.SetActive(DMShouPai, false);
        NGUITools.SetActive(CommonCard_back, false);
        NGUITools.SetActive(Btn_Ready, false);
        NGUITools.SetActive(selectchicard, false);
        NGUITools.SetActive(selectchicard1, false);
        NGUITools.SetActive(selectGo, false);
        NGUITools.SetActive(JuHuaGen, false);
        NGUITools.SetActive(MY_pi_count, false);
        NGUITools.SetActive(DM_pi_count, false);
        NGUITools.SetActive(OtherShowGOStop, false);
        NGUITools.SetActive(Huang, false);
        NGUITools.SetActive(OtherShowHuang, false);
        NGUITools.SetActive(WinItem, false);
        NGUITools.SetActive(LostItem, false);
        NGUITools.SetActive(Myspui_tuoguan, false);
        NGUITools.SetActive(tuoguantext, false);
        NGUITools.SetActive(xianshou_my, false);
        NGUITools.SetActive(xianshou_DM, false);
        NGUITools.SetActive(kuaisuliaotian, false);
        NGUITools.SetActive(LaBa, false);
        NGUITools.SetActive(yaoqing_back, false);
        NGUITools.SetActive(zoumadeng, false);
        NGUITools.SetActive(missioncard, false);
        NGUITools.SetActive(SettingWin, false);
        NGUITools.SetActive(missiondouble, false);
        NGUITools.SetActive(touxiang_Dm, false);
        NGUITools.SetActive(huiyuan_icon_DM, false);
        NGUITools.SetActive(Level_DM, false);
        NGUITools.SetActive(zhanji_label_DM, false);
        NGUITools.SetActive(DM_nickname, false);
        NGUITools.SetActive(DM_coin, false);
        NGUITools.SetActive(JieSuan, false);
        NGUITools.SetActive(miscompleticon1, false);
        NGUITools.SetActive(miscompleticon2, false);
        NGUITools.SetActive(miscompleticon3, false);
        NGUITools.SetActive(miscompleticon4, false);
        NGUITools.SetActive(OtherShowchipai, false);
        NGUITools.SetActive(oneGo, false);
        UIEventListener.Get(Btn_Ready).onClick = Read_Event;
        UIEventListener.Get(huatu_closeBtn).onClick = huatu_closeBtn_Event;
        UIEventListener.Get(TuoGUan).onClick = TuoGUan_Event;
        UIEventListener.Get(sendBtn).onClick = liaotiansendbtn;
        UIEventListener.Get(kuaiSu_Btn).onClick = kuaisuchat;
        UIEventListener.Get(laba_closebtn).onClick = labaclose;
        UIEventListener.Get(yaoqing).onClick = yaoqingevent;
        // The flag is cleared before the submit handler is attached, so Chatsubmit starts from a
        // known state.
        isOnSubmit = false;
        EventDelegate.Add(ChatInput_ht.GetComponent<UIInput>().onSubmit, Chatsubmit);
        PublicChat = new PublicGameChat(0, Screen.height - 268, 403, 181, this);

       
        // Card collections are created here, not at declaration. Clear and any other code using
        // them must run after Init.
        GongGongPaiList = new Dictionary<int, YBHTCard>();
        Ggsortlist = new Dictionary<int, List<YBHTCard>>();
        DMShouPaiList = new Dictionary<int, GameObject>();
        PiList = new List<byte>();
        GenList = new List<byte>();
        DiList = new List<byte>();
        GuangList = new List<byte>();
        BoomList = new List<byte>();
        GGOBlist = new Dictionary<int, List<GameObject>>();
        fpggp = new List<byte>();
        // Fills five lists with fixed card byte codes: 24 in PiList, 2 in BoomList, 9 in GenList,
        // 10 in DiList and 5 in GuangList. No code appears in more than one list. Changing a value
        // here changes which list any lookup against these lists finds it in.
        PiList.Add(Convert.ToByte(46));
        PiList.Add(Convert.ToByte(47));
        PiList.Add(Convert.ToByte(50));
        PiList.Add(Convert.ToByte(51));
        PiList.Add(Convert.ToByte(54));
        PiList.Add(Convert.ToByte(55));
        PiList.Add(Convert.ToByte(58));
        PiList.Add(Convert.ToByte(59));
        PiList.Add(Convert.ToByte(62));
        PiList.Add(Convert.ToByte(63));
        PiList.Add(Convert.ToByte(66));
        PiList.Add(Convert.ToByte(67));
        PiList.Add(Convert.ToByte(70));
        PiList.Add(Convert.ToByte(71));
        PiList.Add(Convert.ToByte(74));
        PiList.Add(Convert.ToByte(75));
        PiList.Add(Convert.ToByte(78));
        PiList.Add(Convert.ToByte(79));
        PiList.Add(Convert.ToByte(82));
        PiList.Add(Convert.ToByte(83));
        PiList.Add(Convert.ToByte(85));
        PiList.Add(Convert.ToByte(86));
        PiList.Add(Convert.ToByte(87));
        PiList.Add(Convert.ToByte(91));
        BoomList.Add(Convert.ToByte(92));
        BoomList.Add(Convert.ToByte(93));
        GenList.Add(Convert.ToByte(48));
        GenList.Add(Convert.ToByte(56));
        GenList.Add(Convert.ToByte(60));
        GenList.Add(Convert.ToByte(64));
        GenList.Add(Convert.ToByte(68));
        GenList.Add(Convert.ToByte(73));
        GenList.Add(Convert.ToByte(76));
        GenList.Add(Convert.ToByte(80));
        GenList.Add(Convert.ToByte(89));
        DiList.Add(Convert.ToByte(45));
        DiList.Add(Convert.ToByte(49));
        DiList.Add(Convert.ToByte(53));
        DiList.Add(Convert.ToByte(57));
        DiList.Add(Convert.ToByte(61));
        DiList.Add(Convert.ToByte(65));
        DiList.Add(Convert.ToByte(69));
        DiList.Add(Convert.ToByte(77));
        DiList.Add(Convert.ToByte(81));
        DiList.Add(Convert.ToByte(90));
        GuangList.Add(Convert.ToByte(44));
        GuangList.Add(Convert.ToByte(52));
        GuangList.Add(Convert.ToByte(72));
        GuangList.Add(Convert.ToByte(84));
        GuangList.Add(Convert.ToByte(88));
        zongtonglist = new List<int>();
		// Runs after the lists exist, so anything it sets up can already use them.
		GetGameSetting();
        if (!GlobalClass.IsReconnect)
        {
            Invoke("delay_ready", 0.5f);
        }
       
        #region 显示控制
        NGUITools.SetActive(CenterPaiDui, false);
        ShouPaiObject = new Dictionary<YBHTDeskDircetion, GameObject>();
        GonggiongPaiObject = new Dictionary<YBHTDeskDircetion, GameObject>();
        PiPaiObject = new Dictionary<YBHTDeskDircetion, GameObject>();
        MoneySelectPanel = GameObject.Find("Window");
        ZhuangBigSmall = new Dictionary<string, GameObject>();
        ZhuangBigSmall.Add("zhuang", GameObject.Find("jiaofenpaizhuang"));
        ZhuangBigSmall.Add("big", GameObject.Find("jiaofenpaibig"));
        ZhuangBigSmall.Add("small", GameObject.Find("jiaofenpaismall"));
        CenterCardObject = new List<GameObject>();
        ControlButtonObject = GameObject.Find("controlUI");
        PlayerInfoUI = new Dictionary<YBHTDeskDircetion, GameObject>();
        // Maps desk directions 0 and 1 to the scene objects "player0" and "player1" by casting the
        // loop byte to YBHTDeskDircetion.
        for (byte i = 0; i < 2; i++)
        {
            PlayerInfoUI.Add((YBHTDeskDircetion)i, GameObject.Find("player" + i));
        }

        ChouMaPrefab = new Dictionary<string, GameObject>();

        SelfTimerObject = GameObject.Find("SelfTimerObject");
        OneTimerObject = GameObject.Find("OneTimerObject");
        TwoTimerObject = GameObject.Find("TwoTimerObject");
        ThreeTimerObject = GameObject.Find("ThreeTimerObject");
        FourTimerObject = GameObject.Find("FourTimerObject");
        FiveTimerObject = GameObject.Find("FiveTimerObject");
        SixTimerObject = GameObject.Find("SixTimerObject");
        SevenTimerObject = GameObject.Find("SevenTimerObject");
        #endregion
        QiPaiStation = new List<byte>();
        // The game state starts as Waiting whether or not this is a reconnect.
        gameStatus = GameStatus.Waiting;
        YBHT_announcementView = new AnnouncementView(PublicSkin);

        // Both money counters start at zero here and are zeroed again by Clear for each round.
        CenterMoney = 0;
        FlyMoney = 0;
        Cmoney = GameObject.Find("centermoney");
        Fmoney = GameObject.Find("flyrmoney");
        BestCardType = new Dictionary<YBHTDeskDircetion, List<YBHTCard>>();
    }
	/// <summary>
	/// Resets per-round state: it destroys hand and centre card objects, zeroes Turns and both
	/// money counters, hides the three ZhuangBigSmall markers, and empties BestCardType and
	/// QiPaiStation. The fixed byte lists and cached scene objects from Init are kept.
	/// </summary>
	private void Clear ()
	{
        foreach(GameObject card in ShouPaiObject.Values)
        {
            // Objects are destroyed before the collection is cleared. Clearing first would lose
            // the only references and leave the objects in the scene.
            Destroy(card);
        }
        ShouPaiObject.Clear();
        Turns = 0;
        CenterMoney = 0;
        FlyMoney = 0;
		foreach(GameObject card in CenterCardObject)
		{
			Destroy(card);
		}
		CenterCardObject.Clear();

        foreach(GameObject spt in ZhuangBigSmall.Values)
        {
            // Uses the GameObject.active property to hide each of the three markers registered in
            // Init.
            spt.active = false;
        }
        bXiaZhuAni = false;
        BestCardType.Clear();
        QiPaiStation.Clear();

    }
    #region  游戏开始动画
	/// <summary>
	/// 递归查找子物体
	/// </summary>
	/// <param name="parent">根物体</param>
	/// <param name="childName">要查找的物体的名称</param>
	/// <returns></returns>
	public GameObject FindChild(GameObject parent, string childName)
	{
		// GetComponentsInChildren without an argument skips inactive objects and lists the parent
		// first, then descendants at every depth. So the parent itself can match, and hidden
		// children are never found.
		Transform[] all = parent.GetComponentsInChildren<Transform>();

		foreach (Transform t in all)
		{
			//使用名称进行判断
			if (t.name.Equals(childName))
			{
				// Returns on the first name match, so with duplicate names the one earliest in
				// hierarchy order wins.
				return t.gameObject;
			}
		}
		// Callers that chain a member access on the result, as delay_showcard does, fail when no
		// active object has the name.
		return null;
	}
	/// <summary>
	/// Counts all active descendants at every depth, not just direct children. For a parent with
	/// two children, each having one child, five transforms are returned. Removing the parent's own
	/// entry leaves 4.
	/// </summary>
	public int FindChildCount(GameObject parent)
	{
		List<GameObject> all = new List<GameObject>();
		Transform[] s = parent.GetComponentsInChildren<Transform>();
		foreach (Transform t in s)
		{
			all.Add(t.gameObject);
		}
		// The first entry is the parent's own transform. Removing it keeps the parent out of the
		// count.
		all.RemoveAt(0);
		return all.Count;
	}
    /// <summary>
    /// Creates the dealing animation object and points each of its eight pieces, fapai1 to fapai8,
    /// at the matching Plane_p1 to Plane_p8 under CommonCard_position. It then schedules the
    /// cleanup.
    /// </summary>
    private void delay_showcard()
    {
        fapai = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["fapai_obj"]);
        fapai.transform.parent = GameObject.Find("Camera").transform;
        fapai.name = "fapai";
        fapai.transform.localScale = new Vector3(1, 1, 1);
        for (int i = 0; i < 8; i++)
        {
            int j = i + 1;
            // Only the tween's destination transform is set here. Each named child must exist and
            // be active in both hierarchies, and each fapai child needs a TweenTransform.
            FindChild(fapai, "fapai" + j).GetComponent<TweenTransform>().to = FindChild(CommonCard_position, "Plane_p" + j).transform;
        }

        // The 1.5 second delay gives the tweens time before delay_commoncard destroys the fapai
        // object.
        Invoke("delay_commoncard", 1.5f);
    }
    /// <summary>
    /// Ends the dealing animation: it removes the fapai object and moves CommonCard from the z 12
    /// set in Init back to local origin.
    /// </summary>
    private void delay_commoncard()
    {
        // NGUITools.Destroy is used on the instance created in delay_showcard. If delay_showcard
        // never ran, fapai has no instance to remove.
        NGUITools.Destroy(fapai);
        CommonCard.transform.localPosition = new Vector3(0, 0, 0);
    }

    #endregion
    private void delay_ready()
    {
        NGUITools.SetActive(Btn_Ready, true);
    }
}
