/*
 * Builds and resets the per-seat scene objects of the game view. InitYiQuanUsers gives each
 * occupied seat a desk direction, a head logo and a ChouMa value, and fills RightPlayer, DmPlayer
 * and LeftPlayer. InitHand reads that direction to place a hand model, tags its children, and
 * indexes them by name in the matching dictionary (SelfHandParent, RightHandParent, DmHandParent
 * or LeftHandParent). InitProp then finds a seat by comparing user IDs with those player fields
 * and uses the dictionaries to attach props or to load fingernails and tattoos, so it must run
 * after both. ClearData resets round state, and PlayDicesAnimation plays the dice roll timed by
 * coroutine waits before starting the next steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static AssetsLoader;


public partial class Main : GameParent
{
    #region 初始化加载
    //四房间一圈的人
    private void InitYiQuanUsers()
    {
        int YiQuanRenShu = GlobalClass.CircleRoomInfo.Find(item => item.uRoomID == GlobalClass.CurrentRoomInfo.RoomID).chip;

        // The loop index is the seat index that getPlayerDirection turns into a DeskDircetion;
        // null slots are skipped entirely.
        for (int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i++)
        {
            if (GlobalClass.CurrenDeskInfo.UserList[i] != null)
            {
                // The direction is stored on the user so that InitHand can later switch on
                // user.DeskDirection without recomputing it.
                DeskDircetion deskDircetion = getPlayerDirection(i);

                GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection = deskDircetion;
                GlobalClass.CurrenDeskInfo.UserList[i].Head = LogoLoad.GetLogo(GlobalClass.CurrenDeskInfo.UserList[i].LogoName, GlobalClass.CurrenDeskInfo.UserList[i].UserID, GlobalClass.CurrenDeskInfo.UserList[i].Sex);

                switch (deskDircetion)
                {
                    case DeskDircetion.当前:
                        // For the local seat the value is written to GlobalClass.CurrentPlayer
                        // instead of the UserList entry, and no seat field is set.
                        GlobalClass.CurrentPlayer.ChouMa = YiQuanRenShu;
                        break;
                    case DeskDircetion.右边:
                        // RightPlayer, DmPlayer and LeftPlayer are assigned only when their seat
                        // is occupied, so an empty seat leaves the field with whatever it held
                        // before; InitProp reads UserID from all three fields.
                        RightPlayer = GlobalClass.CurrenDeskInfo.UserList[i];
                        RightPlayer.ChouMa = YiQuanRenShu;
                        break;
                    case DeskDircetion.对面:
                        DmPlayer = GlobalClass.CurrenDeskInfo.UserList[i];
                        DmPlayer.ChouMa = YiQuanRenShu;
                        break;
                    case DeskDircetion.左边:
                        LeftPlayer = GlobalClass.CurrenDeskInfo.UserList[i];
                        LeftPlayer.ChouMa = YiQuanRenShu;
                        break;
                    default:
                        break;
                }
            }
        }

    }

    /// <summary>
    /// Every hand this class builds passes through here, so each one gets an AnimationEvent
    /// component added after Common.CreateHand creates it with false as its last argument.
    /// </summary>
    private GameObject InstantiateHand(bool sex, Vector3 vect, Quaternion roto)
    {

        GameObject hand = Common.CreateHand(sex, vect, roto, false);

        hand.AddComponent<AnimationEvent>();
        return hand;
    }
    /// <summary>
    /// Creates the hand model for one seated user and prepares it for animation and props. Each
    /// seat sits 50 units from the origin at height 12.5 and is yawed to face the centre. Example:
    /// the right seat is at (50, 12.5, 0) with yaw 270, which turns the model's forward axis from
    /// +z to -x, toward the origin. The opposite seat is at (0, 12.5, 50) with yaw 180, and the
    /// left seat is at (-50, 12.5, 0) with yaw 90.
    /// </summary>
    private void InitHand(UserInfo user)
    {
        // A user whose UserID is -1 gets no hand, and every dictionary and field is left as it
        // was.
        if (user.UserID == -1)
        {
            return;
        }
        // new Quaternion() is all zeros rather than identity. Each seat branch overwrites it
        // through eulerAngles before it is used.
        Quaternion roto = new Quaternion();

        GameObject[] objs;
        switch (user.DeskDirection)
        {
            #region 当前的方向
            case DeskDircetion.当前:
                roto.eulerAngles = new Vector3(0, 00, 0);
                if (user.Sex)//男
                {
                    // The local seat uses the same position and rotation for both sexes; only the
                    // model passed through InstantiateHand differs.
                    SelfHand = InstantiateHand(user.Sex, new Vector3(0f, 12.5f, -50f), roto);
                    SelfHand.name = "SelfHand";
                    // GameObject.Find("Hand") is repeated for each parenting call and needs an
                    // active object named Hand in the scene, or the call dereferences null.
                    SelfHand.transform.parent = GameObject.Find("Hand").transform;
                    // GetComponentsInChildren includes the root transform itself, so the hand root
                    // is tagged as well as every bone and mesh under it.
                    foreach (Transform element in SelfHand.GetComponentsInChildren<Transform>())
                    {

                        element.gameObject.tag = "selfhand";
                    }

                    // The dictionary is rebuilt from every active object in the scene that carries
                    // this tag. When two children share a name, only the first one returned is
                    // kept, so the lookup order decides which object the name maps to.
                    SelfHandParent.Clear();
                    objs = GameObject.FindGameObjectsWithTag("selfhand") as GameObject[];
                    foreach (GameObject go in objs)
                    {
                        if (!SelfHandParent.ContainsKey(go.name))
                        {
                            SelfHandParent.Add(go.name, go);
                        }
                        // The five fingernail children are hidden and collected in WomanFigures.
                        // That list is never cleared here, so it grows with every hand that is
                        // built. Hidden objects are also skipped by later FindGameObjectsWithTag
                        // searches.
                        if (go.name.Equals("fingernail01") || go.name.Equals("fingernail02") || go.name.Equals("fingernail03") || go.name.Equals("fingernail04") || go.name.Equals("fingernail05"))
                        {
                            go.active = false;
                            WomanFigures.Add(go);

                        }


                    }
                    if (user.Sex)
                    {
                        // The first hand of each sex to be built stores the sharedMesh of its
                        // "mid" child in RightMesh, and later builds keep that cached value. Every
                        // hand then has its "mid" mesh set to null. The "mid" key must exist in
                        // the dictionary, or the indexer throws KeyNotFoundException.
                        if (RightMesh == null)
                        {
                            RightMesh = SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                        }
                        SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;

                    }
                    else
                    { //清空女右手的模型
                        // Same caching for the female mesh: RightMesh_Woman is captured once from
                        // the first female hand, and the current "mid" mesh is then cleared.
                        if (RightMesh_Woman == null)
                        {
                            RightMesh_Woman = SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                        }
                        SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;

                    }

                    // Only the local seat gets the two left-hand prefabs, one per sex. Both are
                    // created inactive under Hand, and each call for the local seat instantiates
                    // new copies and overwrites the field references.
                    LeftHandMan = Instantiate(AssetsLoader.CoomonRes.prefab["boy_lefthand"] as GameObject) as GameObject;
                    LeftHandMan.transform.parent = GameObject.Find("Hand").transform;
                    LeftHandMan.SetActive(false);
                    LeftHandWoman = Instantiate(AssetsLoader.CoomonRes.prefab["girl_lefthand1"] as GameObject) as GameObject;
                    LeftHandWoman.transform.parent = GameObject.Find("Hand").transform;
                    LeftHandWoman.SetActive(false);
                    // The VIP object for this seat is created only while its field is null, so
                    // repeated calls do not stack copies.
                    if (user.IsVIP == 3 && vip == null)
                    {
                        vip =
                            Instantiate(AssetsLoader.MaJiangRes.spare1["VIP_me"] as GameObject) as GameObject;
                    }
                }
                else//女
                {
                    // The female branch repeats the male steps with the female model from
                    // InstantiateHand.
                    SelfHand = InstantiateHand(user.Sex, new Vector3(0f, 12.5f, -50f), roto);
                    SelfHand.name = "SelfHand";
                    SelfHand.transform.parent = GameObject.Find("Hand").transform;
                    foreach (Transform element in SelfHand.GetComponentsInChildren<Transform>())
                    {

                        element.gameObject.tag = "selfhand";
                    }
                    SelfHandParent.Clear();
                    objs = GameObject.FindGameObjectsWithTag("selfhand") as GameObject[];
                    foreach (GameObject go in objs)
                    {
                        if (!SelfHandParent.ContainsKey(go.name))
                        {
                            SelfHandParent.Add(go.name, go);
                        }

                        if (go.name.Equals("fingernail01") || go.name.Equals("fingernail02") || go.name.Equals("fingernail03") || go.name.Equals("fingernail04") || go.name.Equals("fingernail05"))
                        {
                            go.active = false;
                            WomanFigures.Add(go);
                        }
                    }
                    if (user.Sex)
                    {
                        if (RightMesh == null)
                        {
                            RightMesh = SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                        }
                        SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                    }
                    else
                    {//清空女右手的模型
                        if (RightMesh_Woman == null)
                        {
                            RightMesh_Woman = SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                        }
                        SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                    }

                    LeftHandMan = Instantiate(AssetsLoader.CoomonRes.prefab["boy_lefthand"] as GameObject) as GameObject;
                    LeftHandMan.transform.parent = GameObject.Find("Hand").transform;
                    LeftHandMan.SetActive(false);
                    // The explicit cast and the "as" cast used in the male branch give the same
                    // result when the prefab is a GameObject; the explicit cast throws instead of
                    // yielding null when it is not.
                    LeftHandWoman = (UnityEngine.GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["girl_lefthand1"] as GameObject);
                    LeftHandWoman.transform.parent = GameObject.Find("Hand").transform;
                    LeftHandWoman.SetActive(false);

                    if (user.IsVIP == 3 && vip == null)
                    {
                        vip = Instantiate(AssetsLoader.MaJiangRes.spare1["VIP_me"] as GameObject) as GameObject;
                    }
                }
                break;
            #endregion
            #region 右边方向
            case DeskDircetion.右边:
                roto.eulerAngles = new Vector3(0, 270, 0);
                if (user.Sex)//男
                {
                    // The insert clips are added under their asset names, so later calls to
                    // Animation.Play must use these exact strings, with the girl_ prefix for
                    // female hands.
                    RightHand = InstantiateHand(user.Sex, new Vector3(50f, 12.5f, 0f), roto);
                    RightHand.animation.AddClip(MaJiangRes.animations["right_insertcard01"] as AnimationClip, "right_insertcard01");
                    RightHand.animation.AddClip(MaJiangRes.animations["right_insertcard02"] as AnimationClip, "right_insertcard02");
                    RightHand.animation.AddClip(MaJiangRes.animations["right_insertcard03"] as AnimationClip, "right_insertcard03");
                }
                else
                {
                    RightHand = InstantiateHand(user.Sex, new Vector3(50f, 12.5f, 0f), roto);
                    RightHand.animation.AddClip(MaJiangRes.animations["girl_right_insertcard01"] as AnimationClip, "girl_right_insertcard01");
                    RightHand.animation.AddClip(MaJiangRes.animations["girl_right_insertcard02"] as AnimationClip, "girl_right_insertcard02");
                    RightHand.animation.AddClip(MaJiangRes.animations["girl_right_insertcard03"] as AnimationClip, "girl_right_insertcard03");
                }
                // The name is set before tagging. It is the one name the scene can use to find
                // this seat's hand root.
                RightHand.name = "RightHand";
                RightHand.transform.parent = GameObject.Find("Hand").transform;
                foreach (Transform element in RightHand.GetComponentsInChildren<Transform>())
                {
                    element.gameObject.tag = "righthand";
                }

                // The tidy and push clips are shared by both sexes; the right seat uses the 02
                // variants of the push clips.
                RightHand.animation.AddClip(MaJiangRes.animations["right_tidycard03"] as AnimationClip, "right_tidycard03");
                #region 打牌动画
                RightHand.animation.AddClip(MaJiangRes.animations["PushMJ02"] as AnimationClip, "PushMJ02");
                RightHand.animation.AddClip(MaJiangRes.animations["pushmjone02"] as AnimationClip, "pushmjone02");
                #endregion

                // The right seat's dictionary is rebuilt from the "righthand" tag and keeps the
                // same first-name-wins rule as the local seat.
                RightHandParent.Clear();
                objs = GameObject.FindGameObjectsWithTag("righthand") as GameObject[];
                foreach (GameObject go in objs)
                {
                    if (!RightHandParent.ContainsKey(go.name))
                    {
                        RightHandParent.Add(go.name, go);
                    }
                    if (go.name.Equals("fingernail01") || go.name.Equals("fingernail02") || go.name.Equals("fingernail03") || go.name.Equals("fingernail04") || go.name.Equals("fingernail05"))
                    {
                        go.active = false;
                        WomanFigures.Add(go);
                    }
                }
                // The right seat follows the same mesh rule: it fills the sex-specific cache only
                // once, then empties its own "mid" mesh.
                if (user.Sex)
                {
                    if (RightMesh == null)
                    {
                        RightMesh = RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;

                }
                else
                {//清空女右手的模型
                    if (RightMesh_Woman == null)
                    {
                        RightMesh_Woman = RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;

                }
                // The right seat's VIP object is created once and has its own field, independent
                // of the other seats.
                if (user.IsVIP == 3 && vipright == null)
                {
                    vipright = Instantiate(AssetsLoader.MaJiangRes.spare1["VIP_right"] as GameObject) as GameObject;
                }
                break;
            #endregion
            #region 敌面方向
            case DeskDircetion.对面:
                roto.eulerAngles = new Vector3(0, 180, 0);
                if (user.Sex)//男
                {
                    // The opposite seat mirrors the right seat, using the dm_ clip set and the 03
                    // push variants.
                    DmHand = InstantiateHand(user.Sex, new Vector3(0f, 12.5f, 50f), roto);
                    DmHand.animation.AddClip(MaJiangRes.animations["dm_insertcard01"] as AnimationClip, "dm_insertcard01");
                    DmHand.animation.AddClip(MaJiangRes.animations["dm_insertcard02"] as AnimationClip, "dm_insertcard02");
                    DmHand.animation.AddClip(MaJiangRes.animations["dm_insertcard03"] as AnimationClip, "dm_insertcard03");

                }
                else
                {
                    DmHand = InstantiateHand(user.Sex, new Vector3(0f, 12.5f, 50f), roto);
                    DmHand.animation.AddClip(MaJiangRes.animations["girl_dm_insertcard01"] as AnimationClip, "girl_dm_insertcard01");
                    DmHand.animation.AddClip(MaJiangRes.animations["girl_dm_insertcard02"] as AnimationClip, "girl_dm_insertcard02");
                    DmHand.animation.AddClip(MaJiangRes.animations["girl_dm_insertcard03"] as AnimationClip, "girl_dm_insertcard03");

                }
                DmHand.name = "DmHand";
                DmHand.transform.parent = GameObject.Find("Hand").transform;
                foreach (Transform element in DmHand.GetComponentsInChildren<Transform>())
                {
                    element.gameObject.tag = "dmhand";
                }
                DmHand.animation.AddClip(MaJiangRes.animations["dm_tidycard03"] as AnimationClip, "dm_tidycard03");
                #region 打牌动画
                DmHand.animation.AddClip(MaJiangRes.animations["PushMJ03"] as AnimationClip, "PushMJ03");
                DmHand.animation.AddClip(MaJiangRes.animations["pushmjone03"] as AnimationClip, "pushmjone03");
                #endregion
                // The opposite seat's parts are indexed under the "dmhand" tag for InitProp and
                // the fingernail loader.
                DmHandParent.Clear();
                objs = GameObject.FindGameObjectsWithTag("dmhand") as GameObject[];
                foreach (GameObject go in objs)
                {
                    if (!DmHandParent.ContainsKey(go.name))
                    {
                        DmHandParent.Add(go.name, go);
                    }
                    if (go.name.Equals("fingernail01") || go.name.Equals("fingernail02") || go.name.Equals("fingernail03") || go.name.Equals("fingernail04") || go.name.Equals("fingernail05"))
                    {
                        go.active = false;
                        WomanFigures.Add(go);
                    }
                }
                // The opposite seat takes the same one-time mesh capture, then clears the "mid"
                // mesh.
                if (user.Sex)
                {
                    if (RightMesh == null)
                    {
                        RightMesh = DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;

                }
                else
                {//清空女右手的模型
                    if (RightMesh_Woman == null)
                    {
                        RightMesh_Woman = DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;

                }
                if (user.IsVIP == 3 && vipDM == null)
                {
                    vipDM = Instantiate(AssetsLoader.MaJiangRes.spare1["VIP_DM"] as GameObject) as GameObject;
                }
                break;
            #endregion
            #region 左边方向
            case DeskDircetion.左边:
                roto.eulerAngles = new Vector3(0, 90, 0);
                if (user.Sex)//男
                {
                    // The left seat mirrors the right seat, using the left_ clip set and the 04
                    // push variants.
                    LeftHand = InstantiateHand(user.Sex, new Vector3(-50f, 12.5f, 0f), roto);
                    LeftHand.animation.AddClip(MaJiangRes.animations["left_insertcard01"] as AnimationClip, "left_insertcard01");
                    LeftHand.animation.AddClip(MaJiangRes.animations["left_insertcard02"] as AnimationClip, "left_insertcard02");
                    LeftHand.animation.AddClip(MaJiangRes.animations["left_insertcard03"] as AnimationClip, "left_insertcard03");

                }
                else
                {
                    LeftHand = InstantiateHand(user.Sex, new Vector3(-50f, 12.5f, 0f), roto);
                    LeftHand.animation.AddClip(MaJiangRes.animations["girl_left_insertcard01"] as AnimationClip, "girl_left_insertcard01");
                    LeftHand.animation.AddClip(MaJiangRes.animations["girl_left_insertcard02"] as AnimationClip, "girl_left_insertcard02");
                    LeftHand.animation.AddClip(MaJiangRes.animations["girl_left_insertcard03"] as AnimationClip, "girl_left_insertcard03");
                }
                LeftHand.name = "LeftHand";
                LeftHand.transform.parent = GameObject.Find("Hand").transform;
                foreach (Transform element in LeftHand.GetComponentsInChildren<Transform>())
                {
                    element.gameObject.tag = "lefthand";
                }
                LeftHand.animation.AddClip(MaJiangRes.animations["left_tidycard03"] as AnimationClip, "left_tidycard03");
                #region 打牌动画
                LeftHand.animation.AddClip(MaJiangRes.animations["PushMJ04"] as AnimationClip, "PushMJ04");
                LeftHand.animation.AddClip(MaJiangRes.animations["pushmjone04"] as AnimationClip, "pushmjone04");
                #endregion
                // The left seat's parts are indexed under the "lefthand" tag.
                LeftHandParent.Clear();
                objs = GameObject.FindGameObjectsWithTag("lefthand") as GameObject[];
                foreach (GameObject go in objs)
                {
                    if (!LeftHandParent.ContainsKey(go.name))
                    {
                        LeftHandParent.Add(go.name, go);
                    }
                    if (go.name.Equals("fingernail01") || go.name.Equals("fingernail02") || go.name.Equals("fingernail03") || go.name.Equals("fingernail04") || go.name.Equals("fingernail05"))
                    {
                        go.active = false;
                        WomanFigures.Add(go);
                    }
                }
                // The left seat takes the same one-time mesh capture, then clears the "mid" mesh.
                if (user.Sex)
                {
                    if (RightMesh == null)
                    {
                        RightMesh = LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;

                }
                else
                {//清空女右手的模型
                    if (RightMesh_Woman == null)
                    {
                        RightMesh_Woman = LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    }
                    LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;

                }
                if (user.IsVIP == 3 && vipleft == null)
                {
                    vipleft = Instantiate(AssetsLoader.MaJiangRes.spare1["VIP_left"] as GameObject) as GameObject;
                }
                break;
            #endregion
            default:
                break;
        }
    }
    /// <summary>
    /// Applies one shop prop to a seated user's hand. The PropID enum name serves as the
    /// child-object key, the prefab key and the asset name for the loaders. propType is parsed with
    /// Enum.Parse from its decimal string. A numeric string parses even when no enum member has
    /// that value, and such a value then falls into the else branch.
    /// </summary>
    private void InitProp(int userID, int propID, int propType)
    {
        string direction = string.Empty;
        string name = ((ShopDefine.PropID)propID).ToString();

        ShopDefine.MaJiangZhuanYongType type = (ShopDefine.MaJiangZhuanYongType)(Int32)Enum.Parse(typeof(ShopDefine.MaJiangZhuanYongType), propType.ToString());

        // Rings, the four finger slots and the wrist become separate prefab instances attached
        // under the hand child that has the prop's own name.
        if (type == ShopDefine.MaJiangZhuanYongType.戒指 || 
            type == ShopDefine.MaJiangZhuanYongType.拇指 || 
            type == ShopDefine.MaJiangZhuanYongType.食指 || 
            type == ShopDefine.MaJiangZhuanYongType.无名指 || 
            type == ShopDefine.MaJiangZhuanYongType.小指 || 
            type == ShopDefine.MaJiangZhuanYongType.腕 )
        {

            GameObject parent = null;

            // The seat is found by testing userID against the current player, then the right,
            // opposite and left fields, in that order. If no seat matches, or that seat's hand has
            // no child with the prop's name, the method returns and nothing is created.
            if (userID == GlobalClass.CurrentPlayer.UserID)
            {
                direction = "proself_";
                if (SelfHandParent.ContainsKey(name))
                {
                    parent = SelfHandParent[name];
                }
                else
                {
                    return;
                }
            }
            else if (userID == RightPlayer.UserID)
            {
                direction = "proright_";
                if (RightHandParent.ContainsKey(name))
                {
                    parent = RightHandParent[name];
                }
                else
                {
                    return;
                }

            }
            else if (userID == DmPlayer.UserID)
            {
                direction = "prodm_";
                if (DmHandParent.ContainsKey(name))
                {
                    parent = DmHandParent[name];
                }
                else
                {
                    return;
                }

            }
            else if (userID == LeftPlayer.UserID)
            {
                direction = "proleft_";
                if (LeftHandParent.ContainsKey(name))
                {
                    parent = LeftHandParent[name];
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

            // Example: for RightPlayer's prop named X, the instance is named "proright_X" and
            // parented to RightHandParent["X"].
            string myName = direction + name;
            // The lookup by name stops a second copy of the same prop on the same seat. An
            // existing instance is added to PropObjList again and reused.
            GameObject oldObje = GameObject.Find(myName);

            if (oldObje != null)
            {
                PropObjList.Add(oldObje);
                return;

            }
            GameObject obj = Instantiate(AssetsLoader.CoomonRes.prefab[name]) as GameObject;

            obj.name = myName;
            if (parent == null)
            {
                return;
            }
            // The local transform is reset so the prop sits at the child's origin with zero
            // rotation and unit scale, inheriting the bone's placement.
            obj.transform.parent = parent.transform;
            obj.transform.localPosition = Vector3.zero;
            PropObjList.Add(obj);
            Quaternion roto = new Quaternion();

            roto.eulerAngles = Vector3.zero;
            obj.transform.localRotation = roto;
            obj.transform.localScale = new Vector3(1, 1, 1);
            // When ConstString.ThreeDhand is false, the prop is still created and listed in
            // PropObjList but starts inactive.
            if (!ConstString.ThreeDhand)
            {
                obj.active = false;

            }

        }
        else
        {
            // Fingernails and tattoos do not create prop objects. They hand the prop name to
            // Common loaders along with the seat's dictionary or its "mid" object.
            string name2 = string.Empty;
            bool sex = false;

            if (userID == GlobalClass.CurrentPlayer.UserID)
            {
                name2 = "selfhand";
                sex = GlobalClass.CurrentPlayer.Sex;
            }
            else if (userID == RightPlayer.UserID)
            {
                name2 = "righthand";
                sex = RightPlayer.Sex;

            }
            else if (userID == DmPlayer.UserID)
            {
                name2 = "dmhand";
                sex = DmPlayer.Sex;

            }
            else if (userID == LeftPlayer.UserID)
            {
                name2 = "lefthand";
                sex = LeftPlayer.Sex;
            }
            GameObject[] objs = GameObject.FindGameObjectsWithTag(name2) as GameObject[];
            GameObject tarParent = null;
            string parentName = string.Empty;
            if (sex)
            {
                parentName = "mid";

            }
            else
            {
                parentName = "mid";
            }
            // tarParent becomes the first active object named "mid" under the seat's tag, or stays
            // null if none is found.
            foreach (GameObject element in objs)
            {
                if (element.name.Equals(parentName))
                {
                    tarParent = element;
                    break;
                }
            }
            // The fingernail loader receives the whole name dictionary of the matched seat; a user
            // who matches no seat gets nothing.
            if (type == ShopDefine.MaJiangZhuanYongType.手指甲)
            {
                if (userID == GlobalClass.CurrentPlayer.UserID)
                {
                    Common.LoadFigernailInGame(name, SelfHandParent);
                }
                else if (userID == RightPlayer.UserID)
                {
                    Common.LoadFigernailInGame(name, RightHandParent);
                }
                else if (userID == DmPlayer.UserID)
                {
                    Common.LoadFigernailInGame(name, DmHandParent);
                }
                else if (userID == LeftPlayer.UserID)
                {
                    Common.LoadFigernailInGame(name, LeftHandParent);
                }

            }
            else if (type == ShopDefine.MaJiangZhuanYongType.纹身)
            {
                // The tattoo loader receives tarParent, which can be null, and the sex read from
                // the matched seat.
                Common.LoadWenShengInGame(name, tarParent, sex);
            }
        }

    }
    /// <summary>
    /// Converts a seat index to a direction and destroys only that seat's hand root. Left-hand
    /// prefabs, VIP objects, WomanFigures and the name dictionaries are not touched. Unity's
    /// Destroy takes effect at the end of the frame, not immediately.
    /// </summary>
    private void DestoryHand(int deskIndex)
    {
        switch (getPlayerDirection(deskIndex))
        {
            #region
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
                #endregion
        }
    }
    //清空对象
    private void ClearData()
    {
        // Resets per-round state. Clearing a collection only drops its references, so tile objects
        // stay in the scene unless they were passed to DestroyMj first.
        BGMusicObject.audio.loop = true;
        // The four PQParent containers return to the world origin, so tile walls built next round
        // start from a known position.
        MyPQParent.transform.position = Vector3.zero;
        DmPQParent.transform.position = Vector3.zero;
        LeftPQParent.transform.position = Vector3.zero;
        RightPQParent.transform.position = Vector3.zero;
        //我手上的牌
        MyListMajiang.Clear();
        //我出的牌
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
        // pos goes back to 0 and PaiQiangIndex to -1, which are the starting values for the next
        // round's wall handling.
        pos = 0;
        PaiQiangIndex = -1;

        MyShouPai.Clear();
        LeftShouPai.Clear();
        RightShouPai.Clear();
        DmShouPai.Clear();

        MyListMajiang.Clear();
        MyHuaPaiList.Clear();
        LeftHuaPaiList.Clear();
        RightHuaPaiList.Clear();
        DmHuaPaiList.Clear();
        // PaiQiangJiShuQi runs while PaiQiangNum is 85, and the field is then left at 84; the
        // order of these three lines matters.
        PaiQiangNum = 85;
        PaiQiangJiShuQi();
        PaiQiangNum = 84;
        GeWei.active = false;
        ShiWei.active = false;

        IsTuoGuanIng = false;

        IsTingPaiIng = false;
        PiaoTingIngType = -1;

        DmPlayerTingPai = false;
        LeftPlayerTingPai = false;
        RightPlayerTingPai = false;
        rightPlayerPiaoTing = false;
        DmPlayerPiaoTing = false;
        leftPlayerPiaoTing = false;
        IsBuPaiReducePaiQiang = false;
        LastOutPlayerDeskIndex = -1;

        // The four QiPai counters restart at 1, not 0.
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
        YeSeObject.Clear();
        OutCardIndex = -1;

        // The arrays are replaced rather than cleared, so any other holder of the old array keeps
        // its old values.
        KouTingHelp2 = new bool[4] { false, false, false, false };

        KouTingHelp = new byte[4] { 0, 0, 0, 0 };

        AllFanShu = 1;

        RoomTaskInstance.DestroyMissionTip();

        // haidigang is replaced with a fresh array of four false entries, in the same way as the
        // KouTing arrays.
        haidigang = new bool[4] { false, false, false, false };
    }
    /// <summary>
    /// Destroys each object in the list but leaves the list's entries in place; Unity reports those
    /// references as null afterwards.
    /// </summary>
    private void DestroyMj(List<GameObject> GameObjects)
    {
        GameObjects.ForEach((item) =>
        {
            Destroy(item);
        });
    }

    /// <summary>
    /// The dictionary overload destroys every value and likewise leaves the keys and entries in
    /// place.
    /// </summary>
    private void DestroyMj(Dictionary<string, GameObject> GameObjects)
    {
        foreach (var item in GameObjects.Values)
        {
            Destroy(item);
        }

    }
    /// <summary>
    /// Hides every object in the dictionary without destroying it; a null value would throw here.
    /// </summary>
    private void SetObjectFalse(Dictionary<string, GameObject> GameObjects)
    {
        foreach (var item in GameObjects.Values)
        {
            item.active = false; ;
        }

    }
    /// <summary>
    /// Coroutine that plays the dice roll. Its timeline is: hide Shaizigai, wait 1 s, play the
    /// sound and start the dice animation, then wait 2 s. The faces shown come from the ShaiZiNum
    /// field, which must be set before this starts. With hongdian equal to 1, it adds a camera move
    /// and a further 2 s, so the roll takes 5 s instead of 3 s.
    /// </summary>
    public IEnumerator PlayDicesAnimation(int DicesNum)
    {
        Shaizigai.active = false;
        yield return new WaitForSeconds(1f);
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["touzi"]);
        // The dice rotations are set before the animation starts, so the pose is already in place
        // while it plays.
        ChangeShaiZiEulerAngles(ShaiZiNum);
        GameObject dices = GameObject.Find("dices");
        // Indexing the Animation by name returns null when no clip named idle exists, and the
        // speed assignment would then throw.
        AnimationState state = dices.animation["idle"];
        dices.animation.Play();
        // The speed is set after Play on the same state object, so the running idle state plays at
        // 1.6 times normal speed.
        state.speed = 1.6f;
        yield return new WaitForSeconds(2f);
        if (hongdian == 1)
        {
            // The camera move is started as its own coroutine over 0.1 s; the 2 s wait that
            // follows only delays the steps below.
            StartCoroutine(CameraMoveTo(CameraPos["HongDianPos"], CameraRotate["HongDianRotate"], 0.1f));
            yield return new WaitForSeconds(2f);
        }

        // Only after the lid is shown again does IsEndTouzi become true. The follow-up steps then
        // run in order: ShouPaiAnimation, MaPai, PaiQiangReduce, and the HongDianJiaBei coroutine
        // started with 0.
        Shaizigai.active = true;
        IsEndTouzi = true;
        ShouPaiAnimation();

        MaPai();
        PaiQiangReduce();
        StartCoroutine(HongDianJiaBei(0));

    }
    /// <summary>
    /// Chooses world rotations for dices01 (from da) and dices02 (from x). Values 2, 3 and 8 to 12
    /// always give the same pair, while 4 to 7 depend on hongdian. Example: with 8, both objects
    /// get (0, 0, 270). Any value outside 2 to 12 leaves both at identity.
    /// </summary>
    private void ChangeShaiZiEulerAngles(int shaiZiNum)
    {
        UnityEngine.Quaternion da = UnityEngine.Quaternion.identity;
        UnityEngine.Quaternion x = UnityEngine.Quaternion.identity;
        Debug.Log("=======================shaiZiNum:---------------------" + shaiZiNum);
        switch (shaiZiNum)
        {
            #region
            case 2:
                da.eulerAngles = new Vector3(0, 0, 180);
                x.eulerAngles = new Vector3(0, 0, 180);

                break;
            case 3:
                //前
                da.eulerAngles = new Vector3(0, 0, 180);
                //左
                x.eulerAngles = new Vector3(90, 0, 180);
                break;
            case 4:
                if (hongdian == 1)
                {
                    da.eulerAngles = new Vector3(180, 0, 270);

                    x.eulerAngles = new Vector3(0, 0, 180);
                }
                else
                {
                    x.eulerAngles = new Vector3(90, 0, 180);

                    da.eulerAngles = new Vector3(90, 0, 180);

                }
                break;
            case 5:
                if (hongdian == 1)
                {
                    da.eulerAngles = new Vector3(0, 0, 180);

                    x.eulerAngles = new Vector3(0, 0, 270);
                }
                else
                {
                    da.eulerAngles = new Vector3(180, 0, 270);

                    x.eulerAngles = new Vector3(90, 0, 180);
                }
                break;
            case 6:
                if (hongdian == 1)
                {
                    da.eulerAngles = new Vector3(0, 0, 180);
                    x.eulerAngles = new Vector3(270, 0, 180);
                }
                else
                {
                    da.eulerAngles = new Vector3(180, 0, 270);
                    x.eulerAngles = new Vector3(180, 0, 270);

                }
                break;
            case 7:
                if (hongdian == 1)
                {
                    da.eulerAngles = new Vector3(0, 0, 180);
                    x.eulerAngles = new Vector3(180, 0, 180);
                }
                else
                {
                    da.eulerAngles = new Vector3(90, 0, 180);
                    x.eulerAngles = new Vector3(270, 0, 180);

                }
                break;
            case 8:
                da.eulerAngles = new Vector3(0, 0, 270);
                x.eulerAngles = new Vector3(0, 0, 270);
                break;
            case 9:
                da.eulerAngles = new Vector3(270, 0, 180);
                x.eulerAngles = new Vector3(0, 0, 270);

                break;
            case 10:
                da.eulerAngles = new Vector3(270, 0, 180);
                x.eulerAngles = new Vector3(270, 0, 180);

                break;
            case 11:
                da.eulerAngles = new Vector3(270, 0, 180);

                x.eulerAngles = new Vector3(180, 0, 180);

                break;
            case 12:
                da.eulerAngles = new Vector3(180, 0, 180);

                x.eulerAngles = new Vector3(180, 0, 180);

                break;
                #endregion
        }
        // transform.rotation sets world rotation and ignores any parent rotation. Both dice
        // objects must be active and found by name, or the assignment dereferences null.
        GameObject da1 = GameObject.Find("dices01");
        da1.transform.rotation = da;
        GameObject da2 = GameObject.Find("dices02");
        da2.transform.rotation = x;
    }

    /// <summary>
    /// Spawns the dianpao01 effect 23.09906 units above and 1.068439 units behind the given point
    /// after 0.1 s, plays its sound, and destroys the effect 2.5 s later.
    /// </summary>
    public IEnumerator DianPaoAniA(float x, float y, float z)
    {
        yield return new WaitForSeconds(0.1f);

        GameObject light = Instantiate(dianpao01, new Vector3(x, y + 23.09906f, z - 1.068439f), Quaternion.identity) as GameObject;
        // The clip is assigned and played, and PlayOneShot is also called with the same clip on
        // the same source.
        AnimationMusicObject.audio.clip = AnimationMusicClip["dianpao"];
        AnimationMusicObject.audio.Play();
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["dianpao"]);
        yield return new WaitForSeconds(2.5f);
        Destroy(light);
    }
    #endregion
}
