/*
 * Builds the four starting hands, reveals the local player's 13 tiles in timed groups, and strips
 * tiles from the tile walls starting at a wall picked from the dice total and the dealer's seat.
 * It also seats and labels joining players, clears the seat of a leaving one, and arms the shared
 * countdown for discarding, claiming and automatic winning. MyShouPai is shared by the creation,
 * reveal and timer code. The tile-removal coroutine keeps its progress in the fields pos and
 * PaiQiangIndex. Each timer method either replaces TimeCount's OnTimeStop callback or clears it
 * through EnableTimer, so whichever method armed the countdown last decides what happens when it
 * expires.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public partial class Dzmj_Main : GameParent
{

    //创建首牌
    private void CreateShouPai(List<MaJiang> currentList)
    {
        // 创建首牌
        Vector3 MyPaiPos = new Vector3(-20f, 1.35f, -25f);
        // Each vector is the first tile of a row, and the loops below move it 2 units per tile
        // along the row's axis.
        Vector3 LeftPaiPos = new Vector3(-25f, 1.35f, 12f);
        Vector3 RightPaiPos = new Vector3(25f, 1.35f, -12f);
        Vector3 DmPaiPos = new Vector3(12f, 1.35f, 25f);

        // 创建牌角度代偿值
        MyRotation.eulerAngles = new Vector3(360f, 180f, 0f);
        // These are fields, so the rotations keep their values after this method returns.
        LeftRotation.eulerAngles = new Vector3(360f, 270f, 0f);
        RightRotation.eulerAngles = new Vector3(360f, 90f, 0f);
        DmRotation.eulerAngles = new Vector3(360f, 0f, 0f);

        // 多牌种---我
        for (int i = 0; i < 13; i++)
        {
            // Only the player's own tiles get a face drawn from currentList. currentList needs at
            // least 13 entries, or the index throws.
            GameObject mj = CreatePai(MyPaiPos, MyRotation, MySPParent.transform, "MySP", "MySp_" + i);

            // 产生图片
            MJCreater.Draw(currentList[i], mj, Texture_MaJiang);
            // Tiles start inactive. AnimationStep or ShopPlayStep activates them later.
            mj.layer = 10;
            mj.active = false;
            MyShouPai.Add(mj);
            // Tile i sits at x = -20 + 2i, so the 13th tile (i = 12) is at x = 4.
            MyPaiPos.x += 2;


            // 添加值属性
            mj.AddComponent<BoxCollider>();
            // The collider and the MjValueAttribute holding currentList[i] are added only to the
            // player's tiles. The opponents' tiles get neither.
            mj.AddComponent<MjValueAttribute>().MjAttribute = currentList[i];
        }

        // 多牌种--左边
        for (int i = 0; i < 13; i++)
        {
            // Opponent tiles are made with the extra true argument and no face drawn, so their
            // values are never shown.
            GameObject mj = CreatePai(LeftPaiPos, LeftRotation, LeftSPParent.transform, "LeftSP", "LeftSP_" + i, true);
            mj.active = false;
            LeftShouPai.Add(mj);
            // After tile 11 the step is 5.1416 instead of 2, which sets the 13th tile apart.
            // Traced: tile 11 is at z = 12 - 22 = -10, and tile 12 is at -15.1416.
            if (i == 11)
            {
                LeftPaiPos.z -= 5.1416f;
                continue;
            }
            LeftPaiPos.z -= 2;
        }

        // 多牌种--右边
        for (int i = 0; i < 13; i++)
        {
            GameObject mj = CreatePai(RightPaiPos, RightRotation, RightSPParent.transform, "RightSP", "RightSP_" + i, true);
            mj.active = false;
            RightShouPai.Add(mj);
            if (i == 11)
            {
                // This mirrors the left row with z increasing: tile 11 is at -12 + 22 = 10, and
                // tile 12 is at 15.1416.
                RightPaiPos.z += 5.1416f;
                continue;
            }
            RightPaiPos.z += 2;
        }

        // 多牌种--对门
        for (int i = 0; i < 13; i++)
        {
            GameObject mj = CreatePai(DmPaiPos, DmRotation, DmSPParent.transform, "DmSP", "DmSP_" + i, true);
            mj.active = false;
            DmShouPai.Add(mj);
            if (i == 11)
            {
                // The opposite row runs along x: tile 11 is at 12 - 22 = -10, and tile 12 is at
                // -15.1416.
                DmPaiPos.x -= 5.1416f;
                continue;
            }
            DmPaiPos.x -= 2;
        }

        // All 52 tiles now exist but are inactive. Nothing in this method reveals them; the dice
        // coroutine starts next.
        ZhiSaiZi(ZhuangJiaIndex);

        //开始播放动画
        StartCoroutine(PlayDicesAnimation(ShaiZiNum));

    }

    //首牌动画
    private void ShouPaiAnimation()
    {
        // Step 1 begins a chain: each AnimationStep starts the next one until step 4 has run.
        StartCoroutine(AnimationStep(1, anclip));
    }

    //首牌动画的执行
    private IEnumerator AnimationStep(int step, AnimationClip clip)
    {

        // Steps 1 to 3 each reveal four tiles, indices 4(step-1) to 4(step-1)+3. For example, step
        // 2 covers 4 to 7. Step 4 reveals only index 12, so all 13 tiles are shown.
        if (step < 4)
        {
            //首牌动画音效
            if (step == 1 || step == 3)
            {
                // Steps 1 and 3 play fanpai1, and steps 2 and 4 play fanpai2.
                AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["fanpai1"]);
            }
            else
            {
                AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["fanpai2"]);
            }
            //首牌动画
            for (int i = (step - 1) * 4; i < ((step - 1) * 4 + 4); i++)
            {
                MyShouPai[i].active = true;
                // The clip is added under a name unique to the tile index, so each tile plays its
                // own copy.
                MyShouPai[i].AddComponent<Animation>();
                MyShouPai[i].animation.AddClip(clip, "animation" + i);
                MyShouPai[i].animation.Play("animation" + i);
                // An overlay is placed over each tile while its clip runs. It is taken away after
                // the wait below.
                SetZheZhao(i);
            }
        }
        else
        {
            //首牌动画音效
            AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["fanpai2"]);
            //首牌动画最后一张
            MyShouPai[12].active = true;
            MyShouPai[12].AddComponent<Animation>();
            MyShouPai[12].animation.AddClip(clip, "animation" + 12);
            MyShouPai[12].animation.Play("animation" + 12);
            SetZheZhao(12);
        }

        // Each step waits 0.8 s, so the four steps take about 3.2 s in all.
        yield return new WaitForSeconds(0.8f);
        //执行动作完成后显示
        if (step < 4)
        {
            //首牌动画
            for (int i = (step - 1) * 4; i < ((step - 1) * 4 + 4); i++)
            {
                RemoveZheZhao(i);

            }
        }
        else
        {
            RemoveZheZhao(12);
        }


        //动画执行
        step++;
        // After step 4, step becomes 5 and the finishing branch runs instead of another coroutine.
        if (step < 5)
        {
            StartCoroutine(AnimationStep(step, clip));
        }
        else
        {
            // The finish shows ShiWei and GeWei, sorts the hand and clears IsEndTouzi.
            // ShopPlayStep ends its last step the same way.
            ShiWei.active = true;
            GeWei.active = true;
            ShouPaiPaiXu(false);
            IsEndTouzi = false;
        }
    }

    #region 商城牌动画执行

    //设置遮照罩
    private void SetZheZhao(int index)
    {
        // GameObject.Find sees only active objects. An existing active overlay for this index
        // makes the call do nothing, so no duplicates are made.
        GameObject zhezhao = GameObject.Find("zhezhao_" + index);
        if (zhezhao != null) { return; }
        // Instantiate without a position copies the prefab's transform. The overlay takes the
        // tile's x, the prefab's y lowered by 8.3, and the prefab's z.
        zhezhao = (GameObject)UnityEngine.Object.Instantiate(FaPaiZheZhao);
        zhezhao.name = "zhezhao_" + index;
        zhezhao.tag = "ZheZhao";
        zhezhao.transform.position = new Vector3(MyShouPai[index].transform.position.x, zhezhao.transform.position.y - 8.3f, zhezhao.transform.position.z);
    }

    //移除遮照罩
    private void RemoveZheZhao(int index)
    {
        GameObject zhezhao = GameObject.Find("zhezhao_" + index);
        // The overlay is found by the name SetZheZhao gave it. Unity's Destroy takes effect at the
        // end of the frame, so a Find by that name in the same frame can still return it.
        UnityEngine.Object.Destroy(zhezhao);
    }
    //购买的首牌执行的动画
    private void ShouPaiDonghua()
    {
        // Each call starts a fresh ShopPlayStep for every flag that is set. One ShopPlayStep turns
        // the tiles by only a single Slerp step, so a group finishes turning only if this method
        // is called again while its flag stays set.
        if (IsPlayShopPai)
        {
            if (SpDhStep1)
            {
                StartCoroutine(ShopPlayStep(1));
            }
            if (SpDhStep2)
            {
                StartCoroutine(ShopPlayStep(2));
            }
            if (SpDhStep3)
            {
                StartCoroutine(ShopPlayStep(3));
            }
            if (SpDhStep4)
            {
                StartCoroutine(ShopPlayStep(4));
            }
        }
    }
    //一步一步插入动画
    private IEnumerator ShopPlayStep(int step)
    {
        // The tile grouping is the same as in AnimationStep: steps 1 to 3 cover four tiles each,
        // and step 4 covers tile 12.
        if (step < 4)
        {
            for (int i = (step - 1) * 4; i < ((step - 1) * 4 + 4); i++)
            {
                SetShopPaiActiveTrue(i);
                SetZheZhao(i);
            }
            // The group stays visible under its overlays for 0.5 s before turning.
            yield return new WaitForSeconds(0.5f);

            //设置翻牌动画
            for (int i = (step - 1) * 4; i < ((step - 1) * 4 + 4); i++)
            {
                // Each tile is turned one Slerp step toward (270,180,0). This is not a full turn.
                FourShouPai(i);
            }
            // The step flag moves on only when the last tile of the group is within 1 degree of (270,180,0).
            // Until then the group is rotated again on the next call.
            if (Quaternion.Angle(MyShouPai[(step * 4 - 1)].transform.rotation, Quaternion.Euler(270, 180, 0)) < 1f)
            {
                for (int i = (step - 1) * 4; i < ((step - 1) * 4 + 4); i++)
                {
                    RemoveZheZhao(i);
                }
                // Each case clears the current flag and sets the next, so ShouPaiDonghua moves on
                // to the next group. Step 4 is not handled here because the else branch below
                // covers it.
                switch (step)
                {
                    case 1:
                        SpDhStep1 = false;
                        SpDhStep2 = true;
                        break;
                    case 2:
                        SpDhStep2 = false;
                        SpDhStep3 = true;
                        break;
                    case 3:
                        SpDhStep3 = false;
                        SpDhStep4 = true;
                        break;
                    default:
                        break;
                }
            }

        }
        else
        {
            SetShopPaiActiveTrue(12);
            SetZheZhao(12);
            yield return new WaitForSeconds(0.5f);
            FourShouPai(12);
            // The last tile uses the same 1-degree test. Clearing IsPlayShopPai stops
            // ShouPaiDonghua from starting any more steps, and the finish matches the end of
            // AnimationStep.
            if (Quaternion.Angle(MyShouPai[12].transform.rotation, Quaternion.Euler(270, 180, 0)) < 1f)
            {
                RemoveZheZhao(12);
                SpDhStep4 = false;
                IsPlayShopPai = false;
                ShiWei.active = true;
                GeWei.active = true;
                ShouPaiPaiXu(false);
                IsEndTouzi = false;
            }
        }
    }

    //插入动画设置首牌
    private void SetShopPaiActiveTrue(int index)
    {
        MyShouPai[index].active = true;
    }

    //设置翻开的牌
    private void FourShouPai(int index)
    {
        // This is the same target rotation that ShopPlayStep tests against.
        ChaneRotation(MyShouPai[index], new Vector3(270f, 180f, 0));
    }

    //改变旋转
    private void ChaneRotation(GameObject mj, Vector3 endRotation)
    {
        Quaternion newRotate = Quaternion.identity;
        newRotate.eulerAngles = endRotation;
        Transform t = mj.transform;
        // Slerp clamps t to 0..1, so each call covers that fraction of the remaining angle. If
        // speedShouPaiRotation is 5 and deltaTime is 0.02, each call closes 10% of the gap. If t
        // reaches 1, the tile snaps to the target.
        t.rotation = Quaternion.Slerp(t.rotation, newRotate, speedShouPaiRotation * Time.deltaTime);
    }

    //更该位置
    private void ChangePosition(GameObject mj, Vector3 endPos)
    {
        float speedShouPaiPosition = 4f;
        // MoveTowards moves at most 4 units per second toward endPos and never overshoots it.
        mj.transform.position = Vector3.MoveTowards(mj.transform.position, endPos, speedShouPaiPosition * Time.deltaTime);
    }
    #endregion



    //多牌墙的减量执行
    private void PaiQiangReduce()
    {
        int currentPlayerIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;
        int zhuangIndex = ZhuangJiaIndex;
        int shaiziCount = ShaiZiNum;
        Direction = 0;
        // The wall index comes from the dice total and the dealer seat. Totals 5 or 9 pick the
        // dealer. Totals 3, 7 or 11 pick dealer ± 2. Totals 2, 6 or 10 pick dealer + 1, wrapping 3
        // to 0. Totals 4, 8 or 12 pick dealer - 1, wrapping 0 to 3. Any other total leaves 0.
        // Example: dealer 1 with total 7 gives 1 - 2 < 0, so the result is 3.
        if (shaiziCount == 5 || shaiziCount == 9)
        {
            Direction = zhuangIndex;//左对右，我对对
        }
        else if (shaiziCount == 3 || shaiziCount == 7 || shaiziCount == 11)
        {
            if (zhuangIndex - 2 >= 0)
            {
                Direction = zhuangIndex - 2;//左对右，我对对
            }
            else
            {
                Direction = zhuangIndex + 2;
            }

        }
        else if (shaiziCount == 2 || shaiziCount == 6 || shaiziCount == 10)
        {
            if (zhuangIndex == 3)
            {
                Direction = 0;
            }
            else
            {
                Direction = zhuangIndex + 1;//右对我，左对对
            }

        }
        else if (shaiziCount == 4 || shaiziCount == 8 || shaiziCount == 12)
        {
            if (zhuangIndex == 0)
            {
                Direction = 3;
            }
            else
            {
                Direction = zhuangIndex - 1;//右对我，左对对
            }

        }

        // The dictionary is cleared first because Add throws on a key that already exists.
        DicPaiQaing.Clear();

        // Key k holds the wall of seat k. With local seat s, seat (s+1)%4 is the right wall,
        // (s+2)%4 the opposite wall and (s+3)%4 the left wall; for seat 1, seat 2 is right, 3 is
        // opposite and 0 is left. Only seats 0 to 3 fill the dictionary that RemovePaiQiang reads.
        switch (currentPlayerIndex)
        {
            case 0:
                DicPaiQaing.Add(0, MyPaiQiang);
                DicPaiQaing.Add(1, RightPaiQiang);
                DicPaiQaing.Add(2, DmPaiQiang);
                DicPaiQaing.Add(3, LeftPaiQiang);
                if (Direction == 0)
                {
                    PaiQiangReduceDirection = DeskDircetion.当前;
                }
                else if (Direction == 1)
                {
                    PaiQiangReduceDirection = DeskDircetion.右边;
                }
                else if (Direction == 2)
                {
                    PaiQiangReduceDirection = DeskDircetion.对面;
                }
                else
                {
                    PaiQiangReduceDirection = DeskDircetion.左边;
                }
                break;
            case 1:
                DicPaiQaing.Add(0, LeftPaiQiang);
                DicPaiQaing.Add(1, MyPaiQiang);
                DicPaiQaing.Add(2, RightPaiQiang);
                DicPaiQaing.Add(3, DmPaiQiang);
                if (Direction == 0)
                {
                    PaiQiangReduceDirection = DeskDircetion.左边;
                }
                else if (Direction == 1)
                {
                    PaiQiangReduceDirection = DeskDircetion.当前;
                }
                else if (Direction == 2)
                {
                    PaiQiangReduceDirection = DeskDircetion.右边;
                }
                else
                {
                    PaiQiangReduceDirection = DeskDircetion.对面;
                }
                break;
            case 2:
                DicPaiQaing.Add(0, DmPaiQiang);
                DicPaiQaing.Add(1, LeftPaiQiang);
                DicPaiQaing.Add(2, MyPaiQiang);
                DicPaiQaing.Add(3, RightPaiQiang);
                if (Direction == 0)
                {
                    PaiQiangReduceDirection = DeskDircetion.对面;
                }
                else if (Direction == 1)
                {
                    PaiQiangReduceDirection = DeskDircetion.左边;
                }
                else if (Direction == 2)
                {
                    PaiQiangReduceDirection = DeskDircetion.当前;
                }
                else
                {
                    PaiQiangReduceDirection = DeskDircetion.右边;
                }
                break;
            case 3:
                DicPaiQaing.Add(0, RightPaiQiang);
                DicPaiQaing.Add(1, DmPaiQiang);
                DicPaiQaing.Add(2, LeftPaiQiang);
                DicPaiQaing.Add(3, MyPaiQiang);
                if (Direction == 0)
                {
                    PaiQiangReduceDirection = DeskDircetion.右边;
                }
                else if (Direction == 1)
                {
                    PaiQiangReduceDirection = DeskDircetion.对面;
                }
                else if (Direction == 2)
                {
                    PaiQiangReduceDirection = DeskDircetion.左边;
                }
                else
                {
                    PaiQiangReduceDirection = DeskDircetion.当前;
                }
                break;
        }
        // PaiQiangReduceDirection names the same wall as Direction, but from the local player's
        // view.
        StartCoroutine(RemovePaiQiang(Direction, shaiziCount));
    }
    //旋转窗口移除牌墙
    private IEnumerator RemovePaiQiang(int direction, int touzinum)
    {
        // pos is a field that counts removed tiles across every chained call, and it is not reset
        // here. From 0, twelve calls remove 4 tiles each up to 48, then four calls remove 1 each
        // up to 52. That is 16 calls, about 3.2 s at 0.2 s apiece.
        List<GameObject> reducePaiqiang = DicPaiQaing[direction];


        if (pos < 48)
        {
            for (int i = 0; i < 4; i++)
            {
                // While the starting wall holds more than twice the dice total, the tile at that
                // index is removed, so the first 2×total tiles are skipped. With total 7, index 14
                // is removed each time. After that, tiles come from the front of the wall one key
                // lower, wrapping 0 to 3.
                if (DicPaiQaing[direction].Count <= touzinum * 2)
                {
                    if (direction == 0)
                    {
                        reducePaiqiang = DicPaiQaing[3];
                        // PaiQiangIndex records the wall being drawn from, so the single-tile
                        // phase below continues from it.
                        PaiQiangIndex = 3;
                    }
                    else
                    {
                        reducePaiqiang = DicPaiQaing[direction - 1];
                        PaiQiangIndex = direction - 1;
                    }
                    // If the fallback wall is already empty, the code goes one more key lower,
                    // wrapping as (direction - 2) mod 4: 1 becomes 3, and 0 becomes 2.
                    if (reducePaiqiang.Count == 0)
                    {
                        if (direction == 1)
                        {
                            reducePaiqiang = DicPaiQaing[3];
                            PaiQiangIndex = 3;
                        }
                        else if (direction == 0)
                        {
                            reducePaiqiang = DicPaiQaing[2];
                            PaiQiangIndex = 2;
                        }
                        else
                        {
                            reducePaiqiang = DicPaiQaing[direction - 2];
                            PaiQiangIndex = direction - 2;

                        }
                    }
                    // Destroy and RemoveAt go together so the list and the scene stay matched. The
                    // next removal then reads the new first entry.
                    UnityEngine.Object.Destroy(reducePaiqiang[0]);

                    reducePaiqiang.RemoveAt(0);


                }
                else
                {

                    UnityEngine.Object.Destroy(reducePaiqiang[touzinum * 2]);

                    reducePaiqiang.RemoveAt(touzinum * 2);




                }
                pos++;
            }
        }
        else
        {
            // In the last phase, one tile is taken from the front of PaiQiangIndex's wall. An
            // empty wall moves the index one key lower, wrapping 0 to 3.
            if (DicPaiQaing[PaiQiangIndex].Count > 0)
            {
                reducePaiqiang = DicPaiQaing[PaiQiangIndex];
            }
            else
            {
                if (PaiQiangIndex == 0)
                {
                    reducePaiqiang = DicPaiQaing[3];
                    PaiQiangIndex = 3;

                }
                else
                {
                    PaiQiangIndex--;
                    reducePaiqiang = DicPaiQaing[PaiQiangIndex];
                }
            }
            UnityEngine.Object.Destroy(reducePaiqiang[0]);
            reducePaiqiang.RemoveAt(0);

            pos++;
        }

        yield return new WaitForSeconds(0.2f); //执行间隔时间
        // The coroutine starts itself again until 52 tiles have been removed.
        if (pos < 52)
        {
            StartCoroutine(RemovePaiQiang(direction, touzinum));
        }

    }

    //玩家加入桌子
    private void AddUserInfo(UserInfo user)
    {
        int deskIndex = (int)user.DeskIndex;
        // A user whose ID already fills an opponent slot is ignored, so a repeated join changes
        // nothing.
        if (user.UserID == RightPlayer.UserID || user.UserID == DmPlayer.UserID || user.UserID == LeftPlayer.UserID) { return; }
        // The seat index is turned into a view direction. That direction picks the player slot
        // and, through DisPlayerInfo, the UI keys.
        user.DeskDirection = getPlayerDirection(deskIndex);
        user.Head = LogoLoad.GetLogo(user.LogoName, user.UserID, user.Sex);
        switch (user.DeskDirection)
        {
            case DeskDircetion.当前:

                GlobalClass.CurrentPlayer = user;
                break;
            case DeskDircetion.右边:
                RightPlayer = user;
                break;
            case DeskDircetion.对面:
                DmPlayer = user;
                break;
            case DeskDircetion.左边:
                LeftPlayer = user;
                break;
            default:
                break;
        }
        // The voice table is indexed by seat, not by view direction.
        YuYinShound[deskIndex] = Common.InitHumenSound(user.Sex, YuYinShound);

        InitHand(user);
        DisPlayerInfo(user);
    }

    //显示玩家的信息
    private void DisPlayerInfo(UserInfo user)
    {
        // The seat light is switched off first and comes back on only if the user is ready.
        LightColor((int)user.DeskIndex, false);
        string prefix = user.Sex ? "boy_" : "girl_";
        int direction = (int)user.DeskDirection;
        NickName["player_nickname_" + direction].GetComponent<GUI_Text>().Text = user.NickName;
        ShowPlayerInfo(user);
        switch ((int)user.DeskIndex)
        {
            case 0:
                // Multiplying by 0.0039215686 (about 1/255) turns 0–255 channels into Unity's 0–1
                // range; for example, 255 gives almost exactly 1.0. The colour and the info
                // texture follow the seat, while the UI objects follow the view direction.
                NickName["player_nickname_" + direction].GetComponent<GUI_Text>().color = new Color(255 * 0.0039215686f, 174 * 0.0039215686f, 134 * 0.0039215686f);
                PlayerInfo["name_player_" + direction].renderer.material.color = new Color(255 * 0.0039215686f, 174 * 0.0039215686f, 134 * 0.0039215686f);
                PlayerInfo["information_float" + direction].renderer.material.mainTexture = PlayColor["information_red"];
                break;
            case 1:
                NickName["player_nickname_" + direction].GetComponent<GUI_Text>().color = new Color(199 * 0.0039215686f, 166 * 0.0039215686f, 98 * 0.0039215686f);
                PlayerInfo["name_player_" + direction].renderer.material.color = new Color(199 * 0.0039215686f, 166 * 0.0039215686f, 98 * 0.0039215686f);
                PlayerInfo["information_float" + direction].renderer.material.mainTexture = PlayColor["information_yellow"];
                break;
            case 2:
                NickName["player_nickname_" + direction].GetComponent<GUI_Text>().color = new Color(105 * 0.0039215686f, 194 * 0.0039215686f, 231 * 0.0039215686f);
                PlayerInfo["name_player_" + direction].renderer.material.color = new Color(105 * 0.0039215686f, 194 * 0.0039215686f, 231 * 0.0039215686f);
                PlayerInfo["information_float" + direction].renderer.material.mainTexture = PlayColor["information_blue"];
                break;
            case 3:
                NickName["player_nickname_" + direction].GetComponent<GUI_Text>().color = new Color(162 * 0.0039215686f, 199 * 0.0039215686f, 98 * 0.0039215686f);
                PlayerInfo["name_player_" + direction].renderer.material.color = new Color(162 * 0.0039215686f, 199 * 0.0039215686f, 98 * 0.0039215686f);
                PlayerInfo["information_float" + direction].renderer.material.mainTexture = PlayColor["information_green"];
                break;
            default:
                break;
        }
        if (user.IsReady)
        {
            LightColor((int)user.DeskIndex, true);
        }


    }


    private void ShowPlayerInfo(UserInfo user)
    {
        int direction = (int)user.DeskDirection;
        UserMoney["moneynum_" + direction].gameObject.active = true;
        // In IsYiQuanSai mode the slot shows ChouMa in white. Otherwise it shows WalletMoney and
        // keeps its current colour. Format "N0" adds group separators and no decimals, for example
        // 1234567 becomes "1,234,567" under a culture that uses commas.
        if (GlobalClass.IsYiQuanSai)
        {
            UserMoney["moneynum_" + direction].GetComponent<GUI_Text>().Text = user.ChouMa.ToString("N0");
            UserMoney["moneynum_" + direction].GetComponent<GUI_Text>().color = Color.white;
        }
        else
        {
            UserMoney["moneynum_" + direction].GetComponent<GUI_Text>().Text = user.WalletMoney.ToString("N0");
        }
        PlayerInfo["informoney_" + direction].GetComponent<SpriteText>().Text = user.WalletMoney.ToString("N0");
        // An IsVIP of 0 or less hides the badge. A value of 1 sets a static material. Values 2 and
        // 3 also play the animation clip and add a UV scroller. Values above 3 only enable the
        // renderer.
        if (user.IsVIP > 0)
        {
            PlayerInfo["money_infor_" + direction].renderer.enabled = true;
            if (user.IsVIP == 1)
            {
                PlayerInfo["money_infor_" + direction].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip1"] as Material;
            }
            else if (user.IsVIP == 2)
            {
                AnimationClip animation = AssetsLoader.CoomonRes.Spare1["button_animation_new"] as AnimationClip;
                // An Animation component is added only when none exists, so repeated calls reuse
                // it.
                if (PlayerInfo["money_infor_" + direction].GetComponent<Animation>() == null)
                {
                    PlayerInfo["money_infor_" + direction].AddComponent<Animation>();
                }
                PlayerInfo["money_infor_" + direction].animation.AddClip(animation, "button_animation_new");
                PlayerInfo["money_infor_" + direction].animation.clip = animation;
                PlayerInfo["money_infor_" + direction].animation.Play("button_animation_new");
                UVScroller_DecalTex uvDecalTex = PlayerInfo["money_infor_" + direction].AddComponent<UVScroller_DecalTex>();
                uvDecalTex.scrollSpeed = 0.01f;
                uvDecalTex.OldSpeed = 0.01f;
                PlayerInfo["money_infor_" + direction].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip2"] as Material;
            }
            else if (user.IsVIP == 3)
            {
                AnimationClip animation = AssetsLoader.CoomonRes.Spare1["button_animation_new"] as AnimationClip;
                PlayerInfo["money_infor_" + direction].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip3"] as Material;
                
                Debug.Log("=================vip3" + PlayerInfo["money_infor_" + direction].renderer.sharedMaterial.name);
                if (PlayerInfo["money_infor_" + direction].GetComponent<Animation>() == null)
                {
                    PlayerInfo["money_infor_" + direction].AddComponent<Animation>();
                }
                PlayerInfo["money_infor_" + direction].animation.AddClip(animation, "button_animation_new");
                PlayerInfo["money_infor_" + direction].animation.clip = animation;
                PlayerInfo["money_infor_" + direction].animation.Play("button_animation_new");
                UVScroller_DecalTex uvDecalTex = PlayerInfo["money_infor_" + direction].AddComponent<UVScroller_DecalTex>();
                uvDecalTex.scrollSpeed = 0.01f;
                uvDecalTex.OldSpeed = 0.01f;
            }

        }
        else
        {
            PlayerInfo["money_infor_" + direction].renderer.enabled = false;
        }
        NickName["player_nickname_" + direction].active = true;
        NickName["player_nickname_" + direction].GetComponent<GUI_Text>().Text = user.NickName;
        PlayerInfo["head_" + direction].active = true;
        PlayerInfo["level_" + direction].active = true;
        PlayerInfo["name_player_" + direction].GetComponent<TextMesh>().text = user.NickName;

        // Both branches show user.Head. Only the small head icon differs by sex.
        if (user.Sex)
        {
            PlayerInfo["renwu_" + direction].renderer.material.mainTexture = user.Head;
            PlayerInfo["head_" + direction].GetComponent<Gui_Texture_Anchor>().Texture = Texture_UserLogo["boy"] as Texture;
        }
        else
        {
            PlayerInfo["renwu_" + direction].renderer.material.mainTexture = user.Head;
            PlayerInfo["head_" + direction].GetComponent<Gui_Texture_Anchor>().Texture = Texture_UserLogo["girl"] as Texture;
        }
        PlayerInfo["informoney_" + direction].GetComponent<SpriteText>().Text = user.WalletMoney.ToString("N0");

        int level = 0;
        int nextExp = 0;
        // level and nextExp come back through ref. The texture key is "level" plus the level, so
        // level 3 reads "level3".
        Common.GetExperienceLevelHelp(20000400, user.Experience, ref level, ref nextExp);

        PlayerInfo["level_" + direction].GetComponent<Gui_Texture_Anchor>().Texture = ExpLevel_Textures["level" + level];
        PlayerInfo["dengji_" + direction].renderer.material.mainTexture = ExpLevel_Textures["level" + level];
        PlayerInfo["exp_" + direction].GetComponent<TextMesh>().text = ("（" + (user.Experience) + "/" + nextExp + "）");

        PlayerInfo["loss_" + direction].GetComponent<TextMesh>().text = user.LoseCount.ToString("N0");
        PlayerInfo["lp_" + direction].GetComponent<TextMesh>().text = user.EscapeCount.ToString("N0");
        PlayerInfo["ping_" + direction].GetComponent<TextMesh>().text = user.MidCount.ToString("N0");
        PlayerInfo["win_" + direction].GetComponent<TextMesh>().text = user.WinCount.ToString("N0");

        int juCount = user.LoseCount + user.EscapeCount + user.MidCount + user.WinCount;
        // The rate is wins divided by all games, with 0 games counted as 1 to avoid dividing by
        // zero. Format {0:0%} scales by 100 and rounds; for example, 3 wins in 8 games gives
        // 0.375, shown as "38%".
        PlayerInfo["wp_" + direction].GetComponent<TextMesh>().text = string.Format("{0:0%}", (float)user.WinCount / (juCount == 0 ? 1 : juCount));

    }

    //玩家离开桌子
    private void UserLeave(int deskIndex)
    {
        // The view direction is rebuilt from the seat, so the same UI keys that DisPlayerInfo
        // filled are cleared.
        DeskDircetion direction = getPlayerDirection(deskIndex);
        int directionInt = (int)direction;
        NickName["player_nickname_" + directionInt].GetComponent<GUI_Text>().Text = string.Empty;

        PlayerLights["lights_" + directionInt].active = false;


        ShowOrHideInfo(directionInt, false);

        PlayerInfo["information_float" + directionInt].SetActiveRecursively(false);
        YuYinShound[deskIndex] = HuMenSoundEnum.未初始化;
        switch (direction)
        {
            case DeskDircetion.对面:
                // The slot keeps its object, but UserID -1 no longer matches the duplicate check
                // in AddUserInfo. The nickname is still there for the message. A seat that maps to
                // the local direction posts no message.
                DmPlayer.UserID = -1;
                PublicChat.AddSystemMessage(DmPlayer.NickName + "已离开");
                break;
            case DeskDircetion.右边:
                RightPlayer.UserID = -1;
                PublicChat.AddSystemMessage(RightPlayer.NickName + "已离开");
                break;
            case DeskDircetion.左边:
                LeftPlayer.UserID = -1;
                PublicChat.AddSystemMessage(LeftPlayer.NickName + "已离开");
                break;
            default:
                break;
        }
        TishiMusicObject.audio.PlayOneShot(AssetsLoader.LoadingRes.Sounds["ssg_fx_User_out"] as AudioClip);
    }


    private IEnumerator StartPaiQiangDonghua(float secondes)
    {
        // CreatePaiQiang runs only after the given delay.
        yield return new WaitForSeconds(secondes);
        CreatePaiQiang();
    }
    private void SendMessage(string cmd, Hashtable hashtable)
    {
    }
    #region 自定义方法

    private List<MaJiang> StringToMaJiangList(string mjStr)
    {
        List<MaJiang> maJiangList = new List<MaJiang>();
        // Null, empty, or input whose trimmed length is 1 or less returns an empty list. So a
        // single character such as "5" gives no tiles, while StringToIntList would accept it.
        if (string.IsNullOrEmpty(mjStr) || mjStr.Trim().Length <= 1)
        {
            return maJiangList;
        }

        string[] mjArray = mjStr.Split(new char[] { ',' });
        foreach (string item in mjArray)
        {
            if (item.Length > 0)
            {
                int mjValue = 0;
                // int.TryParse accepts surrounding spaces and drops anything else that fails to
                // parse. For example, "11,,23,x" gives tiles 11 and 23.
                if (int.TryParse(item, out mjValue))
                {
                    maJiangList.Add(new MaJiang(mjValue));
                }
            }
        }
        return maJiangList;
    }


    private List<int> StringToIntList(string intStr)
    {
        List<int> maJiangList = new List<int>();
        // Only null or all-blank input is rejected here. Parsing otherwise matches
        // StringToMaJiangList.
        if (string.IsNullOrEmpty(intStr) || intStr.Trim().Length <= 0)
        {
            return maJiangList;
        }

        string[] intArray = intStr.Split(new char[] { ',' });
        foreach (string item in intArray)
        {
            if (item.Length > 0)
            {
                int value = 0;
                if (int.TryParse(item, out value))
                {
                    maJiangList.Add(value);
                }
            }
        }
        return maJiangList;
    }

    private List<int> IntArrayToList(int size, int[] array)
    {
        List<int> intList = new List<int>();
        // Only the first size elements are copied. A size larger than the array throws
        // IndexOutOfRangeException.
        for (int i = 0; i < size; i++)
        {
            intList.Add(array[i]);
        }
        return intList;
    }

    private List<byte> ByteArrayToList(int size, byte[] array)
    {
        List<byte> byteList = new List<byte>();
        for (int i = 0; i < size; i++)
        {
            byteList.Add(array[i]);
        }
        return byteList;
    }
    private void ChuPaiTimer()
    {
        // MaJiang(0) stands for "no particular tile". The expiry callback tests it with ToInt() ==
        // 0.
        ChuPaiTimer(new MaJiang(0));
    }
    private void ChuPaiTimer(MaJiang outPai)
    {
        // The timer is armed only when the discard turn is the local seat's; otherwise nothing
        // changes.
        if (OutCardIndex != (int)GlobalClass.CurrentPlayer.DeskIndex) { return; }

        // Any running countdown is stopped and its earlier callback is dropped before this one
        // takes over.
        EnableTimer();
        // Tiles become clickable only outside the ting, tuoguan and can-ting states. The null
        // check keeps each tile to one DZMJ_MjAction.
        if (!IsTingPaiIng && !IsTuoGuanIng && !CanTing)
        {
            foreach (GameObject item in MyShouPai)
            {
                if (item.GetComponent<DZMJ_MjAction>() == null)
                {
                    item.AddComponent<DZMJ_MjAction>();
                }
            }
        }
        CanOutCard = true;
        // 开始倒计时
        TimeCount.GetComponent<DZMJ_Countdowntimer>().BeginToCount();
        TimeCount.GetComponent<DZMJ_Countdowntimer>().WaitTime = 9f;//9秒时间去出牌

        // On expiry, TuoGuan runs with 1 and true. Every tile then loses its DZMJ_MjAction, and
        // the callback clears itself so it cannot fire twice.
        TimeCount.GetComponent<DZMJ_Countdowntimer>().OnTimeStop = () =>
        {
            if (outPai.ToInt() == 0)
            {
                StartCoroutine(TuoGuan(new MaJiang(0), 1, true));
            }
            else
            {
                StartCoroutine(TuoGuan(outPai, 1, true));
            }
            foreach (GameObject item in MyShouPai)
            {
                if (item.GetComponent<DZMJ_MjAction>() != null)
                {
                    UnityEngine.Object.Destroy(item.GetComponent<DZMJ_MjAction>());
                }
            }
            TimeCount.GetComponent<DZMJ_Countdowntimer>().OnTimeStop = null;
        };
    }

    private IEnumerator DelayeChuPaiTimer(MaJiang ouPai, float secondes)
    {
        yield return new WaitForSeconds(secondes);
        ChuPaiTimer(ouPai);
    }


    private void LanPaiTimer()
    {
        LanPaiTimer(false);
    }
    /// <summary>
    /// This gives a 5 s window for a claim decision. isMyOutPai re-enables the player's tiles when
    /// the window closes.
    /// </summary>
    private void LanPaiTimer(bool isMyOutPai)
    {
        TimeCount.GetComponent<DZMJ_Countdowntimer>().BeginToCount();
        TimeCount.GetComponent<DZMJ_Countdowntimer>().WaitTime = 5f;
        TimeCount.GetComponent<DZMJ_Countdowntimer>().OnTimeStop = () =>
        {
            if (isMyOutPai)
            {
                foreach (GameObject item in MyShouPai)
                {
                    if (item.GetComponent<DZMJ_MjAction>() == null)
                    {
                        item.AddComponent<DZMJ_MjAction>();
                    }
                }
                CanOutCard = true;
            }
            DestoryHuPaiTiShi();
            SetAllButtonEnable();


            // If a discard is still due, ChuPaiTimer replaces this callback with its own 9 s one.
            // Otherwise the callback is cleared, and TuoGuan runs if the turn is the local seat's.
            if (!IsTingPaiIng && CanOutCard)
            {
                ChuPaiTimer();
            }
            else
            {
                TimeCount.GetComponent<DZMJ_Countdowntimer>().OnTimeStop = null;
                if (OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
                {
                    StartCoroutine(TuoGuan(new MaJiang(0), 0.5f, false));
                }
            }
            // The cleanup below runs in both cases, after the countdown has been re-armed or
            // cleared.
            if (CanTing) { CanTing = false; }
            DestoryMoreAnGang();
            LanPaiDropAction();
        };
    }




    //多次吃和打
    private void DuoChiLanPaiTimer()
    {
        // This is a 9 s window. On expiry it hides the buttons, re-sorts the hand with true, and
        // moves on to a discard countdown through ChuPaiTimer, which replaces this callback.
        TimeCount.GetComponent<DZMJ_Countdowntimer>().BeginToCount();
        TimeCount.GetComponent<DZMJ_Countdowntimer>().WaitTime = 9f;
        TimeCount.GetComponent<DZMJ_Countdowntimer>().OnTimeStop = () =>
        {
            SetAllButtonEnable();
            ShouPaiPaiXu(true);
            LanPaiDropAction();
            ChuPaiTimer();
            DestoryMoreAnGang();
        };
    }

    /// <summary>
    /// This stops the countdown and detaches its callback. Every other timer method in this file
    /// either calls it or overwrites OnTimeStop.
    /// </summary>
    public void EnableTimer()
    {
        TimeCount.GetComponent<DZMJ_Countdowntimer>().StopToCount();
        TimeCount.GetComponent<DZMJ_Countdowntimer>().OnTimeStop = null;
    }
    public void SetUpAnOtherTimer()
    {
        EnableTimer();
        // Unlike ChuPaiTimer, this makes every tile clickable whatever the ting or tuoguan flags
        // are.
        foreach (GameObject item in MyShouPai)
        {
            if (item.GetComponent<DZMJ_MjAction>() == null)
            {
                item.AddComponent<DZMJ_MjAction>();
            }
        }
        ChuPaiTimer();
    }
    /// <summary>
    /// After the delay, which defaults to 1 s, this calls only ChuPaiTimer, so the flag checks
    /// there still apply.
    /// </summary>
    public IEnumerator DelayeSetUpAnOtherTimer(float secondes = 1f)
    {
        yield return new WaitForSeconds(secondes);
        ChuPaiTimer();
    }

    private void ZiDongHuTimer(MaJiang mj, bool isZimo)
    {
        TimeCount.GetComponent<DZMJ_Countdowntimer>().BeginToCount();
        TimeCount.GetComponent<DZMJ_Countdowntimer>().WaitTime = 5f;
        // After 5 s the win is taken automatically: ZiMoAction when isZimo is set, otherwise
        // HuPaiAction with the same tile.
        TimeCount.GetComponent<DZMJ_Countdowntimer>().OnTimeStop = () =>
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            if (isZimo)
            {
                ZiMoAction(mj);
            }
            else
            {
                HuPaiAction(mj);
            }
            TimeCount.GetComponent<DZMJ_Countdowntimer>().OnTimeStop = null;
        };
    }




    public void SetAllButtonEnable()
    {
        SetAllButtonEnable(false);
    }
    /// <summary>
    /// Every button in Button_LanPai is hidden. With cancleButton true, the one named
    /// "quxiao_button" is shown instead.
    /// </summary>
    public void SetAllButtonEnable(bool cancleButton)
    {
        foreach (GameObject item in Button_LanPai.Values)
        {
            if (cancleButton == true && item.name.Equals("quxiao_button"))
            {
                item.active = true;
            }
            else
            {
                item.active = false;
            }
        }
    }

    private IEnumerator SetButton(string buttonName1, string buttonName2, bool enable, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Once the game status is Ending, a request to show the buttons hides both instead. Both
        // names must be keys of Button_LanPai, or the lookup throws.
        if (enable && gameStatus != GameStatus.Ending)
        {
            Button_LanPai[buttonName1].active = true;
            Button_LanPai[buttonName2].active = true;
        }
        else
        {
            Button_LanPai[buttonName1].active = false;
            Button_LanPai[buttonName2].active = false;
        }
    }
    #endregion
}
