/*
 * Builds the card-table scene and runs the countdown for each seat. Init finds scene objects by
 * name, indexes their child hierarchies into name-keyed dictionaries, attaches animation clips and
 * audio from AssetsLoader, hides the per-player markers and wires the top-bar buttons. The other
 * methods reach those objects through the same dictionaries and fields, so Init must run first.
 * ContinueGameDataClear resets the shared per-hand state (multiplier, card lists, card objects)
 * before another hand. The timer methods start one seat's countdown, and for the local seat they
 * set a one-shot timeout handler that sends a default answer; TimerStop cancels a countdown and
 * drops that handler.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//游戏主函数
public partial class DDZ_Main : GameParent
{
    #region Data
    /// <summary>
    /// Record of one earlier play: the seat's desk index and the cards that seat put down. Records
    /// are collected in SYLCards, which ContinueGameDataClear replaces with a new empty list.
    /// </summary>
    public class ShangYILun
    {
        public int DeskIndex;
        /// <summary>
        /// Initialised inline, so a new record starts with an empty list rather than null.
        /// </summary>
        public List<Card> ShangYILunCards = new List<Card>();//前一轮玩家出的牌
    }
    #endregion
    #region Method
    //初始化
    void Init()
    {
        //房间号
        FangjianInfo = GameObject.Find("Room_information");
        //发牌机的灯光
        Lights = new List<GameObject>();
        // Index 0 is lights_L and index 1 is lights_R; code that reads Lights by position depends
        // on this order.
        Lights.Add(GameObject.Find("lights_L"));
        Lights.Add(GameObject.Find("lights_R"));
        //炫光云
        GuangYun = GameObject.Find("Sunofbeach");
        // Only the renderer is turned off; the object stays active and can be shown again by
        // re-enabling it.
        GuangYun.renderer.enabled = false;
        //背景
        Main_Background = GameObject.Find("Main_Background");

        //音效
        MusicObjects = new Dictionary<string, GameObject>();
        // GetComponentsInChildren includes the root's own Transform, so "Music" itself also
        // becomes a key. Names under it must be unique, because Dictionary.Add throws
        // ArgumentException on a repeated name. The same rule holds for every name-keyed
        // dictionary built below.
        GameObject[] VoiceObject = GameObject.Find("Music").GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToArray();
        foreach (GameObject go in VoiceObject)
        {
            MusicObjects.Add(go.name, go);
        }
        // Bg_Music, and Chupai_Music used by the button handlers, must exist under Music, or these
        // lookups throw KeyNotFoundException.
        MusicObjects["Bg_Music"].audio.clip = AssetsLoader.DouDiZhuRes.Sounds["DDZ_BG1"] as AudioClip;
        MusicObjects["Bg_Music"].audio.loop = true;
        MusicObjects["Bg_Music"].audio.Play();

        RightItems = new ShowRightItems(this);
        //经验等级可选图片
        ExpLevel_Textures = new Dictionary<string, Texture>();
        // Exactly eight keys, "level1" to "level8"; any other level name looked up later will
        // throw.
        ExpLevel_Textures.Add("level1", AssetsLoader.CoomonRes.images["level1"] as Texture);
        ExpLevel_Textures.Add("level2", AssetsLoader.CoomonRes.images["level2"] as Texture);
        ExpLevel_Textures.Add("level3", AssetsLoader.CoomonRes.images["level3"] as Texture);
        ExpLevel_Textures.Add("level4", AssetsLoader.CoomonRes.images["level4"] as Texture);
        ExpLevel_Textures.Add("level5", AssetsLoader.CoomonRes.images["level5"] as Texture);
        ExpLevel_Textures.Add("level6", AssetsLoader.CoomonRes.images["level6"] as Texture);
        ExpLevel_Textures.Add("level7", AssetsLoader.CoomonRes.images["level7"] as Texture);
        ExpLevel_Textures.Add("level8", AssetsLoader.CoomonRes.images["level8"] as Texture);

        LeftPlayer = new UserInfo();
        RightPlayer = new UserInfo();

        MainCameraObject = GameObject.Find("Main");
        // The same sequence is used for every animated object below. Add the component, turn off
        // playAutomatically so nothing plays on load, and register the clip under its asset name
        // so it can be played by that name later.
        MainCameraObject.AddComponent<Animation>();
        MainCameraObject.animation.playAutomatically = false;
        MainCameraObject.animation.clip = AssetsLoader.DouDiZhuRes.Animations["shock_camera"] as AnimationClip;
        MainCameraObject.animation.AddClip(AssetsLoader.DouDiZhuRes.Animations["shock_camera"] as AnimationClip, "shock_camera");

        //聊天区域
        PublicChat = new PublicGameChat(0, 568, 271, 181, this);
        // The chat rectangle is in fixed pixels (x 0, y 568, 271 by 181), so it does not move with
        // screen size.
        PublicChat.ShowChatWindow = true;
        ChatSkin = AssetsLoader.DouDiZhuRes.GUIskin["DDZGameSkin"] as GUISkin;
        ChatSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;


        // PublicSkin and ChatSkin are both given the same "msyh" font before the invite views that
        // take ChatSkin are built.
        PublicSkin = AssetsLoader.LoadingRes.GUIskin["HallSkin"] as GUISkin;
        PublicSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        GameInvateShow = new GameInvate(this, ChatSkin);
        //小喇叭按钮区域
        SuonaBtn = new Rect(Screen.width - 76, Screen.height - 186, 66, 25);
        //小喇叭显示区域
        LaBaInvateShow = new LaBaInvate(this, ChatSkin);
        // Centred on the screen with fixed offsets. For example, on a 1024x768 screen this gives x
        // = 512-158 = 354 and y = 384-155 = 229, with a 255 by 244 box.
        LaBaInvateShow.LaBaRect = new Rect(Screen.width / 2 - 158, Screen.height / 2 - 155, 255, 244);
        // The remaining LaBa rectangles are fixed constants that do not depend on screen size.
        LaBaInvateShow.LabaBtnRect = new Rect(100, 210, 54, 23);
        LaBaInvateShow.MessageRect = new Rect(20, 86, 220, 58);
        LaBaInvateShow.NumRect = new Rect(98, 37, 40, 20);
        LaBaInvateShow.MesRect = new Rect(91, 57, 40, 20);
        LaBaInvateShow.LabaCloseRect = new Rect(229, 13, 12, 11);
        LaBaInvateShow.NullTipRect = new Rect(30, 185, 200, 35);

        //右下角旗帜
        TuoGuanObject = null;
        RightButtons = new Dictionary<string, GameObject>();
        // Keyed by child name, with the Right_btn root included, under the same uniqueness rule as
        // above.
        GameObject[] RightButtonsObject = GameObject.Find("Right_btn").GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToArray();
        foreach (GameObject go in RightButtonsObject)
        {
            RightButtons.Add(go.name, go);
        }
        //计数器 
        JiShuQi = new List<GameObject>();
        // Index 0 is the right counter and index 1 the left; ContinueGameDataClear blanks both by
        // index.
        JiShuQi.Add(GameObject.Find("RightLastcard"));
        JiShuQi.Add(GameObject.Find("LeftLastcard"));
        //底牌框对象
        DiPaiKuangObjects = new Dictionary<string, GameObject>();
        // Because the root is included, the "BaseCards" key used on the next lines exists.
        GameObject[] DiPaiKuangObjects_ = GameObject.Find("BaseCards").GetComponentsInChildren<Transform>().Select(g => g.gameObject).ToArray();
        foreach (GameObject g in DiPaiKuangObjects_)
        {
            DiPaiKuangObjects.Add(g.name, g);
        }
        DiPaiKuangObjects["BaseCards"].AddComponent<Animation>();
        DiPaiKuangObjects["BaseCards"].animation.playAutomatically = false;
        DiPaiKuangObjects["BaseCards"].animation.clip = AssetsLoader.DouDiZhuRes.Animations["BaseCards_Anima"] as AnimationClip;
        DiPaiKuangObjects["BaseCards"].animation.AddClip(AssetsLoader.DouDiZhuRes.Animations["BaseCards_Anima"] as AnimationClip, "BaseCards_Anima");



        //发牌机
        FaPaiJi = new Dictionary<string, GameObject>();
        GameObject[] FaPaiJiObjects = GameObject.Find("Sendcard_Madle").GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToArray();
        foreach (GameObject go in FaPaiJiObjects)
        {
            FaPaiJi.Add(go.name, go);
        }
        // The dealing machine starts idle: ScrollSpeed is set to 0 on Dummy01's UVScrollerrotoy1,
        // the three SendCard_ objects are deactivated with all their children, and the card models
        // are hidden.
        FaPaiJi["Dummy01"].GetComponent<UVScrollerrotoy1>().ScrollSpeed = 0;
        FaPaiJi["SendCard_0"].SetActiveRecursively(false);
        FaPaiJi["SendCard_1"].SetActiveRecursively(false);
        FaPaiJi["SendCard_2"].SetActiveRecursively(false);
        FaPaiJi["Card_Modle"].renderer.enabled = false;
        FaPaiJi["SendCardOut"].renderer.enabled = false;

        //牌背节点
        Dictionary<string, GameObject> CardsParent = new Dictionary<string, GameObject>();
        // A local lookup only; just seven of its entries are kept in fields, and the rest are
        // dropped when Init returns.
        GameObject[] TempCardsParent = GameObject.Find("PaiParent").GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToArray();
        foreach (GameObject go in TempCardsParent)
        {
            CardsParent.Add(go.name, go);
        }
        LeftCardsParent = CardsParent["PaiBeiLeft"];
        RightCardsParent = CardsParent["PaiBeiRight"];
        SelfCardsParent = CardsParent["SelfPaiBei"];
        LeftOutCardsParent = CardsParent["LeftOutCardsParent"];
        RightOutCardsParent = CardsParent["RightOutCardsParent"];
        SelfOutCardsParent = CardsParent["SelfOutCardsParent"];
        SelfOutCardsParentBegin = CardsParent["SelfOutCardsParentBegin"];
        SelfCardsParent.AddComponent<Animation>();
        SelfCardsParent.animation.playAutomatically = false;
        SelfCardsParent.animation.clip = AssetsLoader.DouDiZhuRes.Animations["Paixu_Animation"] as AnimationClip;
        SelfCardsParent.animation.AddClip(AssetsLoader.DouDiZhuRes.Animations["Paixu_Animation"] as AnimationClip, "Paixu_Animation");
        //牌背材质
        PaiPeiMaterial = AssetsLoader.DouDiZhuRes.Materials["LeftRightPaibei"] as Material;

        //游戏界面顶部按钮 
        Buttons = new Dictionary<string, GameObject>();
        // FindGameObjectsWithTag returns only active objects, so every tagged button must be
        // active in the scene at this point. Once the loop below deactivates them, the Buttons
        // dictionary is the only way to reach them.
        GameObject[] ButtonsObjects = GameObject.FindGameObjectsWithTag("DDZ_Buttons");
        foreach (GameObject go in ButtonsObjects)
        {
            Buttons.Add(go.name, go);
        }

        // The clip is added while StartButton is still active, before the loop below hides it.
        Buttons["StartButton"].animation.AddClip(AssetsLoader.DouDiZhuRes.Animations["Startpush"] as AnimationClip, "Startpush");
        foreach (GameObject go in ButtonsObjects)
        {
            // Every tagged button is hidden here. The next line re-activates TopButton and all its
            // children, so only the top bar is visible when Init ends.
            go.active = false;
        }

        Buttons["TopButton"].SetActiveRecursively(true);
        //拍照按钮
        Common.SetButtonEnable(Buttons["btn_camera"], () =>
        {
            // The camera button's handler only takes a screenshot; it plays no sound and changes
            // no panel state.
            ScreenCaptor.captureScreenShot();
        }, true);
        //设置按钮
        Common.SetButtonEnable(Buttons["btn_set"], () =>
        {
            // PlayOneShot plays the confirm sound without replacing the clip assigned to
            // Chupai_Music.
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);            
            // Toggling settings closes the volume slider, so at most one of the two panels is
            // open.
            ShowSetup = !ShowSetup;
            ShowSoundslider = false;
        }, true);
        //点击开启音量
        Common.SetButtonEnable(this.Buttons["btn_volume"], () =>
        {
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
            // Toggling the slider closes settings, the reverse of the settings handler. It then
            // reads and re-applies the game settings in the same order Init uses at its end.
            ShowSoundslider = !ShowSoundslider;
            ShowSetup = false;
            GetGameSetting();
            SetGameSetting();
        }, true);

        //帮助按钮
        Common.SetButtonEnable(Buttons["btn_help"], () =>
        {
            // Plays the confirm sound, then opens the help page through Application.OpenURL.
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
            Application.OpenURL("http://www.game-help.example");
        }, true);
      
        //结算界面对象	
        JieSuanObjects = new Dictionary<string, GameObject>();
        GameObject[] JieSuanTemp = GameObject.Find("JieSuan").GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToArray();
        foreach (GameObject go in JieSuanTemp)
        {
            // Each object under JieSuan, the root included, is stored and then deactivated, so the
            // result screen starts hidden.
            JieSuanObjects.Add(go.name, go);
            go.active = false;
        }
        // The Animation component is added to the root while it is inactive; it can only play
        // after the root is activated again.
        JieSuanObjects["JieSuan"].AddComponent<Animation>();
        JieSuanObjects["JieSuan"].animation.playAutomatically = false;
        JieSuanObjects["JieSuan"].animation.clip = AssetsLoader.DouDiZhuRes.Animations["Jiesuan_Animation"] as AnimationClip;
        JieSuanObjects["JieSuan"].animation.AddClip(AssetsLoader.DouDiZhuRes.Animations["Jiesuan_Animation"] as AnimationClip, "Jiesuan_Animation");

        //玩家头像等详情
        Userinfo = new Dictionary<string, GameObject>();
        GameObject[] UserinfoTemp = GameObject.Find("UserInfo").GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToArray();
        foreach (GameObject go in UserinfoTemp)
        {
            // The per-player markers below are looked up in this dictionary, so each name must
            // exist under UserInfo.
            Userinfo.Add(go.name, go);
        }
        //自己的信息框
        Userinfo["SelfPlayerInfo"].AddComponent<Animation>();
        Userinfo["SelfPlayerInfo"].animation.playAutomatically = false;
        Userinfo["SelfPlayerInfo"].animation.clip = AssetsLoader.DouDiZhuRes.Animations["Shoot_self"] as AnimationClip;
        Userinfo["SelfPlayerInfo"].animation.AddClip(AssetsLoader.DouDiZhuRes.Animations["Shoot_self"] as AnimationClip, "Shoot_self");
        //右边上家
        Userinfo["RightPlayerInfo"].AddComponent<Animation>();
        Userinfo["RightPlayerInfo"].animation.playAutomatically = false;
        Userinfo["RightPlayerInfo"].animation.clip = AssetsLoader.DouDiZhuRes.Animations["Shoot_right"] as AnimationClip;
        Userinfo["RightPlayerInfo"].animation.AddClip(AssetsLoader.DouDiZhuRes.Animations["Shoot_right"] as AnimationClip, "Shoot_right");
        //左边下家
        Userinfo["LeftPlayerInfo"].AddComponent<Animation>();
        Userinfo["LeftPlayerInfo"].animation.playAutomatically = false;
        Userinfo["LeftPlayerInfo"].animation.clip = AssetsLoader.DouDiZhuRes.Animations["Shoot_left"] as AnimationClip;
        Userinfo["LeftPlayerInfo"].animation.AddClip(AssetsLoader.DouDiZhuRes.Animations["Shoot_left"] as AnimationClip, "Shoot_left");

        // Seat markers start hidden. Only the renderers are turned off, so later code can show
        // them again by re-enabling the renderer.
        Userinfo["dizhu_0"].renderer.enabled = false;
        Userinfo["dizhu_1"].renderer.enabled = false;
        Userinfo["dizhu_2"].renderer.enabled = false;
        Userinfo["JiabeiText_0"].renderer.enabled = false;
        Userinfo["JiabeiText_1"].renderer.enabled = false;
        Userinfo["JiabeiText_2"].renderer.enabled = false;
        Userinfo["LanzuanIcon_0"].renderer.enabled = false;
        Userinfo["LanzuanIcon_1"].renderer.enabled = false;
        Userinfo["LanzuanIcon_2"].renderer.enabled = false;
        Userinfo["Renwu_1"].renderer.enabled = false;
        Userinfo["Renwu_2"].renderer.enabled = false;
        // Renwu_1 and Renwu_2 also lose their colliders, so they cannot receive clicks while
        // hidden.
        Userinfo["Renwu_1"].GetComponent<MeshCollider>().enabled = false;
        Userinfo["Renwu_2"].GetComponent<MeshCollider>().enabled = false;
        Userinfo["LevelIcon_1"].renderer.enabled = false;
        Userinfo["LevelIcon_2"].renderer.enabled = false;
        Userinfo["LeftLastcard"].renderer.enabled = false;
        Userinfo["RightLastcard"].renderer.enabled = false;
        Userinfo["usermoney_1"].renderer.enabled = false;
        Userinfo["usermoney_2"].renderer.enabled = false;
        Userinfo["zhadan_0"].renderer.enabled = false;
        Userinfo["tuoguan_0"].renderer.enabled = false;
        Userinfo["tuoguan_1"].renderer.enabled = false;
        Userinfo["tuoguan_2"].renderer.enabled = false;
        Userinfo["pnl_0"].renderer.enabled = false;
        Userinfo["pnl_1"].renderer.enabled = false;

        //各方向的定时器
        SelfTimerObject = GameObject.Find("SelfTimerObject");
        RightTimerObject = GameObject.Find("RightTimerObject");
        LeftTimerObject = GameObject.Find("LeftTimerObject");

        //游戏设置
        GetGameSetting();
        SetGameSetting();

        DDZ_announcementView = new AnnouncementView(PublicSkin);
        // The System_action renderer starts hidden. This lookup throws NullReferenceException if
        // the object is missing from the scene.
        GameObject.Find("System_action").renderer.enabled = false;
    }
    /// <summary>
    /// 继续游戏时清除牌桌上的数据
    /// </summary>
    void ContinueGameDataClear()
    {
        // A new list replaces the old one, so any code still holding the previous list keeps its
        // old contents.
        SYLCards = new List<ShangYILun>();
        // The multiplier is reset and shown at once. For example, after a hand that ended at 4,
        // the times_num label reads 1 again.
        BeiShu = 1;
        DiPaiKuangObjects["times_num"].GetComponent<SpriteText>().Text = BeiShu.ToString();

        DestroyReady();

        //地主是否叫倍数的动画
        JieSuanObjects["Player" + DiZhuIndex.ToString() + "_isdouble"].renderer.enabled = true;

        // The shoot and dead markers of all three seats are hidden again for the new hand.
        Userinfo["shoot_0"].renderer.enabled = false;
        Userinfo["shoot_1"].renderer.enabled = false;
        Userinfo["shoot_2"].renderer.enabled = false;

        Userinfo["dead_0"].renderer.enabled = false;
        Userinfo["dead_1"].renderer.enabled = false;
        Userinfo["dead_2"].renderer.enabled = false;

        //先清除所有玩家手上牌背
        UninstallObjects(SelfCardsParent);
        // The card-back parents are emptied before the card lists are cleared.
        UninstallObjects(LeftCardsParent);
        UninstallObjects(RightCardsParent);
        MyListCards.Clear();
        RightPaiBeiList.Clear();
        LeftPaiBeiList.Clear();

        Userinfo["dizhu_0"].renderer.enabled = false;
        Userinfo["dizhu_1"].renderer.enabled = false;
        Userinfo["dizhu_2"].renderer.enabled = false;
        Userinfo["JiabeiText_0"].renderer.enabled = false;
        Userinfo["JiabeiText_1"].renderer.enabled = false;
        Userinfo["JiabeiText_2"].renderer.enabled = false;


        // The remaining-card counters are blanked to an empty string, not set to 0.
        JiShuQi[0].GetComponent<SpriteText>().Text = string.Empty;
        JiShuQi[1].GetComponent<SpriteText>().Text = string.Empty;

        foreach (GameObject g in MyCardsDic.Values)
        {
            // Unity's Destroy removes objects at the end of the frame, so clearing the collection
            // right after is allowed. Clearing keeps the dictionary from holding references to
            // destroyed objects.
            Destroy(g);
        }
        MyCardsDic.Clear();
        MyListCards.Clear();
        // The previous player's cards are cleared here, so the next hand starts with no cards to
        // beat.
        LastPlayerOutPai.Clear();
        foreach (GameObject g in MyPaiBeiList)
        {
            Destroy(g);
        }
        MyPaiBeiList.Clear();
        foreach (GameObject g in RightPaiBeiList)
        {
            Destroy(g);
        }
        RightPaiBeiList.Clear();
        foreach (GameObject g in LeftPaiBeiList)
        {
            Destroy(g);
        }
        LeftPaiBeiList.Clear();

        //把当前正在飞的牌设为不显示
        UnistallAllCards();
        //销毁底牌
        foreach (GameObject g in DipaiList)
        {
            Destroy(g);
        }
        // Face-down cards are destroyed last, after the in-flight cards are hidden.
        DipaiList.Clear();
    }
    /// <summary>
    /// 叫倍倒计时
    /// </summary>
    void JiaBeiTimer(DeskDircetion dir)
    {
        // Only the local seat gets a timeout handler. For the right and left seats the countdown
        // only runs, and nothing is sent when it runs out.
        switch (dir)
        {
            case DeskDircetion.当前:
                SelfTimerObject.GetComponent<CountTimer>().BeginToCount(dir);
                SelfTimerObject.GetComponent<CountTimer>().WaitTime = GameSettings.byAddDoubleTime;
                SelfTimerObject.GetComponent<CountTimer>().OnTimeStop = () =>
                {
                    // The Button_Jiabei button is disabled before the automatic answer is sent, so
                    // the player cannot also click it. The handler then sets itself to null so it
                    // runs only once.
                    SetButtonEnable(Buttons["Button_Jiabei"], false);
                    RequestJiaBei(0);
                    SelfTimerObject.GetComponent<CountTimer>().OnTimeStop = null;
                };
                break;
            case DeskDircetion.右边:
                RightTimerObject.GetComponent<CountTimer>().BeginToCount(dir);
                RightTimerObject.GetComponent<CountTimer>().WaitTime = GameSettings.byAddDoubleTime;
                break;
            case DeskDircetion.左边:
                LeftTimerObject.GetComponent<CountTimer>().BeginToCount(dir);
                LeftTimerObject.GetComponent<CountTimer>().WaitTime = GameSettings.byAddDoubleTime;
                break;
        }
    }
    /// <summary>
    /// 叫分倒计时
    /// </summary>
    void JiaoFenTimer(DeskDircetion dir)
    {
        // Follows the same pattern as JiaBeiTimer, but uses byJiaoFenTime and answers the
        // Button_jiaofen prompt.
        switch (dir)
        {
            case DeskDircetion.当前:
                SelfTimerObject.GetComponent<CountTimer>().BeginToCount(dir);
                SelfTimerObject.GetComponent<CountTimer>().WaitTime = GameSettings.byJiaoFenTime;
                SelfTimerObject.GetComponent<CountTimer>().OnTimeStop = () =>
                {
                    SetButtonEnable(Buttons["Button_jiaofen"], false);
                    // On timeout the local seat sends 0 through RequestJiaoFen, and then drops the
                    // handler.
                    RequestJiaoFen(0);
                    SelfTimerObject.GetComponent<CountTimer>().OnTimeStop = null;
                };
                break;
            case DeskDircetion.右边:
                RightTimerObject.GetComponent<CountTimer>().BeginToCount(dir);
                RightTimerObject.GetComponent<CountTimer>().WaitTime = GameSettings.byJiaoFenTime;
                break;
            case DeskDircetion.左边:
                LeftTimerObject.GetComponent<CountTimer>().BeginToCount(dir);
                LeftTimerObject.GetComponent<CountTimer>().WaitTime = GameSettings.byJiaoFenTime;
                break;
        }
    }
    /// <summary>
    /// 出牌倒计时
    /// </summary>
    void ChuPaiTimer(DeskDircetion dir, bool reconnect, float time)
    {
        // When reconnect is true, the remaining time passed in is used instead of the configured
        // turn length. For example, a reconnect with time 7 counts down from 7 whatever
        // byGiveCardsTime holds.
        switch (dir)
        {
            case DeskDircetion.当前:
                SelfTimerObject.GetComponent<CountTimer>().BeginToCount(dir);
                if (reconnect)
                {
                    SelfTimerObject.GetComponent<CountTimer>().WaitTime = time;
                }
                else
                {
                    SelfTimerObject.GetComponent<CountTimer>().WaitTime = GameSettings.byGiveCardsTime;
                }
                SelfTimerObject.GetComponent<CountTimer>().OnTimeStop = () =>
                {
                    SetButtonEnable(Buttons["bt_ChuPai"], false);

                    // On timeout the local seat sends a give-cards message from its own desk index
                    // with byCardsCount 0, meaning no cards are played.
                    DDZDataClass.ST_GiveCards st_givecards = new DDZDataClass.ST_GiveCards();
                    st_givecards.station = (short)GlobalClass.CurrentPlayer.DeskIndex;
                    st_givecards.byCardsCount = 0;
                    RequestChuPai(st_givecards);
                    SelfTimerObject.GetComponent<CountTimer>().OnTimeStop = null;
                    // Each timeout adds to AutoGivingCardCount. The first timeout makes it 1 and
                    // the second makes it 2, which reaches the threshold and calls SendTrustee(1).
                    // Further timeouts call it again, because the check is >= 2.
                    AutoGivingCardCount += 1;
                    if (AutoGivingCardCount >= 2)
                    {
                        SendTrustee(1);
                    }
                };
                break;
            case DeskDircetion.右边:
                RightTimerObject.GetComponent<CountTimer>().BeginToCount(dir);
                if (reconnect)
                {
                    RightTimerObject.GetComponent<CountTimer>().WaitTime = time;
                }
                else
                {
                    RightTimerObject.GetComponent<CountTimer>().WaitTime = GameSettings.byGiveCardsTime;
                }
                break;
            case DeskDircetion.左边:
                LeftTimerObject.GetComponent<CountTimer>().BeginToCount(dir);
                if (reconnect)
                {
                    LeftTimerObject.GetComponent<CountTimer>().WaitTime = time;
                }
                else
                {
                    LeftTimerObject.GetComponent<CountTimer>().WaitTime = GameSettings.byGiveCardsTime;
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// In this overload only the local seat does anything: it starts the countdown and sets a
    /// timeout handler. The right and left cases are empty.
    /// </summary>
    void ChuPaiTimer(DeskDircetion dir, DDZDataClass.ST_Common SC)
    {
        switch (dir)
        {
            case DeskDircetion.当前:
                SelfTimerObject.GetComponent<CountTimer>().BeginToCount(dir);
                SelfTimerObject.GetComponent<CountTimer>().WaitTime = GameSettings.byGiveCardsTime;
                SelfTimerObject.GetComponent<CountTimer>().OnTimeStop = () =>
                {
                    bool NeedPass = false;
                    //构造一个假数据 自己主动点的提示 
                    List<Card> TipsCard = new List<Card>();
                    // The previous play is copied into TipsCard before any clearing, so TipsCard
                    // keeps those cards even when flag is 1.
                    TipsCard.AddRange(LastPlayerOutPai);
                    // With flag 1, LastPlayerOutPai is emptied, so the patterns below are computed
                    // from an empty play.
                    if (SC.flag == 1)
                    {
                        LastPlayerOutPai.Clear();
                    }
                    DdzRule.CardPatterns TipPatterns = DdzRule.GetPatterns(LastPlayerOutPai);
                    // Tips_Method receives the patterns, the tip cards and NeedPass by reference.
                    // MyChuPaiAction(SC.flag) then runs, and the empty give-cards message is still
                    // sent after that.
                    Tips_Method(ref TipPatterns, ref TipsCard, ref NeedPass, LastPlayerOutPai);
                    MyChuPaiAction(SC.flag);
                    SetButtonEnable(Buttons["bt_ChuPai"], false);
                    DDZDataClass.ST_GiveCards st_givecards = new DDZDataClass.ST_GiveCards();
                    st_givecards.station = (short)GlobalClass.CurrentPlayer.DeskIndex;
                    st_givecards.byCardsCount = 0;
                    RequestChuPai(st_givecards);
                    // Unlike the other ChuPaiTimer overload, this timeout does not count toward
                    // AutoGivingCardCount or trigger trustee mode.
                    SelfTimerObject.GetComponent<CountTimer>().OnTimeStop = null;
                };
                break;
            case DeskDircetion.右边:
                break;
            case DeskDircetion.左边:
                break;
        }
    }
    /// <summary>
    /// 计时器停止
    /// </summary>
    void TimerStop(DeskDircetion dir)
    {
        // Stops the countdown and drops the handler, so a later expiry of this seat's timer sends
        // no automatic answer.
        switch (dir)
        {
            case DeskDircetion.当前:
                SelfTimerObject.GetComponent<CountTimer>().StopToCount();
                SelfTimerObject.GetComponent<CountTimer>().OnTimeStop = null;
                break;
            case DeskDircetion.右边:
                RightTimerObject.GetComponent<CountTimer>().StopToCount();
                RightTimerObject.GetComponent<CountTimer>().OnTimeStop = null;
                break;
            case DeskDircetion.左边:
                LeftTimerObject.GetComponent<CountTimer>().StopToCount();
                LeftTimerObject.GetComponent<CountTimer>().OnTimeStop = null;
                break;
        }
    }
    #endregion
}
