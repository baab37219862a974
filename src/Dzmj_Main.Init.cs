/*
 * Builds the mahjong table's runtime state in one pass before play starts. It resets the seat
 * records and the per-seat collections, caches scene objects found by name or tag into
 * dictionaries, and copies textures, prefabs, animation clips and audio clips from AssetsLoader
 * into lookup tables under short string keys. It restores the saved tile-back and table textures
 * from PlayerPrefs and puts the main camera at its far view. It then takes one of two paths for
 * rooms, depending on GlobalClass.IsYiQuanSai. Many objects are stored first and hidden
 * afterwards, because Unity's Find and FindGameObjectsWithTag only return active objects, so the
 * stored reference is the only way back to a hidden object.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public partial class Dzmj_Main : GameParent
{
    /// <summary>
    /// Has no parameters and no return value, and fills fields only. Most steps either store a
    /// scene object or copy an asset into a dictionary. Each `as` cast turns an asset of the wrong
    /// type into null instead of throwing, so a bad asset only shows up when its entry is used.
    /// Dictionary.Add throws ArgumentException on a repeated key, so every key built below,
    /// including object names gathered by tag, must be unique within its dictionary.
    /// </summary>
    void Init()
    {
        // The three other seat records start empty. In the yiquansai path below, InitYiQuanUsers
        // and DisPlayerInfo run for them only when the player is not reconnecting.
        LeftPlayer = new UserInfo();
        RightPlayer = new UserInfo();
        DmPlayer = new UserInfo();
        PropObjList = new List<GameObject>();

        DZMJ_UIwindows.ShowUserInfo = true;

        // One entry per seat, four in all. The loop sets each to 未初始化 so that no seat starts with
        // a voice value left over from an earlier round.
        YuYinShound = new HuMenSoundEnum[4];
        Rand = new System.Random();
        for (int i = 0; i < 4; i++)
        {
            YuYinShound[i] = HuMenSoundEnum.未初始化;
        }

        // GameObject.Find skips inactive objects, so tuoguan_button must be active in the scene
        // when Init runs. If it is absent, the next line throws NullReferenceException. Once
        // hidden, it can only be reached through this field.
        TuoGuangButton = GameObject.Find("tuoguan_button");
        TuoGuangButton.active = false;

        PaiQiangMaJiangScale = new Vector3(0.95f, 0.95f, 0.95f);

        PublicChat = new PublicGameChat(0, Screen.height - 268, 403, 181, this);

        #region  加载皮肤
        // The font is assigned on the GUISkin object taken from the dictionary, not on a copy. Any
        // other code that reads the same skin from AssetsLoader also sees msyh.
        ChatSkin = AssetsLoader.MaJiangRes.guiskin["MJChatSkin"] as GUISkin;
        ChatSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;

        Myskin = AssetsLoader.CoomonRes.GUISkin["MJGUISkin"] as GUISkin;
        Myskin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;

        PublicSkin = AssetsLoader.LoadingRes.GUIskin["HallSkin"] as GUISkin;
        PublicSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;

        #endregion

        #region  麻将右边滚动栏
        //显示下注界面
        RightItems = new ShowRightItems(this);
        //邀请好展界面
        GameInvateShow = new GameInvate(this, AssetsLoader.CoomonRes.GUISkin["YaoQingGUISkin"] as GUISkin);
        //邀请页面界面
        LaBaInvateShow = new LaBaInvate(this, AssetsLoader.CoomonRes.GUISkin["YaoQingGUISkin"] as GUISkin);

        #endregion

        #region  保存麻将父物体
        // The four seat dictionaries for hand parents start empty here and are filled later.
        SelfHandParent = new Dictionary<string, GameObject>();
        DmHandParent = new Dictionary<string, GameObject>();
        RightHandParent = new Dictionary<string, GameObject>();
        LeftHandParent = new Dictionary<string, GameObject>();
        #endregion

        #region  保存番型纹理
        // The loop adds fan_1 through fan_81, 81 entries in all. Each key equals its image name,
        // so other code can look up a fan image with the same string it would pass to
        // AssetsLoader.
        FanXingTexture = new Dictionary<string, Texture>();
        //添加一般番型
        for (int i = 1; i <= 81; i++)
        {
            string FanXingName = "fan_" + i.ToString();
            Texture FanXingTextur = AssetsLoader.MaJiangRes.images[FanXingName] as Texture;
            FanXingTexture.Add(FanXingName, FanXingTextur);
        }

        //添加番数
        FanShuTexture = new Dictionary<string, Texture>();
        // Fifteen fixed entries, each keyed by its own image name. The order of insertion does not
        // matter for later lookup.
        FanShuTexture.Add("fb_1", AssetsLoader.MaJiangRes.images["fb_1"] as Texture);
        FanShuTexture.Add("fb_12", AssetsLoader.MaJiangRes.images["fb_12"] as Texture);
        FanShuTexture.Add("fb_16", AssetsLoader.MaJiangRes.images["fb_16"] as Texture);
        FanShuTexture.Add("fb_2", AssetsLoader.MaJiangRes.images["fb_2"] as Texture);
        FanShuTexture.Add("fb_24", AssetsLoader.MaJiangRes.images["fb_24"] as Texture);
        FanShuTexture.Add("fb_32", AssetsLoader.MaJiangRes.images["fb_32"] as Texture);
        FanShuTexture.Add("fb_4", AssetsLoader.MaJiangRes.images["fb_4"] as Texture);
        FanShuTexture.Add("fb_48", AssetsLoader.MaJiangRes.images["fb_48"] as Texture);
        FanShuTexture.Add("fb_6", AssetsLoader.MaJiangRes.images["fb_6"] as Texture);
        FanShuTexture.Add("fb_64", AssetsLoader.MaJiangRes.images["fb_64"] as Texture);
        FanShuTexture.Add("fb_8", AssetsLoader.MaJiangRes.images["fb_8"] as Texture);
        FanShuTexture.Add("fb_88", AssetsLoader.MaJiangRes.images["fb_88"] as Texture);
        FanShuTexture.Add("fb_3", AssetsLoader.MaJiangRes.images["fb_3"] as Texture);
        FanShuTexture.Add("fb_5", AssetsLoader.MaJiangRes.images["fb_5"] as Texture);
        FanShuTexture.Add("fb_7", AssetsLoader.MaJiangRes.images["fb_7"] as Texture);

        #endregion

        #region  玩家呈现信息物体
        PlayerInfoObject = new Dictionary<string, GameObject>();
        // GetComponentsInChildren<Transform> returns the root's own transform and its active
        // descendants. The four panels are therefore flattened into a single dictionary keyed by
        // bare object name. A name that occurs twice across all four trees makes Add throw.
        Transform[] gameObject1 = GameObject.Find("information_float0").GetComponentsInChildren<Transform>();
        Transform[] gameObject2 = GameObject.Find("information_float1").GetComponentsInChildren<Transform>();
        Transform[] gameObject3 = GameObject.Find("information_float2").GetComponentsInChildren<Transform>();
        Transform[] gameObject4 = GameObject.Find("information_float3").GetComponentsInChildren<Transform>();
        foreach (Transform tf in gameObject1)
        {
            PlayerInfoObject.Add(tf.gameObject.name, tf.gameObject);
        }
        foreach (Transform tf in gameObject2)
        {
            PlayerInfoObject.Add(tf.gameObject.name, tf.gameObject);
        }
        foreach (Transform tf in gameObject3)
        {
            PlayerInfoObject.Add(tf.gameObject.name, tf.gameObject);
        }
        foreach (Transform tf in gameObject4)
        {
            PlayerInfoObject.Add(tf.gameObject.name, tf.gameObject);
        }

        // Logs the combined entry count from all four panels, which is a quick way to see whether
        // the scene's panel hierarchy changed.
        Common.Log("保存的物体一共有:" + PlayerInfoObject.Count);
        #endregion

        #region  摄像机位置
        //获取主摄像机
        MainCam = GameObject.Find("Main Camera");
        // Motion blur is switched off at start. Main Camera must carry a MotionBlur component,
        // otherwise GetComponent returns null and this line throws.
        MainCam.GetComponent<MotionBlur>().enabled = false;
        //记录四个不同角度摄像机位置
        CameraPos = new Dictionary<string, Vector3>();
        CameraRotate = new Dictionary<string, Quaternion>();
        // Quaternion is a struct, so each Add stores its own copy. Reusing `rotate` for the next
        // pose leaves the earlier entries unchanged.
        Quaternion rotate = new Quaternion();

        //设置摄像机初始位置
        CameraPos.Add("CurrPos1", new Vector3(-5.639f, 44.000f, -41.4585f));
        // Assigning eulerAngles rebuilds the whole quaternion. Each stored rotation depends only
        // on the vector on its own line, and nothing carries over from the previous pose.
        rotate.eulerAngles = new Vector3(61.12358f, 0.0f, 0.0f);
        // Position and rotation keys do not share a pattern. Here CurrPos1 pairs with
        // CurrNearRotate1, and later NormalPos pairs with NormalRotate, so callers must use these
        // exact strings.
        CameraRotate.Add("CurrNearRotate1", rotate);

        //右端摄像机
        CameraPos.Add("RightPos1", new Vector3(14.000f, 50f, -27f));
        rotate.eulerAngles = new Vector3(53.44009f, 6.000001f, 0.0f);
        CameraRotate.Add("RightRotate1", rotate);

        //对面摄像机
        CameraPos.Add("DmPos1", new Vector3(-0.5f, 37f, 1));
        rotate.eulerAngles = new Vector3(61.21833f, 0f, 0.0f);
        CameraRotate.Add("DmRotate1", rotate);

        //左端摄像机
        CameraPos.Add("LeftPos1", new Vector3(-14f, 50f, -27f));
        rotate.eulerAngles = new Vector3(61.12350f, 0f, 0.0f);
        CameraRotate.Add("LeftRotate1", rotate);



        //正常自己角度
        CameraPos.Add("NormalPos", new Vector3(0.0f, 66.85f, -54.55f));
        rotate.eulerAngles = new Vector3(53.44f, 0.0f, 0.0f);
        CameraRotate.Add("NormalRotate", rotate);


        //远处角度
        CameraPos.Add("FarPos", new Vector3(0.0f, 100f, -100f));
        rotate.eulerAngles = new Vector3(48.0f, 0.0f, 0.0f);
        CameraRotate.Add("FarRotate", rotate);


        // Play starts from the far pose. The other five position/rotation pairs are kept only as
        // table entries for later camera moves.
        MainCam.transform.position = CameraPos["FarPos"];
        MainCam.transform.rotation = CameraRotate["FarRotate"];
        #endregion

        #region  加载托管预制体
        _TuoGuanPrefab = AssetsLoader.MaJiangRes.prefab["tuoguans"];
        #endregion

        #region  加载麻将桌子
        MJ_Table = GameObject.Find("MJ_Table");
        #endregion

        #region  加载遮罩纹理到字典中去Texture_ZheZhao
        // This texture dictionary starts empty and is not filled in Init.
        ZhezhaoTexture = new Dictionary<string, Texture>();
        #endregion

        #region  加载麻将纹理到字典中去Texture_MaJiang
        Texture_MaJiang = new Dictionary<string, Texture>();
        // i takes the values 16, 32, 48, 64, 80 and 96. Values 16, 32 and 48 fall to the else
        // branch with nine faces each, 64 gets four, 80 gets three and 96 gets eight. For each j
        // the loop adds "i_j" and its "i_j_n" twin. For example, i=64 and j=2 give "64_2" and
        // "64_2_n". That makes 42 pairs, or 84 entries, and every image must exist under both
        // names.
        for (int i = 16; i <= 96; i += 16)
        {
            //16,32,48    96
            //64,80   特殊处理
            if (i == 64)
            {
                for (int j = 1; j <= 4; j++)
                {
                    string Texturepath = i.ToString() + "_" + j.ToString();
                    string Nametexturepath = Texturepath + "_n";
                    Texture_MaJiang.Add(Texturepath, AssetsLoader.MaJiangRes.images[Texturepath] as Texture);
                    Texture_MaJiang.Add(Nametexturepath, AssetsLoader.MaJiangRes.images[Nametexturepath] as Texture);
                }
            }
            else if (i == 80)
            {
                for (int j = 1; j <= 3; j++)
                {
                    string Texturepath = i.ToString() + "_" + j.ToString();
                    string Nametexturepath = Texturepath + "_n";
                    Texture_MaJiang.Add(Texturepath, AssetsLoader.MaJiangRes.images[Texturepath] as Texture);
                    Texture_MaJiang.Add(Nametexturepath, AssetsLoader.MaJiangRes.images[Nametexturepath] as Texture);
                }
            }
            else if (i == 96)
            {
                for (int j = 1; j <= 8; j++)
                {
                    string Texturepath = i.ToString() + "_" + j.ToString();
                    string Nametexturepath = Texturepath + "_n";
                    Texture_MaJiang.Add(Texturepath, AssetsLoader.MaJiangRes.images[Texturepath] as Texture);
                    Texture_MaJiang.Add(Nametexturepath, AssetsLoader.MaJiangRes.images[Nametexturepath] as Texture);
                }
            }
            else
            {
                for (int j = 1; j <= 9; j++)
                {
                    string Texturepath = i.ToString() + "_" + j.ToString();
                    string Nametexturepath = Texturepath + "_n";
                    Texture_MaJiang.Add(Texturepath, AssetsLoader.MaJiangRes.images[Texturepath] as Texture);
                    Texture_MaJiang.Add(Nametexturepath, AssetsLoader.MaJiangRes.images[Nametexturepath] as Texture);
                }
            }
        }
        #endregion

        #region  加载玩家状态动画纹理
        // The keys drop the trailing s of the asset names. For example, the key "information_red"
        // holds the image "information_reds".
        PlayColor = new Dictionary<string, Texture>();
        PlayColor.Add("information_red", AssetsLoader.MaJiangRes.images["information_reds"] as Texture);
        PlayColor.Add("information_yellow", AssetsLoader.MaJiangRes.images["information_yellows"] as Texture);
        PlayColor.Add("information_blue", AssetsLoader.MaJiangRes.images["information_blues"] as Texture);
        PlayColor.Add("information_green", AssetsLoader.MaJiangRes.images["information_greens"] as Texture);
        anclip = AssetsLoader.MaJiangRes.animations["smj_rotate"] as AnimationClip;
        #endregion

        #region  加载游戏大厅每个玩家桌子样式纹理Desk_Textures
        // The restore step at the desktexture preference looks up this dictionary directly. Any
        // table name that can be saved in that preference must be one of these nine keys.
        Desk_Textures = new Dictionary<string, Texture>();
        Desk_Textures.Add("table_black", AssetsLoader.MaJiangRes.images["table_black"] as Texture);
        Desk_Textures.Add("table_blue", AssetsLoader.MaJiangRes.images["table_blue"] as Texture);
        Desk_Textures.Add("table_green", AssetsLoader.MaJiangRes.images["table_green"] as Texture);
        Desk_Textures.Add("table_red", AssetsLoader.MaJiangRes.images["table_red"] as Texture);
        Desk_Textures.Add("table_olivegreen", AssetsLoader.MaJiangRes.images["table_olivegreen"] as Texture);
        Desk_Textures.Add("table_purple", AssetsLoader.MaJiangRes.images["table_purple"] as Texture);
        Desk_Textures.Add("table_black5", AssetsLoader.MaJiangRes.images["table_black5"] as Texture);
        Desk_Textures.Add("table_green1", AssetsLoader.MaJiangRes.images["table_green1"] as Texture);
        Desk_Textures.Add("table_yellow1", AssetsLoader.MaJiangRes.images["table_yellow1"] as Texture);
        #endregion

        #region  加载大胡状态的字
        DaHu_Textures = new Dictionary<string, Texture>();
        DaHu_Textures.Add("long_mask", AssetsLoader.MaJiangRes.images["longmask"] as Texture);
        DaHu_Textures.Add("long", AssetsLoader.MaJiangRes.images["long"] as Texture);
        DaHu_Textures.Add("feng_mask", AssetsLoader.MaJiangRes.images["fengmask"] as Texture);
        DaHu_Textures.Add("feng", AssetsLoader.MaJiangRes.images["feng"] as Texture);
        #endregion

        #region  加载麻将牌面背景图
        // These twelve keys are the only names the mjbacktexture preference can hold without the
        // restore lookup throwing KeyNotFoundException.
        Mj_Textures = new Dictionary<string, Texture>();
        Mj_Textures.Add("mj_blue", AssetsLoader.MaJiangRes.images["mj_blue"] as Texture);
        Mj_Textures.Add("mj_green", AssetsLoader.MaJiangRes.images["mj_green"] as Texture);
        Mj_Textures.Add("mj_red", AssetsLoader.MaJiangRes.images["mj_red"] as Texture);
        Mj_Textures.Add("mj_orange", AssetsLoader.MaJiangRes.images["mj_orange"] as Texture);
        Mj_Textures.Add("mj_black", AssetsLoader.MaJiangRes.images["mj_black"] as Texture);
        Mj_Textures.Add("mj_olivegreen", AssetsLoader.MaJiangRes.images["mj_olivegreen"] as Texture);
        Mj_Textures.Add("mj_purple", AssetsLoader.MaJiangRes.images["mj_purple"] as Texture);
        Mj_Textures.Add("mj_white", AssetsLoader.MaJiangRes.images["mj_white"] as Texture);

        Mj_Textures.Add("mj_blue_ice", AssetsLoader.MaJiangRes.images["mj_blue_ice"] as Texture);
        Mj_Textures.Add("mj_green1", AssetsLoader.MaJiangRes.images["mj_green1"] as Texture);
        Mj_Textures.Add("mj_yellow1", AssetsLoader.MaJiangRes.images["mj_yellow1"] as Texture);
        Mj_Textures.Add("mj_yellow2", AssetsLoader.MaJiangRes.images["mj_yellow2"] as Texture);
        #endregion

        #region  玩家经验等级纹理资源
        // Level images come from CoomonRes and not from MaJiangRes, unlike most of the textures in
        // this method.
        ExpLevel_Textures = new Dictionary<string, Texture>();
        ExpLevel_Textures.Add("level1", AssetsLoader.CoomonRes.images["level1"] as Texture);
        ExpLevel_Textures.Add("level2", AssetsLoader.CoomonRes.images["level2"] as Texture);
        ExpLevel_Textures.Add("level3", AssetsLoader.CoomonRes.images["level3"] as Texture);
        ExpLevel_Textures.Add("level4", AssetsLoader.CoomonRes.images["level4"] as Texture);
        ExpLevel_Textures.Add("level5", AssetsLoader.CoomonRes.images["level5"] as Texture);
        ExpLevel_Textures.Add("level6", AssetsLoader.CoomonRes.images["level6"] as Texture);
        ExpLevel_Textures.Add("level7", AssetsLoader.CoomonRes.images["level7"] as Texture);
        ExpLevel_Textures.Add("level8", AssetsLoader.CoomonRes.images["level8"] as Texture);
        #endregion

        #region  加载自摸特效摄像机02、13图片
        // Both cameras are found while still active and only then deactivated with their children.
        // A later Find would not locate them.
        ZimoCamera02 = GameObject.Find("Camera_zimo02");
        ZimoCamera13 = GameObject.Find("Camera_zimo13");

        ZimoCamera02.SetActiveRecursively(false);
        ZimoCamera13.SetActiveRecursively(false);
        #endregion

        #region  加载佐驾胡牌MJ停在门口碰撞器
        // The collider prefab is only stored here. Init never instantiates it.
        EndCollider = AssetsLoader.MaJiangRes.prefab["scalecube_collider"] as GameObject;
        #endregion

        #region  加载开牌门，加载游戏结束粒子特效
        OpenDoor = AssetsLoader.MaJiangRes.animations["openthedoor"] as AnimationClip;
        YiquanParticleSystem = AssetsLoader.MaJiangRes.prefab["gameover"] as GameObject;
        #endregion

        #region  加载每轮横幅，牌桌颜色信息
        // Roominformation is looked up before the mode branch, because the yiquansai path hides it
        // together with its children.
        TopRoomInfo = GameObject.Find("Roominformation");


        // Yiquansai rooms get players, end banners and wind prefabs. Other rooms only fill in the
        // room caption.
        if (GlobalClass.IsYiQuanSai)
        {
            ///<summary>
            /// 创建一圈赛的玩家对象进入处理
            /// </summary>
            if (GlobalClass.IsReconnect == false)
            {
                // Only runs on a fresh entry. On reconnect the seat records keep whatever the
                // reconnect path supplies.
                InitYiQuanUsers();
            }

            dicYiQuanSai = new Dictionary<string, GameObject>();
            // The banner prefab is instantiated before the tag search. Any active object tagged
            // yiquansaiend is stored under its name and then hidden.
            Instantiate(AssetsLoader.MaJiangRes.prefab["yiquansaiend1"] as GameObject);
            GameObject[] isSaiEnd = GameObject.FindGameObjectsWithTag("yiquansaiend");
            foreach (GameObject item in isSaiEnd)
            {
                dicYiQuanSai.Add(item.name, item);
                item.gameObject.active = false;
            }

            // Prefab_Feng is only assigned in this branch. Code that uses it must check the same
            // mode flag.
            Prefab_Feng = new Dictionary<string, GameObject>();
            Prefab_Feng.Add("east", AssetsLoader.MaJiangRes.prefab["start_dongfengju"] as GameObject);
            Prefab_Feng.Add("south", AssetsLoader.MaJiangRes.prefab["start_nanfengju"] as GameObject);
            Prefab_Feng.Add("west", AssetsLoader.MaJiangRes.prefab["start_xifengju"] as GameObject);
            Prefab_Feng.Add("north", AssetsLoader.MaJiangRes.prefab["start_beifengju"] as GameObject);

            // Hides the room banner and its children, so the room caption branch below never runs
            // in this mode.
            TopRoomInfo.SetActiveRecursively(false);
        }
        else
        {
            GameObject roomtex = GameObject.Find("Roominformation_text");
            if (roomtex != null)
            {
                // DeskID is shown one-based. For example, Coin 100, RoomName "A" and DeskID 0
                // produce "100金币场-A-1桌". A missing Roominformation_text object is skipped by the
                // null check.
                roomtex.GetComponent<TextMesh>().text = GlobalClass.CurrentRoomInfo.Coin + "金币场-" + GlobalClass.CurrentRoomInfo.RoomName + "-" + (GlobalClass.CurrenDeskInfo.DeskID + 1) + "桌";
                roomtex.GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
            }
        }
        #endregion

        #region  加载结算牌局锦标赛背景图
        // Unlike the rest of Init, this texture is read through Resources.Load. A missing path or
        // a non-texture asset leaves the field null.
        jiesuanjinbi_match = Resources.Load("images/jiesuan_textures/jiesuanjinbi_match") as Texture;
        #endregion

        #region  加载番型预制体
        FanxingPrefab = new Dictionary<string, GameObject>();
        FanxingPrefab.Add("five", AssetsLoader.MaJiangRes.prefab["dzmj_fx_fivefont"] as GameObject);
        FanxingPrefab.Add("four", AssetsLoader.MaJiangRes.prefab["dzmj_fx_fourfont"] as GameObject);
        FanxingPrefab.Add("three", AssetsLoader.MaJiangRes.prefab["dzmj_fx_threefont"] as GameObject);
        FanxingPrefab.Add("two", AssetsLoader.MaJiangRes.prefab["dzmj_fx_twofont"] as GameObject);
        #endregion

        #region  点击玩家头像预制体,玩家头像，男女词典
        // The value type is UnityEngine.Object rather than Texture, so readers must cast the
        // entries themselves.
        Texture_UserLogo = new Dictionary<string, UnityEngine.Object>();
        Texture_UserLogo.Add("boy", AssetsLoader.MaJiangRes.images["boy"] as Texture);
        Texture_UserLogo.Add("girl", AssetsLoader.MaJiangRes.images["girl"] as Texture);
        #endregion

        #region  加载麻将风的纹理以及麻将光效车位置
        // Sixteen entries, four winds in four variants: plain, _red, _ui and _yqs. For example,
        // "west_red" holds btn_red_west, and "north_ui" holds the image named feng_North with a
        // capital N.
        Texture_Feng = new Dictionary<string, Texture>();
        Texture_Feng.Add("east", AssetsLoader.MaJiangRes.images["btn_east"] as Texture);
        Texture_Feng.Add("south", AssetsLoader.MaJiangRes.images["btn_south"] as Texture);
        Texture_Feng.Add("west", AssetsLoader.MaJiangRes.images["btn_west"] as Texture);
        Texture_Feng.Add("north", AssetsLoader.MaJiangRes.images["btn_north"] as Texture);
        Texture_Feng.Add("east_red", AssetsLoader.MaJiangRes.images["btn_red_east"] as Texture);
        Texture_Feng.Add("south_red", AssetsLoader.MaJiangRes.images["btn_red_south"] as Texture);
        Texture_Feng.Add("west_red", AssetsLoader.MaJiangRes.images["btn_red_west"] as Texture);
        Texture_Feng.Add("north_red", AssetsLoader.MaJiangRes.images["btn_red_north"] as Texture);
        Texture_Feng.Add("east_ui", AssetsLoader.MaJiangRes.images["feng_east"] as Texture);
        Texture_Feng.Add("south_ui", AssetsLoader.MaJiangRes.images["feng_south"] as Texture);
        Texture_Feng.Add("west_ui", AssetsLoader.MaJiangRes.images["feng_west"] as Texture);
        Texture_Feng.Add("north_ui", AssetsLoader.MaJiangRes.images["feng_North"] as Texture);
        Texture_Feng.Add("east_yqs", AssetsLoader.MaJiangRes.images["yqs_feng_1"] as Texture);
        Texture_Feng.Add("south_yqs", AssetsLoader.MaJiangRes.images["yqs_feng_2"] as Texture);
        Texture_Feng.Add("west_yqs", AssetsLoader.MaJiangRes.images["yqs_feng_3"] as Texture);
        Texture_Feng.Add("north_yqs", AssetsLoader.MaJiangRes.images["yqs_feng_4"] as Texture);


        // These scene objects are only found and stored. None is hidden or changed here.
        Btn_Feng_0141 = GameObject.Find("DrawCall_0141");
        Btn_Feng_0143 = GameObject.Find("DrawCall_0143");
        Btn_Feng_0145 = GameObject.Find("DrawCall_0145");
        Btn_Feng_0147 = GameObject.Find("DrawCall_0147");

        Shaizigai = GameObject.Find("DrawCall_0286");
        #endregion

        #region  加载麻将牌，背景图配置纹理

        // The saved value has the form "name,number". "mj_blue,3" splits into two parts and
        // selects Mj_Textures["mj_blue"] with Mj_State 3. "mj_blue" alone splits into one part, so
        // the value is reset to mj_orange,4 and written back. A name that is not a key throws
        // KeyNotFoundException, and a non-integer second part makes int.Parse throw
        // FormatException.
        if (PlayerPrefs.HasKey("mjbacktexture"))
        {
            string str = PlayerPrefs.GetString("mjbacktexture");
            string[] _ArrayTextureMj = str.Split(',');
            if (_ArrayTextureMj.Length != 2)
            {
                _ArrayTextureMj = new string[2];
                _ArrayTextureMj[0] = "mj_orange";
                _ArrayTextureMj[1] = "4";
                PlayerPrefs.SetString("mjbacktexture", "mj_orange,4");
            }

            Mj_Texture = Mj_Textures[_ArrayTextureMj[0]];
            Mj_State = int.Parse(_ArrayTextureMj[1]);
        }
        else
        {
            // On first run the default is saved using the texture's own asset name. The next start
            // resolves it only if that name equals the key mj_orange.
            Mj_Texture = Mj_Textures["mj_orange"] as Texture;
            Mj_State = 4;
            PlayerPrefs.SetString("mjbacktexture", Mj_Texture.name + "," + Mj_State.ToString());
        }

        #endregion

        #region  各种玩家实例化打出的MJ放置位置
        //存放打出每张牌，通过字典的形式
        MyListMajiang = new List<MaJiang>();
        // The four dictionaries for discarded tiles start empty, one per seat.
        MyOutMJs = new Dictionary<string, GameObject>();
        LeftPlayerOutMJs = new Dictionary<string, GameObject>();
        RightPlayerOutMJs = new Dictionary<string, GameObject>();
        OppositePlayerOutMJs = new Dictionary<string, GameObject>();
        #endregion

        #region  加载碰，杠牌,麻将预制体
        //自己麻将的碰，杠 父物体 

        MyPQParent = GameObject.Find("MyPQ");
        DmPQParent = GameObject.Find("DmPQ");
        LeftPQParent = GameObject.Find("LeftPQ");
        RightPQParent = GameObject.Find("RightPQ");

        //加载单张MJ预制体
        Mj = AssetsLoader.MaJiangRes.prefab["single_mj"] as GameObject;
        // These fixed speeds are set on every Init, so values changed during a round do not
        // survive a reinit.
        speedPaiQaing = 4F;
        speedShouPaiRotation = 5f;
        WomanFigures = new List<GameObject>();

        #endregion

        #region  加载玩家蓝牌

        // The per-seat dictionaries for revealed tiles and the self-side list all start empty.
        MyLanPaiMJs = new Dictionary<string, GameObject>();
        LeftLanPaiMJs = new Dictionary<string, GameObject>();
        RightLanPaiMJs = new Dictionary<string, GameObject>();
        DmLanPaiMJs = new Dictionary<string, GameObject>();
        MyListLanPaiMJs = new List<MaJiang>();

        MyLanPaiParent = GameObject.Find("MyLanPai");
        LeftLanPaiParent = GameObject.Find("LeftLanPai");
        RightLanPaiParent = GameObject.Find("RightLanPai");
        DmLanPaiParent = GameObject.Find("DmLanPai");

        // All four seat rotations start at identity.
        MyRotation = Quaternion.identity;
        LeftRotation = Quaternion.identity;
        RightRotation = Quaternion.identity;
        DmRotation = Quaternion.identity;
        #endregion

        #region  抢杠特效

        // The four seat parents are only looked up. The step flags below all start cleared, so no
        // effect sequence is considered in progress.
        MySPParent = GameObject.Find("MySP");
        DmSPParent = GameObject.Find("DmSP");
        LeftSPParent = GameObject.Find("LeftSP");
        RightSPParent = GameObject.Find("RightSP");

        SpDhStep1 = false;
        SpDhStep2 = false;
        SpDhStep3 = false;
        SpDhStep4 = false;

        IsPlayPaiQaingstep1 = false;
        IsPlayPaiQaingstep2 = false;

        IsPlayShopPai = false;

        // Keyed by int rather than string, unlike most of the object tables here.
        DicPaiQaing = new Dictionary<int, List<GameObject>>();
        Tempfanxings = new Dictionary<string, GameObject>();

        // The per-seat wall and hand lists start empty on every Init.
        MyPaiQiang = new List<GameObject>();
        LeftPaiQiang = new List<GameObject>();
        RightPaiQiang = new List<GameObject>();
        DmPaiQiang = new List<GameObject>();

        MyShouPai = new List<GameObject>();
        LeftShouPai = new List<GameObject>();
        RightShouPai = new List<GameObject>();
        DmShouPai = new List<GameObject>();
        #endregion

        #region  用户金币数目,昵称
        // Zero serves as the starting value for this end position.
        PaiDianEndPos = Vector3.zero;

        UserMoney = new Dictionary<string, GameObject>();
        // Only active objects tagged MoneyNum are collected, each keyed by its name.
        GameObject[] Moneys = GameObject.FindGameObjectsWithTag("MoneyNum");
        foreach (GameObject obj in Moneys)
        {
            UserMoney.Add(obj.name, obj);
        }

        NickName = new Dictionary<string, GameObject>();
        // The `Moneys` array is reused for each tag query. It always holds the result of the most
        // recent FindGameObjectsWithTag.
        Moneys = GameObject.FindGameObjectsWithTag("NickName");
        foreach (GameObject obj in Moneys)
        {
            NickName.Add(obj.name, obj);
        }
        #endregion

        #region  蓝牌按钮

        Button_LanPai = new Dictionary<string, GameObject>();
        Moneys = GameObject.FindGameObjectsWithTag("LanPai_Button");
        foreach (GameObject obj in Moneys)
        {
            // The button is hidden before it is stored. This is safe because the reference is
            // already in hand, and later lookups must go through Button_LanPai.
            obj.active = false;
            Button_LanPai.Add(obj.name, obj);
        }

        #endregion

        #region  读秒实例化预制体
        // The explicit (GameObject) cast throws InvalidCastException if the Timer asset is some
        // other type. The countdown component is added at runtime, not taken from the prefab.
        TimeCount = (GameObject)Instantiate(AssetsLoader.MaJiangRes.prefab["Timer"]);
        TimeCount.AddComponent<DZMJ_Countdowntimer>();
        #endregion

        #region  计数器
        // The counter starts at 92. Both digit objects are found while active and then hidden.
        PaiQiangNum = 92;

        GeWei = GameObject.Find("jipaiqi_gewei");
        GeWei.active = false;
        ShiWei = GameObject.Find("jipaiqi_shiwei");
        ShiWei.active = false;

        //保存计数器图片
        jishuqi = new Texture[10];
        for (int i = 0; i < 10; i++)
        {
            // Index d holds the image whose name is the digit string d, "0" through "9", so a
            // digit value can be used directly as an index.
            jishuqi[i] = AssetsLoader.MaJiangRes.images[i.ToString()] as Texture;
        }

        #endregion

        #region  花牌列表
        // The per-seat flower tile lists start empty.
        MyHuaPaiList = new List<GameObject>();
        LeftHuaPaiList = new List<GameObject>();
        RightHuaPaiList = new List<GameObject>();
        DmHuaPaiList = new List<GameObject>();
        #endregion

        #region  结算框
        JieSuanKuang = new Dictionary<string, GameObject>();
        Moneys = GameObject.FindGameObjectsWithTag("JieSuan");
        foreach (GameObject obj in Moneys)
        {
            // Each settlement box is stored before it is hidden, so it can still be reached after
            // deactivation.
            JieSuanKuang.Add(obj.name, obj);
            obj.active = false;
        }
        #endregion

        #region  打出牌的父物体
        MyOutPaiParent = GameObject.Find("MyOutPai");
        RightOutPaiParent = GameObject.Find("RightOutPai");
        DmOutPaiParent = GameObject.Find("DmOutPai");
        LeftOutPaiParent = GameObject.Find("LeftOutPai");
        #endregion

        #region  玩家战绩信息
        PlayerInfo = new Dictionary<string, GameObject>();
        Moneys = GameObject.FindGameObjectsWithTag("PlayerInfo");
        foreach (GameObject obj in Moneys)
        {
            PlayerInfo.Add(obj.name, obj);
        }

        //战绩文字颜色
        Color infoColor = new Color(0.172f, 0.752f, 0.6627f, 1f);
        // Four seats times six names need 24 keys, from "win_0" to "exp_3". Any that is missing
        // throws KeyNotFoundException. Reading renderer.material gives each object its own
        // material instance, so the colour change does not spread to other objects that share the
        // material.
        string[] infoNames = { "win", "ping", "loss", "wp", "lp", "exp" };
        for (int seat = 0; seat < 4; seat++)
        {
            foreach (string infoName in infoNames)
            {
                PlayerInfo[infoName + "_" + seat].gameObject.renderer.material.color = infoColor;
            }
        }

        // `Moneys` still holds the PlayerInfo results here, because nothing reassigned it after
        // the colouring loop. All 24 or more entries are hidden after they have been coloured.
        foreach (GameObject obj in Moneys)
        {
            obj.active = false;
        }
        #endregion

        #region  玩家闪烁动画
        // Seat indices 0 to 3 map to red, yellow, blue and green, the same colour order as the
        // PlayColor and NickNameColor keys.
        ShanShuoClips = new Dictionary<int, AnimationClip>();
        ShanShuoClips.Add(0, AssetsLoader.MaJiangRes.animations["flicker_red"] as AnimationClip);
        ShanShuoClips.Add(1, AssetsLoader.MaJiangRes.animations["flicker_yellow"] as AnimationClip);
        ShanShuoClips.Add(2, AssetsLoader.MaJiangRes.animations["flicker_blue"] as AnimationClip);
        ShanShuoClips.Add(3, AssetsLoader.MaJiangRes.animations["flicker_green"] as AnimationClip);
        #endregion

        #region  蓝牌提示文字特效
        LanPaiTiShi = new Dictionary<string, GameObject>();
        // The tx object must exist and be active. It becomes the parent of every hint created
        // below.
        Transform tiShiParent = GameObject.Find("tx").transform;
        //序号对应的提示名称，为空则不保存
        string[] tiShiNames = { "ready", "chi", "dianpao", "angang", "hu", "jiangang", null, null, "minggang", "peng",
                                  "zimo", "liuju", null, "fx_chi", "fx_peng", "fx_gang", "fx_hu", "kouting", "buhua" };
        // Creates zi_tx_0 through zi_tx_18, 19 instances in all, each placed under tx and hidden.
        // tiShiNames has one entry per index, with null at 6, 7 and 12. Those three are created
        // but not stored, so LanPaiTiShi ends with 16 keys. For example, i=13 is stored as
        // "fx_chi".
        for (int i = 0; i <= 18; i++)
        {
            GameObject tiShi = (GameObject)Instantiate(AssetsLoader.MaJiangRes.prefab["zi_tx_" + i] as GameObject);
            tiShi.transform.parent = tiShiParent;
            tiShi.SetActiveRecursively(false);
            if (tiShiNames[i] != null)
            {
                LanPaiTiShi.Add(tiShiNames[i], tiShi);
            }
        }
        #endregion

        #region  加载桌子配置纹理
        // Uses the same "name,number" rules as the mjbacktexture preference. The fallback here is
        // table_green with state 2.
        if (PlayerPrefs.HasKey("desktexture"))
        {
            string str = PlayerPrefs.GetString("desktexture");
            string[] _ArrayTextureDesk = str.Split(',');
            if (_ArrayTextureDesk.Length != 2)
            {
                _ArrayTextureDesk = new string[2];
                _ArrayTextureDesk[0] = "table_green";
                _ArrayTextureDesk[1] = "2";
                PlayerPrefs.SetString("desktexture", "table_green,2");
            }

            Desk_Texture = Desk_Textures[_ArrayTextureDesk[0]];
            Desk_State = int.Parse(_ArrayTextureDesk[1]);
        }
        else
        {
            Desk_Texture = Desk_Textures["table_green"];
            Desk_State = 2;
            PlayerPrefs.SetString("desktexture", Desk_Texture.name + "," + Desk_State.ToString());
        }

        DeskObject = new Dictionary<string, GameObject>();
        Moneys = GameObject.FindGameObjectsWithTag("Table");
        foreach (GameObject obj in Moneys)
        {
            DeskObject.Add(obj.name, obj);
            // Textures are compared by name and replaced only when they differ, so objects that
            // already show the chosen table texture keep their material untouched.
            if (obj.renderer.material.mainTexture.name != Desk_Texture.name)
            {
                obj.renderer.material.mainTexture = Desk_Texture;
            }
        }

        //四个门的位置与朝向
        Transform door = DeskObject["door_0"].transform;
        // Each door keeps two of its coordinates and moves one axis to ±12: door_0 to z 12, door_1
        // to x −12, door_2 to z −12 and door_3 to x 12. All four get a yaw of 180. All four keys
        // must come from Table-tagged objects.
        door.position = new Vector3(door.position.x, door.position.y, 12f);
        door.rotation = Quaternion.Euler(new Vector3(door.rotation.x, 180f, door.rotation.z));

        door = DeskObject["door_1"].transform;
        door.position = new Vector3(-12f, door.position.y, door.position.z);
        door.rotation = Quaternion.Euler(new Vector3(door.rotation.x, 180f, door.rotation.z));

        door = DeskObject["door_2"].transform;
        door.position = new Vector3(door.position.x, door.position.y, -12f);
        door.rotation = Quaternion.Euler(new Vector3(door.rotation.x, 180f, door.rotation.z));

        door = DeskObject["door_3"].transform;
        door.position = new Vector3(12f, door.position.y, door.position.z);
        door.rotation = Quaternion.Euler(new Vector3(door.rotation.x, 180f, door.rotation.z));

        // `door` still refers to door_3's transform at this point, so the strip's rotation is
        // built from that door's values after its update.
        DeskObject["portal_strips"].transform.rotation = Quaternion.Euler(new Vector3(door.rotation.x, 180f, door.rotation.z));
        #endregion

        #region  托管状态，玩家灯光
        // Auto-play mode is off at start.
        IsTuoGuanIng = false;

        PlayerLights = new Dictionary<string, GameObject>();
        Moneys = GameObject.FindGameObjectsWithTag("PlayerLights");
        foreach (GameObject obj in Moneys)
        {
            // Each light is hidden before it is stored. Later code reaches the lights only through
            // PlayerLights.
            obj.active = false;
            PlayerLights.Add(obj.name, obj);
        }
        #endregion

        #region  洗牌盒子
        XiPaiBox = new Dictionary<string, GameObject>();
        Moneys = GameObject.FindGameObjectsWithTag("XiPaiBox");
        foreach (GameObject obj in Moneys)
        {
            // The shuffle boxes are stored as found, still active. The shuffle clip is loaded next
            // to them.
            XiPaiBox.Add(obj.name, obj);
        }
        XiPaiClip = AssetsLoader.MaJiangRes.animations["xipai"] as AnimationClip;
        #endregion

        #region  实例化麻将说明

        //碰，杠牌列表
        PengGangList = new Dictionary<string, GameObject>();

        //胡牌展示对象列表
        HuPaiList = new Dictionary<string, GameObject>();
        #endregion

        #region  实例化手牌列表
        // The list of all tiles on the table starts empty.
        AllMjInDesk = new List<GameObject>();
        #endregion

        #region  加载各种音效
        //加载背景音效
        BGMusicObject = GameObject.Find("BackGroundMusic");
        // Several keys differ from their asset names. For example, "tingpai" holds jinzhangbeijing
        // and "jintoulajin" holds 拉近镜头, so callers must use the left-hand key.
        BGClip = new Dictionary<string, AudioClip>();
        BGClip.Add("background", AssetsLoader.MaJiangRes.sound["bg"] as AudioClip);
        BGClip.Add("lost", AssetsLoader.MaJiangRes.sound["lost"] as AudioClip);
        BGClip.Add("liuju", AssetsLoader.MaJiangRes.sound["liuju"] as AudioClip);
        BGClip.Add("tingpai", AssetsLoader.MaJiangRes.sound["jinzhangbeijing"] as AudioClip);
        BGClip.Add("win", AssetsLoader.MaJiangRes.sound["win"] as AudioClip);
        BGClip.Add("jintoulajin", AssetsLoader.MaJiangRes.sound["拉近镜头"] as AudioClip);
        BGClip.Add("jintoulikai", AssetsLoader.MaJiangRes.sound["反向拉近镜头"] as AudioClip);
        BGClip.Add("zimojintoutexio", AssetsLoader.MaJiangRes.sound["自摸特效镜头"] as AudioClip);

        #region  大胡动画中的拉伸声音

        // Two stretch sounds, each keyed by the same name as its asset.
        LongFengMusicClip = new Dictionary<string, AudioClip>();
        LongFengMusicClip.Add("dahu_feng", AssetsLoader.MaJiangRes.sound["dahu_feng"] as AudioClip);
        LongFengMusicClip.Add("dahu_long", AssetsLoader.MaJiangRes.sound["dahu_long"] as AudioClip);

        #endregion

        #region  发牌与蓝牌的声音片段
        //加载出牌时音效
        HandOutMJMusicObject = GameObject.Find("HandOutSound");
        // Keys fall into qindapai1–6, zhongdapai plus zhongdapai1–4, and dapai1–12. dapai10 to
        // dapai12 hold the assets named dapai1 to dapai3, so the key "dapai1" and the asset
        // "dapai1" are different clips.
        HandOutMjClip = new Dictionary<string, AudioClip>();
        HandOutMjClip.Add("qindapai1", AssetsLoader.MaJiangRes.sound["轻1"] as AudioClip);
        HandOutMjClip.Add("qindapai2", AssetsLoader.MaJiangRes.sound["轻2"] as AudioClip);
        HandOutMjClip.Add("qindapai3", AssetsLoader.MaJiangRes.sound["轻3"] as AudioClip);
        HandOutMjClip.Add("qindapai4", AssetsLoader.MaJiangRes.sound["轻4"] as AudioClip);
        HandOutMjClip.Add("qindapai5", AssetsLoader.MaJiangRes.sound["轻打2"] as AudioClip);
        HandOutMjClip.Add("qindapai6", AssetsLoader.MaJiangRes.sound["轻打5"] as AudioClip);

        HandOutMjClip.Add("zhongdapai", AssetsLoader.MaJiangRes.sound["zhongdapai"] as AudioClip);
        HandOutMjClip.Add("zhongdapai1", AssetsLoader.MaJiangRes.sound["重打加拖动1"] as AudioClip);
        HandOutMjClip.Add("zhongdapai2", AssetsLoader.MaJiangRes.sound["重打加拖动2"] as AudioClip);
        HandOutMjClip.Add("zhongdapai3", AssetsLoader.MaJiangRes.sound["重打加拖动3"] as AudioClip);
        HandOutMjClip.Add("zhongdapai4", AssetsLoader.MaJiangRes.sound["重打拖"] as AudioClip);

        HandOutMjClip.Add("dapai1", AssetsLoader.MaJiangRes.sound["打"] as AudioClip);
        HandOutMjClip.Add("dapai2", AssetsLoader.MaJiangRes.sound["拖撞3"] as AudioClip);
        HandOutMjClip.Add("dapai3", AssetsLoader.MaJiangRes.sound["撞拖动"] as AudioClip);

        //轻打
        HandOutMjClip.Add("dapai4", AssetsLoader.MaJiangRes.sound["轻加拖1"] as AudioClip);
        HandOutMjClip.Add("dapai5", AssetsLoader.MaJiangRes.sound["轻加撞"] as AudioClip);
        HandOutMjClip.Add("dapai6", AssetsLoader.MaJiangRes.sound["轻加撞2"] as AudioClip);
        HandOutMjClip.Add("dapai7", AssetsLoader.MaJiangRes.sound["轻打撞拖"] as AudioClip);
        HandOutMjClip.Add("dapai8", AssetsLoader.MaJiangRes.sound["轻拖加撞"] as AudioClip);
        HandOutMjClip.Add("dapai9", AssetsLoader.MaJiangRes.sound["轻撞"] as AudioClip);

        HandOutMjClip.Add("dapai10", AssetsLoader.MaJiangRes.sound["dapai1"] as AudioClip);
        HandOutMjClip.Add("dapai11", AssetsLoader.MaJiangRes.sound["dapai2"] as AudioClip);
        HandOutMjClip.Add("dapai12", AssetsLoader.MaJiangRes.sound["dapai3"] as AudioClip);

        #endregion

        #region  蓝牌动画中用户拉发声音片段
        //加载蓝牌动画中的音效片段
        AnimationMusicObject = GameObject.Find("LanPaiSound");
        // Fifteen clips, all played through the LanPaiSound object found just above.
        AnimationMusicClip = new Dictionary<string, AudioClip>();

        AnimationMusicClip.Add("kaiju", AssetsLoader.MaJiangRes.sound["开局音效"] as AudioClip);
        AnimationMusicClip.Add("zuihoufanxingtishi", AssetsLoader.MaJiangRes.sound["zuihoufanxingtishi"] as AudioClip);
        AnimationMusicClip.Add("daopai", AssetsLoader.MaJiangRes.sound["daopai"] as AudioClip);
        AnimationMusicClip.Add("chumj", AssetsLoader.MaJiangRes.sound["majiangjichumajiang"] as AudioClip);
        AnimationMusicClip.Add("xipai", AssetsLoader.MaJiangRes.sound["最后推牌进麻将机"] as AudioClip);
        AnimationMusicClip.Add("fanpai1", AssetsLoader.MaJiangRes.sound["majiangfanpai1"] as AudioClip);
        AnimationMusicClip.Add("fanpai2", AssetsLoader.MaJiangRes.sound["majiangfanpai2"] as AudioClip);
        AnimationMusicClip.Add("touzi", AssetsLoader.MaJiangRes.sound["sezi"] as AudioClip);

        AnimationMusicClip.Add("huyuanquan", AssetsLoader.MaJiangRes.sound["胡牌动作1"] as AudioClip);
        AnimationMusicClip.Add("huxiayu", AssetsLoader.MaJiangRes.sound["胡牌动作下雨"] as AudioClip);
        AnimationMusicClip.Add("hujiguang", AssetsLoader.MaJiangRes.sound["胡牌动作激光"] as AudioClip);

        AnimationMusicClip.Add("dianpao", AssetsLoader.MaJiangRes.sound["dianpao"] as AudioClip);
        AnimationMusicClip.Add("chipenggang", AssetsLoader.MaJiangRes.sound["吃碰杠特写"] as AudioClip);
        AnimationMusicClip.Add("mjpengzhuang", AssetsLoader.MaJiangRes.sound["maijiangpengpai"] as AudioClip);
        AnimationMusicClip.Add("mopaitexie", AssetsLoader.MaJiangRes.sound["摸牌特写"] as AudioClip);

        #endregion

        #region  小提示的声音片段
        //加载小提示音效
        TishiMusicObject = GameObject.Find("TishiSound");
        // Six hint clips for the TishiSound object.
        TishiMusicClip = new Dictionary<string, AudioClip>();
        TishiMusicClip.Add("mocha", AssetsLoader.MaJiangRes.sound["mocha"] as AudioClip);
        TishiMusicClip.Add("mopai", AssetsLoader.MaJiangRes.sound["mopai"] as AudioClip);
        TishiMusicClip.Add("hutishi", AssetsLoader.MaJiangRes.sound["hutishi"] as AudioClip);
        TishiMusicClip.Add("chipenggangtishi", AssetsLoader.MaJiangRes.sound["吃碰杠提示"] as AudioClip);
        TishiMusicClip.Add("chipenggangdaopai", AssetsLoader.MaJiangRes.sound["吃碰杠牌"] as AudioClip);
        TishiMusicClip.Add("tinghu", AssetsLoader.MaJiangRes.sound["tinghutexiao"] as AudioClip);
        #endregion

        #region  人声片段
        //加载人声音频片段
        HumanSoundObject = GameObject.Find("HumanSound");
        HumanSoundClip = new Dictionary<string, AudioClip>();
        // i and j each run over 0 and 1. The inner k loop runs 0 to 1 for tile and action sounds,
        // and a second k loop runs 0 to 2 for hu and zimo. The total is 2×(34+7)+3×2 = 88 keys per
        // (i, j) pair, 352 across all four pairs, and 358 with the six fensui clips.
        for (int i = 0; i <= 1; i++)
        {
            for (int j = 0; j <= 1; j++)
            {
                for (int k = 0; k <= 1; k++)
                {
                    //循环次数= 顺序＋刻字＋筒子＋风字＋胡牌人数目      = >17 + 33 + 33 + 8 + 2；
                    string sound;
                    // The for statement has no increment part. The body advances s: 17–25 then a
                    // jump to 33, 33–41 then a jump to 49, 49–57 then a jump to 65, 65–68 then a
                    // jump to 81, and finally 81–83. At 84 the loop exits. That is 34 values of s
                    // per (i, j, k).
                    for (int s = 17; s <= 83; )
                    {
                        // The key has the form "i_j_s_k". For example, i=1, j=0, s=33 and k=1 give
                        // "1_0_33_1". Each key is both the asset name and the stored key.
                        sound = i + "_" + j + "_" + s + "_" + k;//sexType _idx+turnIdx;
                        HumanSoundClip.Add(sound, AssetsLoader.MaJiangRes.sound[sound] as AudioClip);
                        //切换到==>筒
                        if (s == 25 || s == 41 || s == 57)
                        {
                            s += 8;
                        }
                        //切换到==>东
                        else if (s == 68)
                        {
                            s += 13;
                        }
                        else
                        {
                            s++;
                        }
                    }

                    // Seven action keys per (i, j, k), such as "0_1_peng_0". With k up to 1, that
                    // is 14 per (i, j).
                    sound = i + "_" + j + "_" + "chi" + "_" + k;
                    HumanSoundClip.Add(sound, AssetsLoader.MaJiangRes.sound[sound] as AudioClip);
                    sound = i + "_" + j + "_" + "peng" + "_" + k;
                    HumanSoundClip.Add(sound, AssetsLoader.MaJiangRes.sound[sound] as AudioClip);
                    sound = i + "_" + j + "_" + "gang" + "_" + k;
                    HumanSoundClip.Add(sound, AssetsLoader.MaJiangRes.sound[sound] as AudioClip);
                    sound = i + "_" + j + "_" + "ting" + "_" + k;
                    HumanSoundClip.Add(sound, AssetsLoader.MaJiangRes.sound[sound] as AudioClip);
                    sound = i + "_" + j + "_" + "kting" + "_" + k;
                    HumanSoundClip.Add(sound, AssetsLoader.MaJiangRes.sound[sound] as AudioClip);
                    sound = i + "_" + j + "_" + "ktag" + "_" + k;
                    HumanSoundClip.Add(sound, AssetsLoader.MaJiangRes.sound[sound] as AudioClip);
                    sound = i + "_" + j + "_" + "buhua" + "_" + k;
                    HumanSoundClip.Add(sound, AssetsLoader.MaJiangRes.sound[sound] as AudioClip);
                }

                for (int k = 0; k <= 2; k++)
                {
                    // hu and zimo get three variants, with k from 0 to 2, where every other sound
                    // gets two.
                    string sound = i + "_" + j + "_" + "hu" + "_" + k;
                    HumanSoundClip.Add(sound, AssetsLoader.MaJiangRes.sound[sound] as AudioClip);
                    sound = i + "_" + j + "_" + "zimo" + "_" + k;
                    HumanSoundClip.Add(sound, AssetsLoader.MaJiangRes.sound[sound] as AudioClip);
                }
            }
        }


        // The fensui keys carry no i_j prefix, only a trailing 0 or 1.
        HumanSoundClip.Add("fensui_chi_1", AssetsLoader.MaJiangRes.sound["fensui_chi_1"] as AudioClip);
        HumanSoundClip.Add("fensui_chi_0", AssetsLoader.MaJiangRes.sound["fensui_chi_0"] as AudioClip);
        HumanSoundClip.Add("fensui_gang_0", AssetsLoader.MaJiangRes.sound["fensui_gang_0"] as AudioClip);
        HumanSoundClip.Add("fensui_gang_1", AssetsLoader.MaJiangRes.sound["fensui_gang_1"] as AudioClip);
        HumanSoundClip.Add("fensui_peng_1", AssetsLoader.MaJiangRes.sound["fensui_peng_1"] as AudioClip);
        HumanSoundClip.Add("fensui_peng_0", AssetsLoader.MaJiangRes.sound["fensui_peng_0"] as AudioClip);

        #endregion

        #region  牌碰撞的声音片段
        //加载牌碰撞的声音片段
        CardAudio = new Dictionary<string, AudioClip>();
        // "up" and "down" are short keys for the two tile bounce sounds.
        CardAudio.Add("majiangxuanze", AssetsLoader.MaJiangRes.sound["majiangxuanze"] as AudioClip);
        CardAudio.Add("up", AssetsLoader.MaJiangRes.sound["tanqimajiang"] as AudioClip);
        CardAudio.Add("down", AssetsLoader.MaJiangRes.sound["tanxiamajiang"] as AudioClip);
        #endregion

        #region  读计时器的声音片段
        //加载读秒时音效
        Timer = new Dictionary<string, AudioClip>();
        // The countdown clips are looked up with these keys and played through the TimeSound
        // object.
        TimeSound = GameObject.Find("TimeSound");
        Timer.Add("daojishi1", AssetsLoader.MaJiangRes.sound["daojishi1"] as AudioClip);
        Timer.Add("daojishi4", AssetsLoader.MaJiangRes.sound["daojishi4"] as AudioClip);
        #endregion

        #endregion

        #region  摄像机效果类加载
        // TexiaoCamera must exist and carry a CameraEffect component. GetComponent returns null
        // otherwise, and the field stays null.
        cameraEffect = GameObject.Find("TexiaoCamera").GetComponent<CameraEffect>();
        #endregion

        #region  呢称颜色
        NickNameColor = new Dictionary<string, Color>();
        // The three-argument Color constructor sets alpha to 1. The keys use the same four colour
        // names as PlayColor.
        NickNameColor.Add("red", new Color(1, 0.68235294117647f, 0.52549019607843f));
        NickNameColor.Add("yellow", new Color(0.78039215686275f, 0.65098039215686f, 0.38431372549020f));
        NickNameColor.Add("blue", new Color(0.41176470588235f, 0.76078431372549f, 0.90588235294118f));
        NickNameColor.Add("green", new Color(0.63529411764706f, 0.78039215686275f, 0.38431372549020f));
        #endregion

        #region  初始化自由拿牌
        // Each seat's counter starts at 1, not 0.
        QiPaiSelfNum = 1;
        QiPaiRightNum = 1;
        QiPaiLeftNum = 1;
        QiPaiDmNum = 1;

        // Only the right, left and opposite seats get a move parent.
        RightMoveParent = GameObject.Find("RightMoveParent");
        LeftMoveParent = GameObject.Find("LeftMoveParent");
        DmMoveParent = GameObject.Find("DmMoveParent");

        #endregion

        #region  多选提示物体
        DuoXuan = new Dictionary<string, GameObject>();
        GameObject[] duoxuan = GameObject.FindGameObjectsWithTag("duoxuan");
        foreach (GameObject obj in duoxuan)
        {
            // Each duoxuan object is hidden before it is stored and is later reached only through
            // DuoXuan.
            obj.active = false;
            DuoXuan.Add(obj.name, obj);
        }
        #endregion

        #region  暗杠碰在一起的牌
        // Both lists start empty on every Init.
        TheSameMjs = new List<GameObject>();
        NearMjs = new List<GameObject>();
        #endregion

        #region  摩擦力
        // The friction material is loaded here for the tiles' colliders.
        Frictionforce = AssetsLoader.MaJiangRes.materials["mjfriction force"] as PhysicMaterial;
        #endregion

        #region   赛玩家对象创建
        ///<summary>
        /// 创建一圈赛的玩家对象进入处理
        /// </summary>
        if (GlobalClass.IsYiQuanSai == true)
        {
            if (GlobalClass.IsReconnect == false)
            {
                // Shows the local player first, then the right, opposite and left seats. This runs
                // only on a fresh entry, matching the InitYiQuanUsers call earlier.
                DisPlayerInfo(GlobalClass.CurrentPlayer);
                DisPlayerInfo(RightPlayer);
                DisPlayerInfo(DmPlayer);
                DisPlayerInfo(LeftPlayer);
            }


            // The info prefab is instantiated before the lookups that follow. yqs_jushu is found
            // and then hidden without a null check, so it must exist and be active.
            YiquanInfoObject = (GameObject)Instantiate(AssetsLoader.MaJiangRes.prefab["yqs_informations"] as GameObject);
            LianNum = GameObject.Find("yqs_jushu");
            LianNum.active = false;
            yqs_jushunum = GameObject.Find("yqs_jushunum");
            yqs_dangqianwanjia = GameObject.Find("yqs_dangqianwanjia");
            GameObject yiquanRoomBeiLv = GameObject.Find("yqs_roombeilv");
            if (yiquanRoomBeiLv != null)
            {
                // The base stake from ConfigData is shown as the text of this sprite. The null
                // check skips this step if the object is missing.
                yiquanRoomBeiLv.GetComponent<SpriteText>().Text = GlobalClass.ConfigData.diZhu.ToString();
                yiquanRoomBeiLv.active = true;
            }
        }
        #endregion

        #region  销毁片段
        // The destroy clip is loaded from the animation table.
        DestoryClip = AssetsLoader.MaJiangRes.animations["deatroy"] as AnimationClip;
        #endregion

        #region 需要移动到下一局的对象

        // The deal parent is found by name. The region title marks it as one of the objects that
        // carry over to the next hand.
        FaPaiParent = GameObject.Find("FaPaiParent");
        #endregion

        #region  是否进入房间创建角色

        // Starts ShowHands only once. The flag is cleared right after starting it, so a later Init
        // does not start a second coroutine.
        if (IsFirstMatch == true)
        {
            this.StartCoroutine(ShowHands());
            IsFirstMatch = false;
        }
        #endregion

        #region  添加理牌比较类

        //添加提示胡牌 对象们
        GangNum = 0;
        // Resets the gang count and clears the hu-tip objects and tiles.
        HuPaiTipOjbect = new List<GameObject>();
        HuListTip = new List<MaJiang>();

        #endregion

        #region  加载大胡预制体
        // Three prefabs are stored here but not instantiated.
        DaHu = AssetsLoader.MaJiangRes.prefab["MJ_dahus"] as GameObject;
        ZheZhao = AssetsLoader.MaJiangRes.prefab["zhezhao"] as GameObject;
        FaPaiZheZhao = AssetsLoader.MaJiangRes.prefab["zhezhao2"] as GameObject;
        #endregion

        #region  加载说话时间线预制体
        Timeline1 = AssetsLoader.MaJiangRes.prefab["TimeLine"];
        #endregion

        #region  可出状态Kouting状态初始化
        // Two parallel arrays with one slot per seat, four in all, both starting false or 0.
        KouTingHelp2 = new bool[4] { false, false, false, false };
        KouTingHelp = new byte[4] { 0, 0, 0, 0 };
        #endregion

        #region  加载游戏状态
        // Every Init returns the game to Waiting with empty enter and leave queues.
        gameStatus = GameStatus.Waiting;
        UserLeaveList = new List<object>();
        UserEnterList = new List<object>();
        #endregion

        #region  音效设置
        // Runs after all sound objects and clip tables above exist.
        GetGameSetting();
        #endregion

        #region  公告
        DZMJ_announcementView = new AnnouncementView(PublicSkin);
        #endregion

        #region  发牌循环动画对象
        // Only the renderer is turned off. The object stays active, so Find can still locate it
        // later.
        GameObject.Find("System_action").renderer.enabled = false;

        #endregion

        #region  聊天

        //调用预制体
        Instantiate(ChatPrefab);
        //聊天界面
        for (int i = 0; i < 4; i++)
        {
            // ChatQiPao is not created in this method, so it must already have at least four
            // slots. Each of chatbox_0 to chatbox_3 is found while active and then hidden with its
            // children.
            ChatQiPao[i] = GameObject.Find("chatbox_" + i) as GameObject;
            ChatQiPao[i].SetActiveRecursively(false);
        }
        #endregion
    }

}
