/*
 * Sets up the four seats of a mahjong table and plays its table effects. It assigns each seated
 * user a desk direction, avatar and starting ChouMa, then builds an animated 3D hand per seat and
 * indexes that hand's child objects by name. Purchased props are attached to those indexed bones,
 * so InitYiQuanUsers, then InitHand, then InitProp must run in that order. ClearData resets the
 * per-round tile lists, counters and flags. The coroutines roll the dice, which starts the dealing
 * calls, and show timed win, gang and hint effects that are destroyed after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class Dzmj_Main : GameParent
{
    /// <summary>
    /// Runs once per table setup, before InitHand and InitProp, because both read the DeskDirection
    /// values and the RightPlayer, DmPlayer and LeftPlayer fields set here.
    /// </summary>
    private void InitYiQuanUsers()
    {
        // Every seated player gets the same ChouMa: the chip value of the CircleRoomInfo entry
        // whose uRoomID equals the current room's RoomID. If no entry matches, List.Find returns
        // null and reading chip throws.
        int UserChouMasry = GlobalClass.CircleRoomInfo.Find((item) => { return item.uRoomID == GlobalClass.CurrentRoomInfo.RoomID; }).chip;
        // Empty seats are skipped, so the player field for a seat with no user keeps whatever it
        // held before this call.
        for (int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i++)
        {
            if (GlobalClass.CurrenDeskInfo.UserList[i] == null)
                continue;
            // getPlayerDirection maps a desk index to a direction. The result is stored on the
            // user because InitHand switches on user.DeskDirection rather than on the index.
            DeskDircetion deskDirection = getPlayerDirection(i);
            GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection = deskDirection;
            GlobalClass.CurrenDeskInfo.UserList[i].Head = LogoLoad.GetLogo(GlobalClass.CurrenDeskInfo.UserList[i].LogoName, GlobalClass.CurrenDeskInfo.UserList[i].UserID, GlobalClass.CurrenDeskInfo.UserList[i].Sex);
            // The local player is not stored in a seat field. Its ChouMa goes on
            // GlobalClass.CurrentPlayer, while the other three directions fill RightPlayer,
            // DmPlayer and LeftPlayer.
            switch (deskDirection)
            {
                case DeskDircetion.当前:
                    GlobalClass.CurrentPlayer.ChouMa = UserChouMasry;
                    break;
                case DeskDircetion.右边:
                    RightPlayer = GlobalClass.CurrenDeskInfo.UserList[i];
                    RightPlayer.ChouMa = UserChouMasry;
                    break;
                case DeskDircetion.对面:
                    DmPlayer = GlobalClass.CurrenDeskInfo.UserList[i];
                    DmPlayer.ChouMa = UserChouMasry;
                    break;
                case DeskDircetion.左边:
                    LeftPlayer = GlobalClass.CurrenDeskInfo.UserList[i];
                    LeftPlayer.ChouMa = UserChouMasry;
                    break;
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// Every seat's hand is built through this method, so each one carries a DZMJ_AnimationEvent
    /// component added onto the object that Common.CreateHand returns.
    /// </summary>
    private GameObject InstantiateHand(bool sex, Vector3 vect, Quaternion roto)
    {
        GameObject obj = Common.CreateHand(sex, vect, roto, false);
        obj.AddComponent<DZMJ_AnimationEvent>();

        return obj;
    }

    /// <summary>
    /// Builds one seat's hand. Each case follows the same steps: place and rotate the hand, parent
    /// it under the scene object named "Hand", tag every descendant with the seat tag, then index
    /// the tagged objects by name into that seat's dictionary. Seats use position and Y rotation
    /// pairs on a ring of radius 50 at height 12.5: 当前 is (0,12.5,-50) at 0°, 右边 is (50,…,0) at
    /// 270°, 对面 is (0,…,50) at 180°, and 左边 is (-50,…,0) at 90°.
    /// </summary>
    private void InitHand(UserInfo user)
    {
        // A UserID of -1 marks a seat with no real user, so no hand is created for it.
        if (user.UserID == -1)
            return;
        GameObject[] childHands;
        Quaternion roto = new Quaternion();
        switch (user.DeskDirection)
        {
            case DeskDircetion.当前:
                roto.eulerAngles = new Vector3(0, 0, 0);
                SelfHand = InstantiateHand(user.Sex, new Vector3(0f, 12.5f, -50f), roto);
                SelfHand.name = "SelfHand";
                SelfHand.transform.parent = GameObject.Find("Hand").transform;

                // The tags must be set on all descendants before FindGameObjectsWithTag runs
                // below, because that lookup is what fills SelfHandParent.
                Transform[] find2 = SelfHand.GetComponentsInChildren<Transform>();

                foreach (Transform child in find2)
                {
                    child.gameObject.tag = "selfhand";
                }
                // The dictionary is rebuilt from scratch. When two tagged objects share a name,
                // only the first one returned is kept. FindGameObjectsWithTag only returns active
                // objects.
                SelfHandParent.Clear();
                childHands = GameObject.FindGameObjectsWithTag("selfhand");
                foreach (GameObject tempGo in childHands)
                {
                    if (!SelfHandParent.ContainsKey(tempGo.name))
                    {
                        SelfHandParent.Add(tempGo.name, tempGo);
                    }
                    // The five fingernail objects start hidden and are appended to the shared
                    // WomanFigures list. Every seat appends to this list and nothing here clears
                    // it, so it grows by up to five entries per hand built.
                    if (tempGo.name.Equals("fingernail01") || tempGo.name.Equals("fingernail02") || tempGo.name.Equals("fingernail03") || tempGo.name.Equals("fingernail04") || tempGo.name.Equals("fingernail05"))
                    {
                        tempGo.active = false;
                        WomanFigures.Add(tempGo);
                    }

                }
                // The first hand built for each Sex value stores the sharedMesh of its "mid"
                // child, in RightMesh or RightMesh_Woman. Every hand then has its "mid" mesh set
                // to null. The hand must have a child named "mid", or the dictionary indexer
                // throws KeyNotFoundException.
                if (user.Sex)//true 表示男
                {
                    if (RightMesh == null)
                    {
                        RightMesh = SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                }
                else
                {
                    if (RightMesh_Woman == null)
                    {
                        RightMesh_Woman = SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                }

                // Only the local seat also gets these two left-hand prefabs. Both are parented
                // under "Hand" and start fully inactive.
                LeftHandMan = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["boy_lefthand"] as GameObject);
                LeftHandMan.transform.parent = GameObject.Find("Hand").transform;
                LeftHandMan.SetActiveRecursively(false);

                LeftHandWoman = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["girl_lefthand1"] as GameObject);
                LeftHandWoman.transform.parent = GameObject.Find("Hand").transform;
                LeftHandWoman.SetActiveRecursively(false);
                break;

            case DeskDircetion.右边:
                // The Sex flag decides which set of three insert clips is added. The man set uses
                // names like "right_insertcard01" and the other set uses the "girl_" prefix. Later
                // code can play a clip by the same name it was registered under.
                roto.eulerAngles = new Vector3(0, 270, 0);

                if (user.Sex)//true 表示男
                {
                    RightHand = InstantiateHand(user.Sex, new Vector3(50f, 12.5f, 0f), roto);
                    RightHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["right_insertcard01"] as AnimationClip, "right_insertcard01");
                    RightHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["right_insertcard02"] as AnimationClip, "right_insertcard02");
                    RightHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["right_insertcard03"] as AnimationClip, "right_insertcard03");

                }
                else
                {
                    RightHand = InstantiateHand(user.Sex, new Vector3(50f, 12.5f, 0f), roto);
                    RightHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["girl_right_insertcard01"] as AnimationClip, "girl_right_insertcard01");
                    RightHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["girl_right_insertcard02"] as AnimationClip, "girl_right_insertcard02");
                    RightHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["girl_right_insertcard03"] as AnimationClip, "girl_right_insertcard03");
                }
                RightHand.name = "RightHand";
                
                RightHand.transform.parent = GameObject.Find("Hand").transform;

                // The seat is tagged "righthand". This same tag string is what InitProp searches
                // for when it looks for this seat's "mid" object.
                Transform[] find = RightHand.GetComponentsInChildren<Transform>();

                foreach (Transform child in find)
                {
                    child.gameObject.tag = "righthand";
                }

                // These three clips are shared by both Sex values. The clip suffix depends on the
                // seat: 02 for 右边, 03 for 对面, 04 for 左边.
                RightHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["right_tidycard03"] as AnimationClip, "right_tidycard03");
                RightHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["PushMJ02"] as AnimationClip, "PushMJ02");
                RightHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["pushmjone02"] as AnimationClip, "pushmjone02");

                // The same indexing, fingernail hiding and "mid" mesh caching as the 当前 case, but
                // applied to RightHandParent.
                RightHandParent.Clear();
                childHands = GameObject.FindGameObjectsWithTag("righthand");
                foreach (GameObject tempGo in childHands)
                {
                    if (!RightHandParent.ContainsKey(tempGo.name))
                    {
                        RightHandParent.Add(tempGo.name, tempGo);
                    }
                    if (tempGo.name.Equals("fingernail01") || tempGo.name.Equals("fingernail02") || tempGo.name.Equals("fingernail03") || tempGo.name.Equals("fingernail04") || tempGo.name.Equals("fingernail05"))
                    {

                        tempGo.active = false;
                        WomanFigures.Add(tempGo);
                    }
                }

                if (user.Sex)//true 表示男
                {
                    if (RightMesh == null)
                    {
                        RightMesh = RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                }
                else
                {
                    if (RightMesh_Woman == null)
                    {
                        RightMesh_Woman = RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                }
                break;

            case DeskDircetion.对面:
                // Mirrors the 右边 case with the "dm_" clip names, the "dmhand" tag and
                // DmHandParent.
                roto.eulerAngles = new Vector3(0, 180, 0);

                if (user.Sex)//true 表示男
                {
                    DmHand = InstantiateHand(user.Sex, new Vector3(0f, 12.5f, 50f), roto);
                    DmHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["dm_insertcard01"] as AnimationClip, "dm_insertcard01");
                    DmHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["dm_insertcard02"] as AnimationClip, "dm_insertcard02");
                    DmHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["dm_insertcard03"] as AnimationClip, "dm_insertcard03");
                }
                else
                {
                    DmHand = InstantiateHand(user.Sex, new Vector3(0f, 12.5f, 50f), roto);
                    DmHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["girl_dm_insertcard01"] as AnimationClip, "girl_dm_insertcard01");
                    DmHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["girl_dm_insertcard02"] as AnimationClip, "girl_dm_insertcard02");
                    DmHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["girl_dm_insertcard03"] as AnimationClip, "girl_dm_insertcard03");
                }
                DmHand.name = "DmHand";
                DmHand.transform.parent = GameObject.Find("Hand").transform;
                Transform[] find1 = DmHand.GetComponentsInChildren<Transform>();
                
                foreach (Transform child in find1)
                {
                    child.gameObject.tag = "dmhand";
                }
                DmHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["dm_tidycard03"] as AnimationClip, "dm_tidycard03");
                DmHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["PushMJ03"] as AnimationClip, "PushMJ03");
                DmHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["pushmjone03"] as AnimationClip, "pushmjone03");
                DmHandParent.Clear();
                childHands = GameObject.FindGameObjectsWithTag("dmhand");
                foreach (GameObject tempGo in childHands)
                {
                    if (!DmHandParent.ContainsKey(tempGo.name))
                    {
                        DmHandParent.Add(tempGo.name, tempGo);
                    }
                    if (tempGo.name.Equals("fingernail01") || tempGo.name.Equals("fingernail02") || tempGo.name.Equals("fingernail03") || tempGo.name.Equals("fingernail04") || tempGo.name.Equals("fingernail05"))
                    {
                        tempGo.active = false;
                        WomanFigures.Add(tempGo);
                    }

                }
                if (user.Sex)//true 表示男
                {
                    if (RightMesh == null)
                    {
                        RightMesh = DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                }
                else
                {
                    if (RightMesh_Woman == null)
                    {
                        RightMesh_Woman = DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                }
                break;

            case DeskDircetion.左边:
                // Mirrors the 右边 case with the "left_" clip names, the "lefthand" tag and
                // LeftHandParent.
                roto.eulerAngles = new Vector3(0, 90, 0);

                if (user.Sex)//true 表示男
                {
                    LeftHand = InstantiateHand(user.Sex, new Vector3(-50f, 12.5f, 0f), roto);
                    LeftHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["left_insertcard01"] as AnimationClip, "left_insertcard01");
                    LeftHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["left_insertcard02"] as AnimationClip, "left_insertcard02");
                    LeftHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["left_insertcard03"] as AnimationClip, "left_insertcard03");
                }
                else
                {
                    LeftHand = InstantiateHand(user.Sex, new Vector3(-50f, 12.5f, 0f), roto);
                    LeftHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["girl_left_insertcard01"] as AnimationClip, "girl_left_insertcard01");
                    LeftHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["girl_left_insertcard02"] as AnimationClip, "girl_left_insertcard02");
                    LeftHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["girl_left_insertcard03"] as AnimationClip, "girl_left_insertcard03");
                }
                LeftHand.name = "LeftHand";
                LeftHand.transform.parent = GameObject.Find("Hand").transform;

                Transform[] find3 = LeftHand.GetComponentsInChildren<Transform>();
                
                foreach (Transform child in find3)
                {
                    child.gameObject.tag = "lefthand";
                }
                LeftHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["left_tidycard03"] as AnimationClip, "left_tidycard03");
                LeftHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["PushMJ04"] as AnimationClip, "PushMJ04");
                LeftHand.animation.AddClip(AssetsLoader.MaJiangRes.animations["pushmjone04"] as AnimationClip, "pushmjone04");
                LeftHandParent.Clear();
                childHands = GameObject.FindGameObjectsWithTag("lefthand");
                foreach (GameObject tempGo in childHands)
                {
                    if (!LeftHandParent.ContainsKey(tempGo.name))
                    {
                        LeftHandParent.Add(tempGo.name, tempGo);
                    }
                    if (tempGo.name.Equals("fingernail01") || tempGo.name.Equals("fingernail02") || tempGo.name.Equals("fingernail03") || tempGo.name.Equals("fingernail04") || tempGo.name.Equals("fingernail05"))
                    {
                        tempGo.active = false;
                        WomanFigures.Add(tempGo);
                    }
                }

                if (user.Sex)//true 表示男
                {
                    if (RightMesh == null)
                    {
                        RightMesh = LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                }
                else
                {
                    if (RightMesh_Woman == null)
                    {
                        RightMesh_Woman = LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Applies one purchased prop to a player's hand. It needs the hands from InitHand and the seat
    /// fields from InitYiQuanUsers. Comparing userID against RightPlayer, DmPlayer or LeftPlayer
    /// throws if that field is null when reached.
    /// </summary>
    private void InitProp(int userID, int propID, int propType)
    {
        string pro = string.Empty;
        // The prop's enum name doubles as two keys: the bone name it is attached to in the hand
        // dictionary, and the prefab key in CoomonRes.prefab.
        string propName = ((ShopDefine.PropID)propID).ToString();
        // The integer is converted through its decimal string. Enum.Parse accepts a numeric string
        // even when no named member has that value, so such a type simply falls through every
        // branch below.
        ShopDefine.MaJiangZhuanYongType type = (ShopDefine.MaJiangZhuanYongType)System.Enum.Parse(typeof(ShopDefine.MaJiangZhuanYongType), propType.ToString());

        // The six types in this condition are attachable objects. Each one is parented under the
        // hand bone whose name equals propName, and the method returns early if that hand has no
        // such bone.
        if (type == ShopDefine.MaJiangZhuanYongType.戒指 ||
            type == ShopDefine.MaJiangZhuanYongType.拇指 ||
            type == ShopDefine.MaJiangZhuanYongType.食指 ||
            type == ShopDefine.MaJiangZhuanYongType.无名指 ||
            type == ShopDefine.MaJiangZhuanYongType.小指 ||
            type == ShopDefine.MaJiangZhuanYongType.腕)
        {
            GameObject propParent = null;
            if (userID == GlobalClass.CurrentPlayer.UserID)
            {
                pro = "proself_";
                if (SelfHandParent.ContainsKey(propName))
                {
                    propParent = SelfHandParent[propName];
                }
                else
                {
                    return;
                }
            }
            else if (userID == RightPlayer.UserID)
            {
                pro = "proright_";
                if (RightHandParent.ContainsKey(propName))
                {
                    propParent = RightHandParent[propName];
                }
                else
                {
                    return;
                }
            }
            else if (userID == DmPlayer.UserID)
            {
                pro = "prodm_";
                if (DmHandParent.ContainsKey(propName))
                {
                    propParent = DmHandParent[propName];
                }
                else
                {
                    return;
                }
            }
            else if (userID == LeftPlayer.UserID)
            {
                pro = "proleft_";
                if (LeftHandParent.ContainsKey(propName))
                {
                    propParent = LeftHandParent[propName];
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            // The object name is the seat prefix plus the prop name, for example "proright_" +
            // propName for the right seat. GameObject.Find uses this name to detect that the prop
            // already exists.
            string proname = pro + propName;
            GameObject prop = GameObject.Find(proname);

            // An existing prop is recorded in PropObjList again rather than being duplicated.
            if (prop != null)
            {
                PropObjList.Add(prop);
                return;
            }

            // The prefab is instantiated before the propParent check. If propParent is null, the
            // new object stays unparented and is not added to PropObjList.
            GameObject go = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab[propName]);
            go.name = proname;
            if (propParent == null)
                return;
            // Setting local position, rotation and scale after parenting places the prop exactly
            // at the bone's origin, with the bone's orientation.
            go.transform.parent = propParent.transform;
            go.transform.localPosition = Vector3.zero;
            PropObjList.Add(go);
            Quaternion roto = new Quaternion();
            roto.eulerAngles = Vector3.zero;
            go.transform.localRotation = roto;
            go.transform.localScale = new Vector3(1, 1, 1);
            // When ConstString.ThreeDhand is false, the prop is created and tracked but left
            // inactive.
            if (!ConstString.ThreeDhand)
            {
                go.active = false;
            }
        }
        else
        {
            // The remaining types are applied to the hand as a whole. The seat decides which tag
            // to search and which Sex value to pass on. If no seat matches, handName stays empty.
            string handName = string.Empty;
            bool sex = false;
            if (userID == GlobalClass.CurrentPlayer.UserID)
            {
                handName = "selfhand";
                sex = GlobalClass.CurrentPlayer.Sex;
            }
            else if (userID == RightPlayer.UserID)
            {
                handName = "righthand";
                sex = RightPlayer.Sex;
            }
            else if (userID == DmPlayer.UserID)
            {
                handName = "dmhand";
                sex = DmPlayer.Sex;
            }
            else if (userID == LeftPlayer.UserID)
            {
                handName = "lefthand";
                sex = LeftPlayer.Sex;
            }
            GameObject[] selfChild = GameObject.FindGameObjectsWithTag(handName);
            GameObject mid = null;
            string midp = string.Empty;
            if (sex)
            {
                midp = "mid";
            }
            else
            {
                midp = "mid";
            }
            // Takes the first tagged object named "mid". If there is none, mid stays null and is
            // passed on as null to the 纹身 branch.
            foreach (GameObject go in selfChild)
            {
                if (go.name.Equals(midp))
                {
                    mid = go;
                    break;
                }

            }
            // 手指甲 hands the seat's whole name dictionary to Common.LoadFigernailInGame, while 纹身
            // only needs the "mid" object and the Sex flag. Any other type does nothing after the
            // lookup.
            if (type == ShopDefine.MaJiangZhuanYongType.手指甲)
            {
                if (userID == GlobalClass.CurrentPlayer.UserID)
                {
                    Common.LoadFigernailInGame(propName, SelfHandParent);
                }
                else if (userID == RightPlayer.UserID)
                {
                    Common.LoadFigernailInGame(propName, RightHandParent);
                }
                else if (userID == DmPlayer.UserID)
                {
                    Common.LoadFigernailInGame(propName, DmHandParent);
                }
                else if (userID == LeftPlayer.UserID)
                {
                    Common.LoadFigernailInGame(propName, LeftHandParent);
                }
            }
            else if (type == ShopDefine.MaJiangZhuanYongType.纹身)
            {
                Common.LoadWenShengInGame(propName, mid, sex);
            }

        }

    }

    /// <summary>
    /// Only the main hand object of the seat is destroyed. The seat's name dictionary,
    /// WomanFigures, and, for 当前, LeftHandMan and LeftHandWoman still hold their references.
    /// </summary>
    private void DestoryHand(int deskIndex)
    {
        switch (getPlayerDirection(deskIndex))
        {
            case DeskDircetion.当前:
                Destroy(SelfHand);
                break;
            case DeskDircetion.右边:
                Destroy(RightHand);
                break;
            case DeskDircetion.对面:
                Destroy(DmHand);
                break;
            case DeskDircetion.左边:
                Destroy(LeftHand);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Resets the per-round table state: the four PQParent containers go back to the origin, and
    /// every tile list and dictionary is emptied. It does not destroy the GameObjects in those
    /// collections, so DestroyMj or SetObjectFalse has to run first if they must leave the scene.
    /// </summary>
    private void ClearData()
    {
        BGMusicObject.audio.loop = true;
        MyPQParent.transform.position = Vector3.zero;

        DmPQParent.transform.position = Vector3.zero;

        LeftPQParent.transform.position = Vector3.zero;

        RightPQParent.transform.position = Vector3.zero;
        MyListMajiang.Clear();
        MyOutMJs.Clear();
        LeftPlayerOutMJs.Clear();
        RightPlayerOutMJs.Clear();
        OppositePlayerOutMJs.Clear();
        MyLanPaiMJs.Clear();
        LeftLanPaiMJs.Clear();
        RightLanPaiMJs.Clear();
        DmLanPaiMJs.Clear();
        MyListLanPaiMJs.Clear();
        MyListLanPaiMJs.Clear();
        PengGangList.Clear();


        DicPaiQaing.Clear();
        MyPaiQiang.Clear();
        LeftPaiQiang.Clear();
        RightPaiQiang.Clear();
        DmPaiQiang.Clear();
        // pos is reset to 0 and PaiQiangIndex to -1, so the next deal starts with neither marking
        // a position in the wall.
        pos = 0;
        PaiQiangIndex = -1;


        MyShouPai.Clear();
        LeftShouPai.Clear();
        RightShouPai.Clear();
        DmShouPai.Clear();
        MyListMajiang.Clear();//我手上可以出的牌
        MyHuaPaiList.Clear();
        LeftHuaPaiList.Clear();
        RightHuaPaiList.Clear();
        DmHuaPaiList.Clear();
        // PaiQiangJiShuQi runs before PaiQiangNum is set to 92 on the next line, so that call sees
        // the value left from the previous round.
        PaiQiangJiShuQi();
        ///set玩牌剩余张数；
        PaiQiangNum = 92;
        // Hides the GeWei and ShiWei objects and clears the seat flags for TuoGuan, TingPai and
        // BuPai.
        GeWei.active = false;
        ShiWei.active = false;
        IsTuoGuanIng = false;
        IsTingPaiIng = false;
        DmPlayerTingPai = false;
        LeftPlayerTingPai = false;
        RightPlayerTingPai = false;
        IsBuPaiReducePaiQiang = false;


        // LastOutPlayerDeskIndex = -1 means no seat has played a tile yet. The four QiPai counters
        // restart at 1.
        LastOutPlayerDeskIndex = -1;
        QiPaiSelfNum = 1;
        QiPaiRightNum = 1;
        QiPaiLeftNum = 1;
        QiPaiDmNum = 1;

        DestoryHuPaiTiShi();
        MyLanPaiLength = 0;
        RightLanPaiLength = 0;
        DmLanPaiLength = 0;
        LeftLanPaiLength = 0;

        GangNum = 0;
        HuListTip.Clear();
        OutCardIndex = -1;
        // New four-element arrays replace the old ones, so every entry starts as false or 0.
        KouTingHelp2 = new bool[4];
        KouTingHelp = new byte[4];
    }


    /// <summary>
    ///销毁麻将牌
    ///GameObjects 销毁麻将牌对象
    /// </summary>
    private void DestroyMj(List<GameObject> GameObjects)
    {
        GameObjects.ForEach((item) => { Destroy(item); });
    }
    /// <summary>
    /// Destroys every value but does not clear the dictionary. Unity destroys at the end of the
    /// frame, and after that the stored references compare equal to null.
    /// </summary>
    private void DestroyMj(Dictionary<string, GameObject> GameObjects)
    {
        foreach (GameObject temp in GameObjects.Values)
        {
            Destroy(temp);
        }
    }
    /// <summary>
    /// Hides each value without destroying it, so the objects can be reactivated later.
    /// </summary>
    private void SetObjectFalse(Dictionary<string, GameObject> GameObjects)
    {
        foreach (var item in GameObjects.Values)
        {
            item.active = false;
        }
    }

    /// <summary>
    /// Roughly four-second dice sequence. The lid (Shaizigai) is hidden, then after 1.5 s the sound
    /// plays, the dice are oriented and the "dices" animation runs at 1.3× speed. After 2.5 s more,
    /// the lid is shown, IsEndTouzi is set, and dealing starts through ShouPaiAnimation, MaPai and
    /// PaiQiangReduce, in that order.
    /// </summary>
    public IEnumerator PlayDicesAnimation(int DicesNum)
    {
        Shaizigai.active = false;
        yield return new WaitForSeconds(1.5f);

        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["touzi"]);
        // The faces come from the ShaiZiNum field, not from the DicesNum argument.
        ChangeShaiZiEulerAngles(ShaiZiNum);
        GameObject go = GameObject.Find("dices");
        // The AnimationState handle is taken before Play so its speed can be set right after the
        // clip starts.
        AnimationState animationState = go.animation["idle"];

        go.animation.Play();
         animationState.speed = 1.3f;
        yield return new WaitForSeconds(2.5f);
        Shaizigai.active = true;
        IsEndTouzi = true;
        ShouPaiAnimation();
        MaPai();
        PaiQiangReduce();
    }
    /// <summary>
    /// Sets fixed world rotations for the two dice objects "dices01" and "dices02" for each total
    /// from 2 to 12. For example, 7 gives dices01 (90,0,180) and dices02 (270,0,180).
    /// </summary>
    private void ChangeShaiZiEulerAngles(int shaiZiNum)
    {
        Quaternion roto = Quaternion.identity;

        Quaternion roto2 = Quaternion.identity;
        switch (shaiZiNum)
        {
            case 2:
                roto.eulerAngles = new Vector3(0, 0, 180);
                roto2.eulerAngles = new Vector3(0, 0, 180);
                break;
            case 3:
                roto.eulerAngles = new Vector3(0, 0, 180);
                roto2.eulerAngles = new Vector3(90, 0, 180);
                break;
            case 4:
                roto.eulerAngles = new Vector3(180, 0, 270);
                roto2.eulerAngles = new Vector3(0, 0, 180);
                break;
            case 5:
                roto.eulerAngles = new Vector3(0, 0, 180);
                roto2.eulerAngles = new Vector3(0, 0, 270);
                break;
            case 6:
                roto.eulerAngles = new Vector3(0, 0, 270);
                roto2.eulerAngles = new Vector3(90, 0, 180);
                break;
            case 7:
                roto.eulerAngles = new Vector3(90, 0, 180);
                roto2.eulerAngles = new Vector3(270, 0, 180);
                break;
            case 8:
                roto.eulerAngles = new Vector3(0, 0, 270);
                roto2.eulerAngles = new Vector3(0, 0, 270);
                break;
            case 9:
                roto.eulerAngles = new Vector3(270, 0, 180);
                roto2.eulerAngles = new Vector3(0, 0, 270);
                break;
            case 10:
                roto.eulerAngles = new Vector3(270, 0, 180);
                roto2.eulerAngles = new Vector3(270, 0, 180);
                break;
            case 11:
                roto.eulerAngles = new Vector3(270, 0, 180);
                roto2.eulerAngles = new Vector3(180, 0, 180);
                break;
            case 12:
                roto.eulerAngles = new Vector3(180, 0, 180);
                roto2.eulerAngles = new Vector3(180, 0, 180);
                break;
            // A total outside 2–12 leaves both rotations at identity.
            default:
                break;
        }

        GameObject iddle1 = GameObject.Find("dices01");
        iddle1.transform.rotation = roto;

        GameObject iddle2 = GameObject.Find("dices02");
        iddle2.transform.rotation = roto2;

    }

    /// <summary>
    /// Each win effect waits 0.8 s, spawns its prefab at an offset from the given point, plays a
    /// sound, and destroys the effect after a fixed time. Here that is 2.5 s, so 3.3 s in all.
    /// </summary>
    public IEnumerator DianPaoAniA(float x, float y, float z)
    {
        yield return new WaitForSeconds(0.8f);
        GameObject light = (GameObject)Instantiate(dianpao01, new Vector3(x, y + 23.09906f, z - 1.068439f), Quaternion.identity);
        // PlayOneShot layers the sound over whatever AnimationMusicObject is playing, while the
        // other effects below replace its clip.
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["dianpao"]);
        yield return new WaitForSeconds(2.5f);
        Destroy(light);
    }
    public IEnumerator DianPaoAniB(float x, float y, float z)
    {
        yield return new WaitForSeconds(0.8f);
        GameObject light = (GameObject)Instantiate(dianpao02, new Vector3(x + 11.39671f, y + 14.43857f, z + 4.974074f), Quaternion.identity);
        // Assigning clip and calling Play stops any sound already playing on AnimationMusicObject,
        // including a one-shot started by DianPaoAniA.
        AnimationMusicObject.audio.clip = AnimationMusicClip["huxiayu"];
        AnimationMusicObject.audio.Play();
        yield return new WaitForSeconds(2.5f);
        Destroy(light);
    }
    /// <summary>
    /// Same timing as DianPaoAniB, but with the dianpao03 prefab raised 58.3 units and the
    /// "hujiguang" clip.
    /// </summary>
    public IEnumerator DianPaoAniC(float x, float y, float z)
    {
        yield return new WaitForSeconds(0.8f);
        GameObject light = (GameObject)Instantiate(dianpao03, new Vector3(x, y + 58.3f, z - 0.914554f), Quaternion.identity);
        AnimationMusicObject.audio.clip = AnimationMusicClip["hujiguang"];
        AnimationMusicObject.audio.Play();
        yield return new WaitForSeconds(2.5f);
        Destroy(light);
    }
    /// <summary>
    /// Shorter than the DianPao effects: the prefab is destroyed 1.7 s after it appears, 2.5 s
    /// after the start.
    /// </summary>
    public IEnumerator ZimoAni(float x, float y, float z)
    {
        yield return new WaitForSeconds(0.8f);
        GameObject light = (GameObject)Instantiate(Zimo01, new Vector3(x, y + 1.046988f, z), Quaternion.identity);
        AnimationMusicObject.audio.clip = AnimationMusicClip["huyuanquan"];
        AnimationMusicObject.audio.Play();
        yield return new WaitForSeconds(1.7f);
        Destroy(light);
    }
    /// <summary>
    /// No delay and no sound. The gang effect appears at once at a fixed offset and is removed
    /// after 2.2 s.
    /// </summary>
    public IEnumerator GangPaiani(float x, float y, float z)
    {
        GameObject gangpai = (GameObject)Instantiate(gangpaiani, new Vector3(x + 4.1264f, y - 0.4984f, z + 1.4743f), Quaternion.identity);
        yield return new WaitForSeconds(2.2f);
        Destroy(gangpai);
    }

    /// <summary>
    /// 生成胡牌后的提示的在麻将上通过动画显示
    /// </summary>
    /// <param name="x">麻将的X轴</param>
    /// <param name="y">麻将的y轴</param>
    /// <param name="z">麻将的Z轴</param>
    public void HuPaihintAni(float x, float y, float z)
    {
        // The hint is rotated 270° about X and placed 19.65 units below the given tile position.
        Quaternion roto = new Quaternion();
        roto.eulerAngles = new Vector3(270, 0, 0);
        // Only one hint exists at a time: any previous one held in hupai is destroyed before the
        // new one replaces the field.
        if (hupai != null)
        {
            Destroy(hupai);
        }
        hupai = (GameObject)Instantiate(HuPaihint, new Vector3(x, y - 19.65f, z), roto);
    }
}
