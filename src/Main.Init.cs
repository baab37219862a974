/*
 * Sets up the starting state of the game table in one pass. Init creates the per-seat player
 * records, lists and dictionaries, finds scene objects by name or tag and files them under their
 * object names, and loads textures, prefabs, animation clips and audio clips from AssetsLoader
 * into string-keyed dictionaries that the rest of Main reads by key. Saved table, tile-back and
 * border choices are restored from PlayerPrefs, and defaults are written back when a value is
 * absent or has the wrong number of fields. Flags on GlobalClass choose between the YiQuanSai
 * layout and the normal or match-room room text. Scene lookups run before the matching objects are
 * deactivated, because Unity's Find calls skip inactive objects, and most collections are filled
 * with Dictionary.Add, so a repeated name or key throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;
using Object = UnityEngine.Object;

public partial class Main : GameParent
{
    /// <summary>
    /// Allocates every collection the table logic reads and instantiates several prefabs. A second
    /// call on the same instance replaces those collections and creates the prefab instances again.
    /// </summary>
    void Init()
    {
        // The three seat records are fresh objects on each call. The YiQuanSai block near the end
        // passes these same instances to DisPlayerInfo, so they have to be created before that
        // point.
        LeftPlayer = new UserInfo();
        RightPlayer = new UserInfo();
        DmPlayer = new UserInfo();
        PropObjList = new List<GameObject>();
        UIwindows.ShowUserInfo = true;
        // Four voice slots are created, and the loop below sets each of them to 未初始化 explicitly.
        YuYinShound = new HuMenSoundEnum[4];
        Rand=new Random();
        for (int i = 0; i < 4; i++)
        {
            YuYinShound[i] = HuMenSoundEnum.未初始化;
        }
        // GameObject.Find returns only active objects, so the button is looked up first and hidden
        // afterwards. Swapping the two lines would leave TuoGuangButton null, and the hide line
        // would then throw.
        TuoGuangButton = GameObject.Find("tuoguan_button");
        TuoGuangButton.active = false;
        // The second argument is computed from Screen.height at the moment Init runs, so it does
        // not follow later resolution changes. On a 768-pixel-tall screen it is 768 - 268 = 500.
        PublicChat = new PublicGameChat( 0, Screen.height - 268, 403, 181,this);
        ChatSkin = AssetsLoader.MaJiangRes.guiskin["MJChatSkin"] as GUISkin;
        // The same msyh font object is written into three skins. The skins are shared asset
        // objects, so every other holder of those skins sees the new font as well.
        ChatSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font; 
        Myskin = AssetsLoader.CoomonRes.GUISkin["MJGUISkin"] as GUISkin;
        Myskin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        PublicSkin = AssetsLoader.LoadingRes.GUIskin["HallSkin"] as GUISkin;
        PublicSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        RightItems = new ShowRightItems(this);
        //初始化比赛等级
        if (GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            // Only match rooms get a GameRank. In other rooms gameRank is not assigned here, so
            // code that uses it has to check the room type or test for null first.
            gameRank = new GameRank(this,ChatSkin);
        }


        //添加游戏内（比赛宝箱）邀请界面
        GameInvateShow = new GameInvate(this, AssetsLoader.CoomonRes.GUISkin["YaoQingGUISkin"] as GUISkin);
        //添加游戏内（比赛宝箱）邀请界面
        LaBaInvateShow = new LaBaInvate(this, AssetsLoader.CoomonRes.GUISkin["YaoQingGUISkin"] as GUISkin);
        // These four hand-parent dictionaries start empty, and Init puts nothing into them.
        SelfHandParent = new Dictionary<string, GameObject>();
        DmHandParent = new Dictionary<string, GameObject>();
        RightHandParent = new Dictionary<string, GameObject>();
        LeftHandParent = new Dictionary<string, GameObject>();
        Common.Log("kaishichushihua1");
        PlayerInfoObject = new Dictionary<string, GameObject>();
        // GetComponentsInChildren returns the named root as well as every descendant. By default
        // it skips inactive children, so each information_float panel has to be active now. If any
        // of the four names is absent, Find returns null and the call on it throws.
        Transform[] SelfInfoContent = GameObject.Find("information_float0").GetComponentsInChildren<Transform>();
        Transform[] RightInfoContent = GameObject.Find("information_float1").GetComponentsInChildren<Transform>();
        Transform[] DmInfoContent = GameObject.Find("information_float2").GetComponentsInChildren<Transform>();
        Transform[] LeftInfoContent = GameObject.Find("information_float3").GetComponentsInChildren<Transform>();
        // All four panels go into one dictionary keyed by object name. Every child name, roots
        // included, must therefore be unique across the four panels; a repeated name makes Add
        // throw ArgumentException, which stops Init partway.
        foreach (var item in SelfInfoContent)
        {
            PlayerInfoObject.Add(item.gameObject.name, item.gameObject);
        }
        foreach (var item in RightInfoContent)
        {
            PlayerInfoObject.Add(item.gameObject.name, item.gameObject);
        }
        foreach (var item in DmInfoContent)
        {
            PlayerInfoObject.Add(item.gameObject.name, item.gameObject);
        }
        foreach (var item in LeftInfoContent)
        {
            PlayerInfoObject.Add(item.gameObject.name, item.gameObject);
        }
        // The logged count is the number of objects collected from the four panels, with each
        // panel root counted once.
        Common.Log("保存的物体一共有:" + PlayerInfoObject.Count);
        MainCam = GameObject.Find("Main Camera");
        // GetComponent returns null when the camera has no MotionBlur, and setting enabled would
        // then throw. The object named Main Camera therefore has to carry that component.
        MainCam.GetComponent<MotionBlur>().enabled = false;
        CameraPos = new Dictionary<string, Vector3>();
        CameraRotate = new Dictionary<string, Quaternion>();
        // Quaternion is a struct, so each Add stores a copy of Qua. Reusing one variable and
        // changing its eulerAngles between Adds leaves the earlier entries untouched. Positions
        // and rotations live under separate keys that must be paired by the reader, for example
        // LeftPos1 with LeftRotate1. The first pair is not symmetric: CurrPos1 goes with
        // CurrNearRotate1.
        Quaternion Qua = new Quaternion();
        CameraPos.Add("CurrPos1", new Vector3(-5.639f, 44f, -41.4585f));
        Qua.eulerAngles = new Vector3(61.12358f, 0, 0);
        CameraRotate.Add("CurrNearRotate1", Qua);
        CameraPos.Add("RightPos1", new Vector3(14f, 50f, -27f));
        Qua.eulerAngles = new Vector3(53.44009f, 6.000001f, 0f);
        CameraRotate.Add("RightRotate1", Qua);
        CameraPos.Add("DmPos1", new Vector3(-0.5f, 37f, 1f));
        Qua.eulerAngles = new Vector3(61.21833f, 0f, 0f);
        CameraRotate.Add("DmRotate1", Qua);
        CameraPos.Add("LeftPos1", new Vector3(-14f, 50f, -27f));
        Qua.eulerAngles = new Vector3(61.1235f, 0f, 0f);
        CameraRotate.Add("LeftRotate1", Qua);

        // HongDianPos sits far closer to the table than NormalPos (y 14.3 against 66.85, z -12.08
        // against -54.55) at the same 53.44° pitch.
        CameraPos.Add("HongDianPos", new Vector3(0f, 14.31694f, -12.07934f));
        Qua.eulerAngles = new Vector3(53.44f, 0f, 0f);
        CameraRotate.Add("HongDianRotate", Qua);


        CameraPos.Add("NormalPos", new Vector3(0, 66.85f, -54.55f));
        Qua.eulerAngles = new Vector3(53.44f, 0, 0);
        CameraRotate.Add("NormalRotate", Qua);

        // FarPos is higher and further back than NormalPos (y 100, z -100) and uses a shallower
        // 48° pitch.
        CameraPos.Add("FarPos", new Vector3(0, 100.00f, -100f));   //正常镜头拉伸
        Qua.eulerAngles = new Vector3(48f, 0, 0);
        CameraRotate.Add("FarRotate", Qua);  //正常镜头拉伸



        // _TuoGuanPrefab holds the prefab asset itself, as EndCollider and DaHu do further down;
        // Init instantiates none of them.
        _TuoGuanPrefab = AssetsLoader.MaJiangRes.prefab["tuoguans"];
        MJ_Table = GameObject.Find("MJ_Table");
        ZhezhaoTexture = new Dictionary<string, Texture>();
        Texture_MaJiang = new Dictionary<string, Texture>();
        // i takes the values 16, 32, 48, 64 and 80. Values 16, 32 and 48 get faces 1–9, 64 gets
        // 1–4, and 80 gets 1–3, so the keys run 16_1…16_9, 32_1…32_9, 48_1…48_9, 64_1…64_4 and
        // 80_1…80_3, which is 34 faces in all. Each face also gets a second key with _n appended,
        // so there are 68 entries, and every one is read from MaJiangRes.images under the same
        // key.
        for (int i = 16; i <= 80; i += 16)
        {
            if (i == 64)
            {
                for (int j = 1; j <= 4; j++)
                {
                    string Index = i.ToString() + "_" + j.ToString();
                    string IndexShadow = Index + "_n";
                    Texture_MaJiang.Add(Index, AssetsLoader.MaJiangRes.images[Index] as Texture);
                    Texture_MaJiang.Add(IndexShadow, AssetsLoader.MaJiangRes.images[IndexShadow] as Texture);
                }
            }
            else if (i == 80)
            {
                for (int j = 1; j <= 3; j++)
                {

                    string Index = i.ToString() + "_" + j.ToString();
                    string IndexShadow = Index + "_n";
                    Texture_MaJiang.Add(Index, AssetsLoader.MaJiangRes.images[Index] as Texture);
                    Texture_MaJiang.Add(IndexShadow, AssetsLoader.MaJiangRes.images[IndexShadow] as Texture);
                }
            }
            else
            {
                for (int j = 1; j <= 9; j++)
                {
                    string Index = i.ToString() + "_" + j.ToString();
                    string IndexShadow = Index + "_n";
                    Texture_MaJiang.Add(Index, AssetsLoader.MaJiangRes.images[Index] as Texture);
                    Texture_MaJiang.Add(IndexShadow, AssetsLoader.MaJiangRes.images[IndexShadow] as Texture);
                }
            }
        }


        // The keys drop the trailing s of the asset names. For example, information_red reads the
        // image information_reds, and the same holds for yellow, blue and green.
        PlayColor = new Dictionary<string, Texture>();
        PlayColor.Add("information_red", AssetsLoader.MaJiangRes.images["information_reds"] as Texture);
        PlayColor.Add("information_yellow", AssetsLoader.MaJiangRes.images["information_yellows"] as Texture);
        PlayColor.Add("information_blue", AssetsLoader.MaJiangRes.images["information_blues"] as Texture);
        PlayColor.Add("information_green", AssetsLoader.MaJiangRes.images["information_greens"] as Texture);
        anclip = AssetsLoader.MaJiangRes.animations["smj_rotate"] as AnimationClip;
        // These nine keys are the only desk names the desktexture preference below can resolve. If
        // a saved first field is outside this list, the Desk_Textures lookup there throws
        // KeyNotFoundException.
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

        Desk_Bians = new Dictionary<string, Texture>();
        // Border textures come from the spare1 group rather than images. The deskbian preference
        // below has to name one of these four keys.
        Desk_Bians.Add("table_bian1", AssetsLoader.MaJiangRes.spare1["table_bian1"] as Texture);
        Desk_Bians.Add("table_bian2", AssetsLoader.MaJiangRes.spare1["table_bian2"] as Texture);
        Desk_Bians.Add("table_bian3", AssetsLoader.MaJiangRes.spare1["table_bian3"] as Texture);
        Desk_Bians.Add("table_bian4", AssetsLoader.MaJiangRes.spare1["table_bian4"] as Texture);
        //花彩
        DaHu_Textures = new Dictionary<string, Texture>();
        DaHu_Textures.Add("long_mask", AssetsLoader.MaJiangRes.images["longmask"] as Texture);
        DaHu_Textures.Add("long", AssetsLoader.MaJiangRes.images["long"] as Texture);
        DaHu_Textures.Add("feng_mask", AssetsLoader.MaJiangRes.images["fengmask"] as Texture);
        DaHu_Textures.Add("feng", AssetsLoader.MaJiangRes.images["feng"] as Texture);

        //背面图片
        Mj_Textures = new Dictionary<string, Texture>();
        // Tile-back textures are keyed by the same names that the mjbacktexture preference stores
        // in its first field. There are twelve accepted names.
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

        ExpLevel_Textures = new Dictionary<string, Texture>();
        // Level images are keyed level1 through level10, one to one with the asset names.
        ExpLevel_Textures.Add("level1", AssetsLoader.CoomonRes.images["level1"] as Texture);
        ExpLevel_Textures.Add("level2", AssetsLoader.CoomonRes.images["level2"] as Texture);
        ExpLevel_Textures.Add("level3", AssetsLoader.CoomonRes.images["level3"] as Texture);
        ExpLevel_Textures.Add("level4", AssetsLoader.CoomonRes.images["level4"] as Texture);
        ExpLevel_Textures.Add("level5", AssetsLoader.CoomonRes.images["level5"] as Texture);
        ExpLevel_Textures.Add("level6", AssetsLoader.CoomonRes.images["level6"] as Texture);
        ExpLevel_Textures.Add("level7", AssetsLoader.CoomonRes.images["level7"] as Texture);
        ExpLevel_Textures.Add("level8", AssetsLoader.CoomonRes.images["level8"] as Texture);
        ExpLevel_Textures.Add("level9", AssetsLoader.CoomonRes.images["level9"] as Texture);
        ExpLevel_Textures.Add("level10", AssetsLoader.CoomonRes.images["level10"] as Texture);

        ZimoCamera02 = GameObject.Find("Camera_zimo02");
        ZimoCamera13 = GameObject.Find("Camera_zimo13");
        // EndCollider, OpenDoor and YiquanParticleSystem hold loaded assets, not scene instances.
        EndCollider = AssetsLoader.MaJiangRes.prefab["scalecube_collider"] as GameObject;
        OpenDoor = AssetsLoader.MaJiangRes.animations["openthedoor"] as AnimationClip;

        YiquanParticleSystem = AssetsLoader.MaJiangRes.prefab["gameover"] as GameObject;
        TopRoomInfo = GameObject.Find("Roominformation");
        // The two branches set up different top-of-table displays. The YiQuanSai branch hides
        // Roominformation and builds its own end-screen objects; the other branch writes text into
        // Roominformation_text.
        if (GlobalClass.IsYiQuanSai)
        {
            if (!GlobalClass.IsReconnect)
            {
                // This is skipped on reconnect. The DisPlayerInfo calls further down are skipped
                // under the same condition, so the two steps either both run or both stay off.
                InitYiQuanUsers();
            }
            dicYiQuanSai = new Dictionary<string, GameObject>();
            // The end prefab is instantiated before the tag search because FindGameObjectsWithTag
            // returns only active objects. Its yiquansaiend-tagged pieces are then indexed by name
            // and hidden, and after that dicYiQuanSai is the only route to them.
            Instantiate(AssetsLoader.MaJiangRes.prefab["yiquansaiend1"] as GameObject);
            
            GameObject[] Targets = GameObject.FindGameObjectsWithTag("yiquansaiend");
            foreach (GameObject item in Targets)
            {
                dicYiQuanSai.Add(item.name,item);
                item.gameObject.active = false ;
            }
            Prefab_Feng = new Dictionary<string, GameObject>();
            // The wind prefabs use the keys east, south, west and north, the same base keys as
            // Texture_Feng below.
            Prefab_Feng.Add("east", AssetsLoader.MaJiangRes.prefab["start_dongfengju"] as GameObject);
            Prefab_Feng.Add("south", AssetsLoader.MaJiangRes.prefab["start_nanfengju"] as GameObject);
            Prefab_Feng.Add("west", AssetsLoader.MaJiangRes.prefab["start_xifengju"] as GameObject);
            Prefab_Feng.Add("north", AssetsLoader.MaJiangRes.prefab["start_beifengju"] as GameObject);
            // TopRoomInfo was found earlier while still active. Once it is deactivated here,
            // GameObject.Find can no longer return it.
            TopRoomInfo.SetActive(false);
        }
        else
        {
            // Only this branch checks for null. If there is no Roominformation_text object, the
            // room text step is skipped entirely.
            RoomText = GameObject.Find("Roominformation_text");
            if (RoomText != null)
            {
                if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    // Non-match rooms fill the text through the ChangDeskInfo coroutine, started
                    // with a 0f argument. Match rooms build the text directly and set the font
                    // size to 22.
                    StartCoroutine(ChangDeskInfo(RoomText, 0f));
                }
                else
                {
                    // Level 0 means no rank yet. The rank field shows a dash and the money field
                    // shows a literal 0, and MatchCount and WinMoney are ignored.
                    if (GlobalClass.Level==0)
                    {
                        RoomText.GetComponent<TextMesh>().text="目前排名：——  输赢金币："+0;
                    }
                    else
                    {
                        // Example: Level 3, MatchCount 48 and WinMoney -200 produce 目前排名：3/48
                        // 输赢金币：-200.
                        RoomText.GetComponent<TextMesh>().text = "目前排名：" + GlobalClass.Level + "/" +
                                                             GlobalClass.MatchCount + "  输赢金币：" + GlobalClass.WinMoney;
                    }
                    RoomText.GetComponent<TextMesh>().fontSize = 22;
                }
                // Bold is applied in both room types, after whichever text path ran.
                RoomText.GetComponent<TextMesh>().fontStyle = FontStyle.Bold;//字体设置为粗体
            }
        }

        // Resources.Load reads from a Resources folder, not from the AssetsLoader groups used
        // elsewhere, and it returns null when nothing exists at that path.
        jiesuanjinbi_match = Resources.Load("images/jiesuan_textures/jiesuanjinbi_match") as Texture;  //换成赛币图片

        FanxingPrefab = new Dictionary<string, GameObject>();
        // Each key equals the name of the prefab asset it loads, so a lookup key doubles as the
        // asset name.
        FanxingPrefab.Add("12", AssetsLoader.MaJiangRes.prefab["12"] as GameObject);//大四喜                              
        FanxingPrefab.Add("22", AssetsLoader.MaJiangRes.prefab["22"] as GameObject);//大三元
        FanxingPrefab.Add("32", AssetsLoader.MaJiangRes.prefab["32"] as GameObject);//小四喜
        FanxingPrefab.Add("42", AssetsLoader.MaJiangRes.prefab["42"] as GameObject);//小三元 
        FanxingPrefab.Add("52", AssetsLoader.MaJiangRes.prefab["52"] as GameObject);//清么九
        FanxingPrefab.Add("54", AssetsLoader.MaJiangRes.prefab["54"] as GameObject);//四暗刻
        FanxingPrefab.Add("56", AssetsLoader.MaJiangRes.prefab["56"] as GameObject);//字一色
        FanxingPrefab.Add("58", AssetsLoader.MaJiangRes.prefab["58"] as GameObject);//清龙
        FanxingPrefab.Add("62", AssetsLoader.MaJiangRes.prefab["62"] as GameObject);//混么九
        FanxingPrefab.Add("72", AssetsLoader.MaJiangRes.prefab["72"] as GameObject);//清一色
        FanxingPrefab.Add("82", AssetsLoader.MaJiangRes.prefab["82"] as GameObject);//混一色
        FanxingPrefab.Add("94", AssetsLoader.MaJiangRes.prefab["94"] as GameObject);
        FanxingPrefab.Add("102", AssetsLoader.MaJiangRes.prefab["102"] as GameObject);//七对                           
        FanxingPrefab.Add("112", AssetsLoader.MaJiangRes.prefab["112"] as GameObject);//七星十三烂
        FanxingPrefab.Add("js_pinghu", AssetsLoader.MaJiangRes.prefab["js_pinghu"] as GameObject);//鸣牌平胡
        //用户贴图，根据性别选择
        Texture_UserLogo = new Dictionary<string, Object>();
        // Texture_UserLogo is typed as Dictionary<string, Object> rather than Texture, so readers
        // have to cast the entries themselves.
        Texture_UserLogo.Add("boy", AssetsLoader.MaJiangRes.images["boy"] as Texture);
        Texture_UserLogo.Add("girl", AssetsLoader.MaJiangRes.images["girl"] as Texture);


        //设置风牌图片
        //------黄色风牌图片绑定----------------------------------
        Texture_Feng = new Dictionary<string, Texture>();
        // Each direction gets four variants under one naming scheme: the base key, _red, _ui and
        // _yqs, for example east, east_red, east_ui and east_yqs. That makes 16 entries, and each
        // must have a distinct key or Add throws.
        Texture_Feng.Add("east", AssetsLoader.MaJiangRes.images["btn_east"] as Texture);
        Texture_Feng.Add("south", AssetsLoader.MaJiangRes.images["btn_south"] as Texture);
        Texture_Feng.Add("west", AssetsLoader.MaJiangRes.images["btn_west"] as Texture);
        Texture_Feng.Add("north", AssetsLoader.MaJiangRes.images["btn_north"] as Texture);
       
        //----红色风牌图片绑定-----------------------------------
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
        // The four DrawCall objects and Shaizigai are found by their exact scene names. Find
        // returns null, not an error, when a name is absent or the object is inactive.
        Btn_Feng_0141 = GameObject.Find("DrawCall_0141");
        Btn_Feng_0143 = GameObject.Find("DrawCall_0143");
        Btn_Feng_0145 = GameObject.Find("DrawCall_0145");
        Btn_Feng_0147 = GameObject.Find("DrawCall_0147");
        Shaizigai = GameObject.Find("DrawCall_0286");
        // The tile back is restored from a two-field string of the form name,state. Only the field
        // count is checked. A stored value such as mj_red,7 is used as it is, while any value that
        // does not split into exactly two parts is replaced by mj_orange,4, both in memory and in
        // PlayerPrefs.
        if (PlayerPrefs.HasKey("mjbacktexture"))   //---------------------------------------
        {
            string json = PlayerPrefs.GetString("mjbacktexture");  //麻将反面贴图
            string[] mj = json.Split(',');
            if (mj.Length != 2)
            {
                mj = new string[2];
                mj[0] = "mj_orange";
                mj[1] = "4";
                PlayerPrefs.SetString("mjbacktexture", "mj_orange,4");
            }
            // The first field must be a key of Mj_Textures, or the indexer throws
            // KeyNotFoundException. The second field must be a whole number, or int.Parse throws
            // FormatException.
            Mj_Texture = Mj_Textures[mj[0]];
            Mj_State = int.Parse(mj[1]);
        }
        else
        {
            Mj_Texture = Mj_Textures["mj_orange"];
            Mj_State = 4;
            // On a first run the default is saved using Mj_Texture.name, which is the texture's
            // own asset name. A later run reads that name back as a Mj_Textures key.
            PlayerPrefs.SetString("mjbacktexture", Mj_Texture.name + "," + Mj_State.ToString());   //背面贴图设为默认  
        }
        MyListMajiang = new List<MaJiang>();
        MyOutMJs = new Dictionary<string, GameObject>();
        LeftPlayerOutMJs = new Dictionary<string, GameObject>();
        RightPlayerOutMJs = new Dictionary<string, GameObject>();
        OppositePlayerOutMJs = new Dictionary<string, GameObject>();
        MyPQParent = GameObject.Find("MyPQ");
        DmPQParent = GameObject.Find("DmPQ");
        LeftPQParent = GameObject.Find("LeftPQ");
        RightPQParent = GameObject.Find("RightPQ");
        Mj = AssetsLoader.MaJiangRes.prefab["single_mj"] as GameObject;
        // Both speeds are reset to 4 and 5 on every Init.
        speedPaiQaing = 4f;
        speedShouPaiRotation = 5.0f;
        // Each seat gets its own LanPai dictionary and a parent object found by name. Only the own
        // seat also gets a List<MaJiang> of LanPai tiles.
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
        MySPParent = GameObject.Find("MySP");
        DmSPParent = GameObject.Find("DmSP");
        LeftSPParent = GameObject.Find("LeftSP");
        RightSPParent = GameObject.Find("RightSP");
        // All step flags start false, so no animation step is marked as reached when the table is
        // set up.
        SpDhStep1 = false;
        SpDhStep2 = false;
        SpDhStep3 = false;
        SpDhStep4 = false;
        IsPlayPaiQaingstep1 = false;
        IsPlayPaiQaingstep2 = false;
        IsPlayShopPai = false;
        DicPaiQaing = new Dictionary<int, List<GameObject>>();
        Tempfanxings = new Dictionary<string, GameObject>();
        MyPaiQiang = new List<GameObject>();

        LeftPaiQiang = new List<GameObject>();

        RightPaiQiang = new List<GameObject>();

        DmPaiQiang = new List<GameObject>();

        MyShouPai = new List<GameObject>();
        LeftShouPai = new List<GameObject>();
        RightShouPai = new List<GameObject>();
        DmShouPai = new List<GameObject>();
        PaiDianEndPos = Vector3.zero;        
        UserMoney = new Dictionary<string, GameObject>();
        // FindGameObjectsWithTag returns only active objects, so any MoneyNum label that is
        // inactive now never enters UserMoney. Entries are keyed by object name, and a duplicate
        // name throws.
        GameObject[] ArrayMoney = GameObject.FindGameObjectsWithTag("MoneyNum");
        foreach (GameObject GoMoney in ArrayMoney)
        {
            UserMoney.Add(GoMoney.name, GoMoney);
        }
        NickName = new Dictionary<string, GameObject>();
        // ArrayMoney is reused as a scratch array for the NickName and LanPai_Button searches.
        // After this line it no longer holds the money objects.
        ArrayMoney = GameObject.FindGameObjectsWithTag("NickName");
        foreach (GameObject GoNickName in ArrayMoney)
        {
            NickName.Add(GoNickName.name, GoNickName);
        }
        // Instantiate gives the copy a (Clone) suffix, so it is renamed to piaoting_button so that
        // lookups by that exact name find it.
        GameObject piao_ting_Prefab = (GameObject)Instantiate(AssetsLoader.MaJiangRes.prefab["piaotingbutton"]);
        piao_ting_Prefab.name = "piaoting_button";
        Button_LanPai = new Dictionary<string, GameObject>();
        ArrayMoney = GameObject.FindGameObjectsWithTag("LanPai_Button");
        foreach (GameObject GoLanPaiButton in ArrayMoney)
        {
            // Hiding inside the loop is fine, because the array already holds the references. From
            // here on, Button_LanPai is the way to reach these buttons, since Find skips inactive
            // objects.
            GoLanPaiButton.active = false;
            Button_LanPai.Add(GoLanPaiButton.name, GoLanPaiButton);
        }
        //时间倒数
        TimeCount = Instantiate(AssetsLoader.MaJiangRes.prefab["Timer"]) as GameObject;
        // Countdowntimer is added at runtime to the Timer instance, so the prefab does not need to
        // carry it.
        TimeCount.AddComponent<Countdowntimer>();
        PaiQiangNum = 84;
        //通过键保存每个数字
        GeWei = GameObject.Find("jipaiqi_gewei");
        // Both counter objects are found while active and then hidden, in the same order as
        // TuoGuangButton.
        GeWei.active = false;

        ShiWei = GameObject.Find("jipaiqi_shiwei");
        ShiWei.active = false;

        jishuqi = new Texture[10];
        // Images named 0 to 9 are loaded so that jishuqi[d] holds the image for digit d. The
        // empty-string prefix only turns i into a string key.
        for (int i = 0; i < 10; i++)
        {
            jishuqi[i] = AssetsLoader.MaJiangRes.images["" + (i)] as Texture;
        }
        MyHuaPaiList = new List<GameObject>();
        LeftHuaPaiList = new List<GameObject>();
        RightHuaPaiList = new List<GameObject>();
        DmHuaPaiList = new List<GameObject>();
        //结算框                
        JieSuanKuang = new Dictionary<string, GameObject>();
        // Settlement panels are indexed by name first and then hidden. Later code has to reach
        // them through JieSuanKuang.
        GameObject[] BjieSuanKuang = GameObject.FindGameObjectsWithTag("JieSuan");
        foreach (GameObject item in BjieSuanKuang)
        {
            JieSuanKuang.Add(item.name, item);
            item.active = false;
        }
        MyOutPaiParent = GameObject.Find("MyOutPai");
        RightOutPaiParent = GameObject.Find("RightOutPai");
        DmOutPaiParent = GameObject.Find("DmOutPai");
        LeftOutPaiParent = GameObject.Find("LeftOutPai");

        //玩家信息——胡牌、和局、积分、头像等
            PlayerInfo = new Dictionary<string, GameObject>();
            // Every PlayerInfo-tagged object is collected while active. The lookups that follow
            // use the prefixes win_, ping_, loss_, wp_, lp_ and exp_ with the suffixes 0 to 3, so
            // all 24 names must be among the collected objects or the indexer throws
            // KeyNotFoundException.
            GameObject[] playerinfos = GameObject.FindGameObjectsWithTag("PlayerInfo");
            foreach (GameObject item in playerinfos)
            {
                PlayerInfo.Add(item.name, item);
            }
            // customercolor is written as 0–1 components, unlike NickNameColor further down, which
            // divides 0–255 values by 255.
            Color customercolor = new Color(0.172f, 0.752f, 0.6627f, 1.0f);
            Color losscolor = new Color(1.0f, 0.0f, 0.0f);

            //自己的信息
            PlayerInfo["win_0"].gameObject.renderer.material.color = customercolor;
            // renderer.material gives each object its own material instance. Tinting one label
            // therefore does not change other objects that share the original material.
            PlayerInfo["ping_0"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["loss_0"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["wp_0"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["lp_0"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["exp_0"].gameObject.renderer.material.color = customercolor;
            //右边玩家
            PlayerInfo["win_1"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["ping_1"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["loss_1"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["wp_1"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["lp_1"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["exp_1"].gameObject.renderer.material.color = customercolor;
            //对门玩家
            PlayerInfo["win_2"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["ping_2"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["loss_2"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["wp_2"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["lp_2"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["exp_2"].gameObject.renderer.material.color = customercolor;
            //左边玩家
            PlayerInfo["win_3"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["ping_3"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["loss_3"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["wp_3"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["lp_3"].gameObject.renderer.material.color = customercolor;
            PlayerInfo["exp_3"].gameObject.renderer.material.color = customercolor;

            //默认全部隐藏
            foreach (GameObject item in playerinfos)
            {
                // Hiding happens after the color assignments and walks the original array. Each
                // object is already stored in PlayerInfo before it becomes inactive.
                item.active = false;
            }            

        ShanShuoClips = new Dictionary<int, AnimationClip>();
        // The flicker clips are keyed by the integers 0 to 3 in the order red, yellow, blue,
        // green.
        ShanShuoClips.Add(0, AssetsLoader.MaJiangRes.animations["flicker_red"] as AnimationClip);
        ShanShuoClips.Add(1, AssetsLoader.MaJiangRes.animations["flicker_yellow"] as AnimationClip);
        ShanShuoClips.Add(2, AssetsLoader.MaJiangRes.animations["flicker_blue"] as AnimationClip);
        ShanShuoClips.Add(3, AssetsLoader.MaJiangRes.animations["flicker_green"] as AnimationClip);
        LanPaiTiShi= new Dictionary<string, GameObject>();
        Transform ParentObj = GameObject.Find("tx").transform;
        // The loop instantiates zi_tx_0 through zi_tx_43 as inactive children of the tx object,
        // and the switch below gives each index its key. For example, 0 becomes ready, 9 becomes
        // peng and 43 becomes hunyisepiaogang.
        for (int i = 0; i <44; i++)
        {
            GameObject itemObj = Instantiate(AssetsLoader.MaJiangRes.prefab["zi_tx_" + i] as GameObject) as GameObject;
            itemObj.transform.parent = ParentObj;
            itemObj.SetActive(false);
            // An index without a case still produces an inactive instance under tx, because
            // creation happens before the switch. A new prompt therefore needs both a higher loop
            // bound and its own case.
            switch (i)
            {
                case 0:
                    LanPaiTiShi.Add("ready", itemObj);
                    break;
                case 1:
                    LanPaiTiShi.Add("chi", itemObj);
                    break;
                case 2:
                    LanPaiTiShi.Add("dianpao", itemObj);
                    break;
                case 3:
                    LanPaiTiShi.Add("angang", itemObj);
                    break;
                case 4:
                    LanPaiTiShi.Add("hu", itemObj);
                    break;
                case 5:
                    LanPaiTiShi.Add("jiangang", itemObj);
                    break;
                case 6:
                    LanPaiTiShi.Add("kouting", itemObj);
                    break;
                case 7:
                    LanPaiTiShi.Add("koutingangang", itemObj);
                    break;
                case 8:
                    LanPaiTiShi.Add("minggang", itemObj);
                    break;
                case 9:
                    LanPaiTiShi.Add("peng", itemObj);
                    break;
                case 10:
                    LanPaiTiShi.Add("zimo", itemObj);
                    break;
                case 11:
                    LanPaiTiShi.Add("liuju", itemObj);
                    break;
                case 12:  //    没用
                    break;
					case 13:
                    LanPaiTiShi.Add("fx_chi", itemObj);
                    break;
                case 14:
                    LanPaiTiShi.Add("fx_peng", itemObj);
                    break;
                case 15:
                    LanPaiTiShi.Add("fx_gang", itemObj);
                    break;
                case 16:
                    LanPaiTiShi.Add("fx_hu", itemObj);
                    break;
                case 17:   //    没用
                    break;
                case 18:   //    没用
                    break;
                case 19:
                    LanPaiTiShi.Add("piao", itemObj);
                    break;
                case 20:
                    LanPaiTiShi.Add("qingyise", itemObj);
                    break;
                case 21:
                    LanPaiTiShi.Add("hunyise", itemObj);
                    break;
                case 22:
                    LanPaiTiShi.Add("qingyisepiao", itemObj);
                    break;
                case 23:
                    LanPaiTiShi.Add("hunyisepiao", itemObj);
                    break;
                case 24:
                    LanPaiTiShi.Add("qingyisekouting", itemObj);
                    break;
                case 25:
                    LanPaiTiShi.Add("hunyisekouting", itemObj);
                    break;
                case 26:
                    LanPaiTiShi.Add("piaokouting", itemObj);
                    break;
                case 27:
                    LanPaiTiShi.Add("qingyisepiaokouting", itemObj);
                    break;
                case 28:
                    LanPaiTiShi.Add("hunyisepiaokouting", itemObj);
                    break;
                case 29:
                    LanPaiTiShi.Add("qingyisekoutingangang", itemObj);
                    break;
                case 30:
                    LanPaiTiShi.Add("hunyisekoutingangang", itemObj);
                    break;
                case 31:
                    LanPaiTiShi.Add("piaokoutingangang", itemObj);
                    break;
                case 32:
                    LanPaiTiShi.Add("qingyisepiaokoutingangang", itemObj);
                    break;
                case 33:
                    LanPaiTiShi.Add("hunyisepiaokoutingangang", itemObj);
                    break;
                case 34:
                    LanPaiTiShi.Add("qingyiseangang", itemObj);
                    break;
                case 35:
                    LanPaiTiShi.Add("hunyiseangang", itemObj);
                    break;
                case 36:
                    LanPaiTiShi.Add("piaoangang", itemObj);
                    break;
                case 37:
                    LanPaiTiShi.Add("qingyisepiaoangang", itemObj);
                    break;
                case 38:
                    LanPaiTiShi.Add("hunyisepiaoangang", itemObj);
                    break;
                case 39:
                    LanPaiTiShi.Add("qingyisegang", itemObj);
                    break;
                case 40:
                    LanPaiTiShi.Add("hunyisegang", itemObj);
                    break;
                case 41:
                    LanPaiTiShi.Add("piaogang", itemObj);
                    break;
                case 42:
                    LanPaiTiShi.Add("qingyisepiaogang", itemObj);
                    break;
                case 43:
                    LanPaiTiShi.Add("hunyisepiaogang", itemObj);
                    break;
            }
        }
        // The desk preference uses the same name,state format and the same repair rule as the tile
        // back. A malformed value becomes table_green,2, and the first field must be a
        // Desk_Textures key.
        if (PlayerPrefs.HasKey("desktexture"))   //---------------------------------------
        {
            string json = PlayerPrefs.GetString("desktexture");
            string[] desks = json.Split(',');
            if (desks.Length != 2)
            {
                desks = new string[2];
                desks[0] = "table_green";
                desks[1] = "2";
                PlayerPrefs.SetString("desktexture", "table_green,2");
            }
            Desk_Texture = Desk_Textures[desks[0]];
            Desk_State = int.Parse(desks[1]);
        }
        else
        {
            Desk_Texture = Desk_Textures["table_green"];
            Desk_State = 2;
            PlayerPrefs.SetString("desktexture", Desk_Texture.name + "," + Desk_State.ToString());
        }
        // The border preference follows the same pattern and falls back to table_bian1,1. The
        // chosen texture is applied at the end of Init to the instantiated DeskBian table.
        if (PlayerPrefs.HasKey("deskbian"))   //---------------------------------------
        {
            string json = PlayerPrefs.GetString("deskbian");
            string[] bian = json.Split(',');
            if (bian.Length != 2)
            {
                bian = new string[2];
                bian[0] = "table_bian1";
                bian[1] = "1";
                PlayerPrefs.SetString("deskbian", "table_bian1,1");
            }
            DeskBian_Texture = Desk_Bians[bian[0]];
            DeskBian_State = int.Parse(bian[1]);
        }
        else
        {
            DeskBian_Texture = Desk_Bians["table_bian1"];
            DeskBian_State = 1;
            PlayerPrefs.SetString("deskbian", DeskBian_Texture.name + "," + DeskBian_State.ToString());
        }
        //初始化桌布贴图
        DeskObject = new Dictionary<string, GameObject>();
        // Desk_Texture has to be resolved before this loop. Each Table-tagged object is keyed by
        // name, and its mainTexture is replaced only when the current texture has a different
        // name.
        GameObject[] DeskObjects = GameObject.FindGameObjectsWithTag("Table");
        foreach (GameObject item in DeskObjects)
        {
            DeskObject.Add(item.name, item);
            if (item.renderer.material.mainTexture.name != Desk_Texture.name)
            {
                item.renderer.material.mainTexture = Desk_Texture;
            }
        }
        // The four doors are moved to a distance of 12 on each side of the centre: door_0 to z 12,
        // door_1 to x -12, door_2 to z -12 and door_3 to x 12. Their other coordinates are kept,
        // and each gets a y angle of 180. All four names must be among the Table-tagged objects
        // found above.
        DeskObject["door_0"].transform.position = new Vector3(DeskObject["door_0"].transform.position.x, DeskObject["door_0"].transform.position.y, 12f);
        DeskObject["door_0"].transform.rotation = Quaternion.Euler(new Vector3(DeskObject["door_0"].transform.rotation.x, 180, DeskObject["door_0"].transform.rotation.z));    
        DeskObject["door_1"].transform.position = new Vector3(-12f, DeskObject["door_1"].transform.position.y, DeskObject["door_1"].transform.position.z);
        DeskObject["door_1"].transform.rotation = Quaternion.Euler(new Vector3(DeskObject["door_1"].transform.rotation.x, 180, DeskObject["door_1"].transform.rotation.z));    
        DeskObject["door_2"].transform.position = new Vector3(DeskObject["door_2"].transform.position.x, DeskObject["door_2"].transform.position.y, -12f);

        DeskObject["door_2"].transform.rotation = Quaternion.Euler(new Vector3(DeskObject["door_2"].transform.rotation.x, 180, DeskObject["door_2"].transform.rotation.z));
        DeskObject["door_3"].transform.position = new Vector3(12f, DeskObject["door_3"].transform.position.y, DeskObject["door_3"].transform.position.z);
        DeskObject["door_3"].transform.rotation = Quaternion.Euler(new Vector3(DeskObject["door_3"].transform.rotation.x, 180, DeskObject["door_3"].transform.rotation.z));
        // portal_strips takes its rotation values from door_3, which has just been set. This line
        // therefore has to stay after the door_3 lines.
        DeskObject["portal_strips"].transform.rotation = Quaternion.Euler(new Vector3(DeskObject["door_3"].transform.rotation.x, 180, DeskObject["door_3"].transform.rotation.z));

        IsTuoGuanIng=false;
        PlayerLights=new Dictionary<string, GameObject>();        
        // Each player light is hidden and then stored. The dictionary is the only route to them
        // afterwards.
        GameObject[] PlayerLtags = GameObject.FindGameObjectsWithTag("PlayerLights");
        foreach (GameObject item in PlayerLtags)
        {
            item.active = false;
            PlayerLights.Add(item.name, item);
        }
        //女牌手
        WomanFigures = new List<GameObject>();
        XiPaiBox = new Dictionary<string, GameObject>();
        // Shuffle boxes are indexed by name and left active, unlike most of the tagged groups
        // above.
        GameObject[] XiPaiBoxs = GameObject.FindGameObjectsWithTag("XiPaiBox");
        foreach (GameObject item in XiPaiBoxs)
        {
            XiPaiBox.Add(item.name, item);
        }
        XiPaiClip = AssetsLoader.MaJiangRes.animations["xipai"] as AnimationClip;
        //碰杠
        PengGangList = new Dictionary<string, GameObject>();
        //胡
        HuPaiList = new Dictionary<string, GameObject>();
        AllMjInDesk = new List<GameObject>();
        //声音
        //背景音乐

        BGMusicObject = GameObject.Find("BackGroundMusic");
        // The background clips come from two groups: spare2 for most of the music, and sound for
        // liuju and the three camera effects. The keys are the names the table code uses, not the
        // asset names.
        BGClip = new Dictionary<string, AudioClip>();
        BGClip.Add("background1", AssetsLoader.MaJiangRes.spare2["MJ_BG01"] as AudioClip);
        BGClip.Add("background2", AssetsLoader.MaJiangRes.spare2["MJ_BG02"] as AudioClip);
        BGClip.Add("background3", AssetsLoader.MaJiangRes.spare2["MJ_BG03"] as AudioClip);
        BGClip.Add("lost1", AssetsLoader.MaJiangRes.spare2["MJ_lost1"] as AudioClip);
        BGClip.Add("lost2", AssetsLoader.MaJiangRes.spare2["MJ_lost2"] as AudioClip);
        BGClip.Add("liuju", AssetsLoader.MaJiangRes.sound["liuju"] as AudioClip);
        BGClip.Add("tingpai1", AssetsLoader.MaJiangRes.spare2["MJ_Ting1"] as AudioClip);
        BGClip.Add("tingpai2", AssetsLoader.MaJiangRes.spare2["MJ_Ting2"] as AudioClip);
        BGClip.Add("tingpai3", AssetsLoader.MaJiangRes.spare2["MJ_Ting3"] as AudioClip);
        BGClip.Add("win1", AssetsLoader.MaJiangRes.spare2["MJ_Win1"] as AudioClip);
        BGClip.Add("win2", AssetsLoader.MaJiangRes.spare2["MJ_Win2"] as AudioClip);
        BGClip.Add("jintoulajin", AssetsLoader.MaJiangRes.sound["拉近镜头"] as AudioClip);
        BGClip.Add("jintoulikai", AssetsLoader.MaJiangRes.sound["反向拉近镜头"] as AudioClip);
        BGClip.Add("zimojintoutexio", AssetsLoader.MaJiangRes.sound["自摸特效镜头"] as AudioClip);
        LongFengMusicClip=new Dictionary<string, AudioClip>();
        LongFengMusicClip.Add("dahu_feng", AssetsLoader.MaJiangRes.sound["dahu_feng"] as AudioClip);
        LongFengMusicClip.Add("dahu_long", AssetsLoader.MaJiangRes.sound["dahu_long"] as AudioClip);
        //手上的牌（相对麻将碰撞）
        HandOutMJMusicObject = GameObject.Find("HandOutSound");
        HandOutMjClip = new Dictionary<string, AudioClip>();
        // Hand-out sounds are keyed by numbered families: qindapai1–6, zhongdapai and
        // zhongdapai1–4, and dapai1–12. Each key maps to a differently named sound asset.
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
        HandOutMjClip.Add("dapai4", AssetsLoader.MaJiangRes.sound["轻加拖1"] as AudioClip);
        HandOutMjClip.Add("dapai5", AssetsLoader.MaJiangRes.sound["轻加撞"] as AudioClip);
        HandOutMjClip.Add("dapai6", AssetsLoader.MaJiangRes.sound["轻加撞2"] as AudioClip);
        HandOutMjClip.Add("dapai7", AssetsLoader.MaJiangRes.sound["轻打撞拖"] as AudioClip);
        HandOutMjClip.Add("dapai8", AssetsLoader.MaJiangRes.sound["轻拖加撞"] as AudioClip);
        HandOutMjClip.Add("dapai9", AssetsLoader.MaJiangRes.sound["轻撞"] as AudioClip);
        HandOutMjClip.Add("dapai10", AssetsLoader.MaJiangRes.sound["dapai1"] as AudioClip);
        HandOutMjClip.Add("dapai11", AssetsLoader.MaJiangRes.sound["dapai2"] as AudioClip);
        HandOutMjClip.Add("dapai12", AssetsLoader.MaJiangRes.sound["dapai3"] as AudioClip);
        //动画音效（激动人心的隆重特效）
        AnimationMusicObject = GameObject.Find("LanPaiSound");
        // Animation sounds mix the sound and spare2 groups. dianpao, dianpao1 and dianpao2 are
        // three separate keys.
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
        AnimationMusicClip.Add("dianpao1", AssetsLoader.MaJiangRes.spare2["dianpao1"] as AudioClip);
        AnimationMusicClip.Add("dianpao2", AssetsLoader.MaJiangRes.spare2["dianpao2"] as AudioClip);
        AnimationMusicClip.Add("shandian", AssetsLoader.MaJiangRes.spare2["MJ_SD"] as AudioClip);
        TishiMusicObject = GameObject.Find("TishiSound");
        // Prompt sounds all come from the sound group and play through the TishiSound object found
        // just above.
        TishiMusicClip = new Dictionary<string, AudioClip>();
        TishiMusicClip.Add("mocha", AssetsLoader.MaJiangRes.sound["mocha"] as AudioClip);
        TishiMusicClip.Add("mopai", AssetsLoader.MaJiangRes.sound["mopai"] as AudioClip);
        TishiMusicClip.Add("hutishi", AssetsLoader.MaJiangRes.sound["hutishi"] as AudioClip);
        TishiMusicClip.Add("chipenggangtishi", AssetsLoader.MaJiangRes.sound["吃碰杠提示"] as AudioClip);
        TishiMusicClip.Add("chipenggangdaopai", AssetsLoader.MaJiangRes.sound["吃碰杠牌"] as AudioClip);
        TishiMusicClip.Add("tinghu", AssetsLoader.MaJiangRes.sound["tinghutexiao"] as AudioClip);

        HumanSoundObject = GameObject.Find("HumanSound");
        HumanSoundClip = new Dictionary<string, AudioClip>();

        // Voice clips are keyed i_j_X_k, with i, j and k each 0 or 1, which gives eight
        // combinations. Each (i, j, k) combination has 34 numbered keys plus chi, peng, gang,
        // ting, kting and ktag, so 40 keys and 320 in total. hu and zimo add 2 × 3 keys per (i,
        // j), which is 24 more, and the six fensui keys bring HumanSoundClip to 350 entries.
        for (int i = 0; i <= 1; i++)
        {
            for (int j = 0; j <= 1; j++)
            {
                for (int k = 0; k <= 1; k++)
                {
                    string SoundIndex;
                    // manray steps by 1, except at 25, 41 and 57, where it jumps by 8, and at 68,
                    // where it jumps by 13. Traced, it covers 17–25, 33–41, 49–57, 65–68 and
                    // 81–83, and reaching 84 ends the loop. That is 9 + 9 + 9 + 4 + 3 = 34 values,
                    // the same grouping as the face keys in Texture_MaJiang. Example key:
                    // 0_1_33_1.
                    for (int manray = 17; manray <= 83; )
                    {
                        SoundIndex = i + "_" + j + "_" + manray + "_" + k;
                        HumanSoundClip.Add(SoundIndex, AssetsLoader.MaJiangRes.sound[SoundIndex] as AudioClip);
                        // The step is chosen after the clip for the current value has been added.
                        // The values 25, 41, 57 and 68 are therefore loaded themselves before each
                        // jump.
                        if (manray == 25 || manray == 41 || manray == 57)
                        {
                            manray += 8;
                        }
                        else if (manray == 68)
                        {
                            manray += 13;
                        }
                        else
                        {
                            manray += 1;
                        }
                    }
                    // These six action keys share the numbered keys' i, j and k, for example
                    // 1_1_kting_0.
                    SoundIndex = i + "_" + j + "_" + "chi" + "_" + k;
                    HumanSoundClip.Add(SoundIndex, AssetsLoader.MaJiangRes.sound[SoundIndex] as AudioClip);
                    SoundIndex = i + "_" + j + "_" + "peng" + "_" + k;
                    HumanSoundClip.Add(SoundIndex, AssetsLoader.MaJiangRes.sound[SoundIndex] as AudioClip);
                    SoundIndex = i + "_" + j + "_" + "gang" + "_" + k;
                    HumanSoundClip.Add(SoundIndex, AssetsLoader.MaJiangRes.sound[SoundIndex] as AudioClip);
                    SoundIndex = i + "_" + j + "_" + "ting" + "_" + k;
                    HumanSoundClip.Add(SoundIndex, AssetsLoader.MaJiangRes.sound[SoundIndex] as AudioClip);
                    SoundIndex = i + "_" + j + "_" + "kting" + "_" + k;
                    HumanSoundClip.Add(SoundIndex, AssetsLoader.MaJiangRes.sound[SoundIndex] as AudioClip);
                    SoundIndex = i + "_" + j + "_" + "ktag" + "_" + k;
                    HumanSoundClip.Add(SoundIndex, AssetsLoader.MaJiangRes.sound[SoundIndex] as AudioClip);
                }
                // This loop runs once per (i, j), outside the k loop, with sex values 0, 1 and 2.
                // An example key is 1_0_zimo_2.
                for (int sex = 0; sex <= 2; sex++)
                {
                    string SoundIndex;
                    SoundIndex = i + "_" + j + "_" + "hu" + "_" + sex;
                    HumanSoundClip.Add(SoundIndex, AssetsLoader.MaJiangRes.sound[SoundIndex] as AudioClip);
                    SoundIndex = i + "_" + j + "_" + "zimo" + "_" + sex;
                    HumanSoundClip.Add(SoundIndex, AssetsLoader.MaJiangRes.sound[SoundIndex] as AudioClip);
                }
            }
        }
        //碰或者杠的时候放一个粉碎的声音
        HumanSoundClip.Add("fensui_chi_1", AssetsLoader.MaJiangRes.sound["fensui_chi_1"] as AudioClip);
        // The fensui clips use fixed keys outside the i_j pattern, each with a 0 and a 1 variant.
        HumanSoundClip.Add("fensui_chi_0", AssetsLoader.MaJiangRes.sound["fensui_chi_0"] as AudioClip);

        HumanSoundClip.Add("fensui_gang_0", AssetsLoader.MaJiangRes.sound["fensui_gang_0"] as AudioClip);
        HumanSoundClip.Add("fensui_gang_1", AssetsLoader.MaJiangRes.sound["fensui_gang_1"] as AudioClip);

        HumanSoundClip.Add("fensui_peng_1", AssetsLoader.MaJiangRes.sound["fensui_peng_1"] as AudioClip);
        HumanSoundClip.Add("fensui_peng_0", AssetsLoader.MaJiangRes.sound["fensui_peng_0"] as AudioClip);

        CardAudio = new Dictionary<string, AudioClip>();
        CardAudio.Add("majiangxuanze", AssetsLoader.MaJiangRes.sound["majiangxuanze"] as AudioClip);
        CardAudio.Add("up", AssetsLoader.MaJiangRes.sound["tanqimajiang"] as AudioClip);
        CardAudio.Add("down", AssetsLoader.MaJiangRes.sound["tanxiamajiang"] as AudioClip);
        // The countdown clips go in their own dictionary and play through the TimeSound object
        // found on the next line.
        Timer = new Dictionary<string, AudioClip>();
        TimeSound = GameObject.Find("TimeSound");
        Timer.Add("daojishi1", AssetsLoader.MaJiangRes.sound["daojishi1"] as AudioClip);
        Timer.Add("daojishi4", AssetsLoader.MaJiangRes.sound["daojishi4"] as AudioClip);

        // GetComponent<CameraEffect>() is called directly on the Find result. TexiaoCamera
        // therefore has to exist, be active and carry that component.
        cameraEffect = GameObject.Find("TexiaoCamera").GetComponent<CameraEffect>();

        NickNameColor = new Dictionary<string, Color>();
        // Each component is a 0–255 value divided by 255. The float cast avoids integer division,
        // which would make every channel 0 except a full 255/255. For example, 174/255 ≈ 0.682 for
        // the red entry's green channel.
        NickNameColor.Add("red", new Color((float)255 / 255, (float)174 / 255, (float)134 / 255));
        NickNameColor.Add("yellow", new Color((float)199 / 255, (float)166 / 255, (float)98 / 255));
        NickNameColor.Add("blue", new Color((float)105 / 255, (float)194 / 255, (float)231 / 255));
        NickNameColor.Add("green", new Color((float)162 / 255, (float)199 / 255, (float)98 / 255));

        // All four discard counters start at 1, not 0.
        QiPaiSelfNum = 1;
        QiPaiRightNum = 1;
        QiPaiLeftNum = 1;
        QiPaiDmNum = 1;

        //移动部分
        RightMoveParent = GameObject.Find("RightMoveParent"); //中间的父物体
        // The move parents are found for right, left and Dm only; there is none for the own seat.
        LeftMoveParent = GameObject.Find("LeftMoveParent");
        DmMoveParent = GameObject.Find("DmMoveParent");
        DuoXuan = new Dictionary<string, GameObject>();
        // The duoxuan objects are hidden and then stored, so DuoXuan is the only route to them
        // afterwards.
        GameObject[] Duoxuans = GameObject.FindGameObjectsWithTag("duoxuan");
        foreach (GameObject item in Duoxuans)
        {
            item.active = false;
            DuoXuan.Add(item.name, item);
        }
        TheSameMjs = new List<GameObject>();
        NearMjs = new List<GameObject>();
        // Frictionforce is loaded as a PhysicMaterial asset, and no collider in Init is given it.
        Frictionforce = AssetsLoader.MaJiangRes.materials["mjfriction force"] as PhysicMaterial;      
        //一圈赛信息保存
        if (GlobalClass.IsYiQuanSai)
        {
            // This runs only for YiQuanSai games that are not reconnects, in a fixed order: the
            // current player, then right, Dm and left. The last three use the seat records created
            // at the start of Init.
            if (!GlobalClass.IsReconnect)
            {
                DisPlayerInfo(GlobalClass.CurrentPlayer);
                DisPlayerInfo(RightPlayer);
                DisPlayerInfo(DmPlayer);
                DisPlayerInfo(LeftPlayer);
            }
            //一圈赛保存信息
            YiquanInfoObject = Instantiate(AssetsLoader.MaJiangRes.prefab["yqs_informations"] as GameObject) as GameObject;
            // LianNum is found and hidden at once, while yqs_jushunum and yqs_dangqianwanjia stay
            // as found. All of them come from the yqs_informations instance created just before.
            LianNum = GameObject.Find("yqs_jushu");
            LianNum.active = false;
            yqs_jushunum = GameObject.Find("yqs_jushunum");
            yqs_dangqianwanjia = GameObject.Find("yqs_dangqianwanjia");
            GameObject roomBeilvObj = GameObject.Find("yqs_roombeilv");
            // The room label is optional. When it is present, it shows
            // GlobalClass.ConfigData.diZhu and is activated.
            if (roomBeilvObj!=null)
            {
                roomBeilvObj.GetComponent<SpriteText>().Text = GlobalClass.ConfigData.diZhu.ToString();
                roomBeilvObj.active = true;
            }

        }
        //发牌用的牌
        DestoryClip = AssetsLoader.MaJiangRes.animations["deatroy"] as AnimationClip;
        FaPaiParent = GameObject.Find("FaPaiParent");

        // IsFirstMatch is cleared right after ShowHands starts. A later Init on the same instance
        // does not start it again unless something sets the flag back to true.
        if (IsFirstMatch)//表示是回合比赛开始
        {
            StartCoroutine(ShowHands());
            IsFirstMatch = false;
        }
        // The gang count and the hu tip lists are reset on every Init.
        GangNum = 0;
        HuPaiTipOjbect = new List<GameObject>();
        HuListTip = new List<MaJiang>();
        DaHu = AssetsLoader.MaJiangRes.prefab["MJ_dahus"] as GameObject;
        //遮罩
        ZheZhao = AssetsLoader.MaJiangRes.prefab["zhezhao"] as GameObject;
        FaPaiZheZhao = AssetsLoader.MaJiangRes.prefab["zhezhao2"] as GameObject;
        Timeline1 = AssetsLoader.MaJiangRes.prefab["TimeLine"];
        // Both KouTing arrays and haidigang further down are sized 4, like YuYinShound.
        KouTingHelp2 = new bool[4];
        KouTingHelp = new byte[4];
        // gameStatus begins at Waiting, and the enter and leave lists start empty on each Init.
        gameStatus = GameStatus.Waiting;
        UserLeaveList = new List<object>();
        UserEnterList = new List<object>();
        //读取游戏设置（音乐。。）
        GetGameSetting();
        // GetGameSetting is called only after every sound object and clip dictionary above has
        // been set up.
        YBMJ_announcementView = new AnnouncementView(PublicSkin);//专业版公告
        //聊天气泡
        GameObject.Find("System_action").renderer.enabled = false;
        // ChatPrefab is instantiated before the loop below looks up chatbox_0 to chatbox_3 by
        // name.
        Instantiate(ChatPrefab);
      
        // ChatQiPao has to be allocated with at least four slots before Init runs, because this
        // loop only fills it. Each bubble is found while active and then hidden; a missing bubble
        // makes SetActive throw.
        for (int i = 0; i < 4; i++)
        {
            ChatQiPao[i] = GameObject.Find("chatbox_" + i);
            ChatQiPao[i].SetActive(false);
        }
        YeSeObject = new List<GameObject>();
        CanPiaoTing = false;
        //添加房间的任务系统
        RoomTaskInstance = new GameTask(this);

        // haidigang starts with all four entries false.
        haidigang = new bool[4];

        // The scene's bianyuan object is hidden, and a DeskBian instance is created as NewTable on
        // the next line.
        GameObject Bianyuan = GameObject.Find("bianyuan");
        Bianyuan.transform.active = false;
        NewTable = (GameObject)Instantiate(AssetsLoader.MaJiangRes.spare1["DeskBian"] as GameObject);
        // sharedMaterial changes the material itself, so every renderer that uses it shows
        // DeskBian_Texture, not just NewTable.
        NewTable.renderer.sharedMaterial.mainTexture = DeskBian_Texture;

        requestother = string.Empty;
    }
}
