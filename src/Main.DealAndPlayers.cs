/*
 * Runs the table's opening sequence and seat display for Main. PlayingPaiQiang glides the four
 * wall parents into place and then calls CreateShouPai, which builds thirteen hidden tiles per
 * seat and starts the dice. AnimationStep (coroutine chain) or ShopPlayStep (driven by SpDhStep
 * flags) then reveals the local hand in groups of 4, 4, 4 and 1 behind temporary masks.
 * PaiQiangReduce picks a starting wall from the dice and dealer, and RemovePaiQiang takes 52 tiles
 * out of the walls. Seat methods map absolute desk indices to screen directions, fill the player
 * slots and info panels, and clear a slot when a player leaves. Small parsers turn hex strings,
 * digit arrays and comma lists into bytes or MaJiang lists.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;

public partial class Main : GameParent
{
    /// <summary>
    /// Two-phase wall animation that advances a little on each call. IsPlayPaiQaingstep1 and
    /// IsPlayPaiQaingstep2 act as a state machine: phase one ends by setting phase two, and phase
    /// two ends by clearing its flag and dealing the hands.
    /// </summary>
    private void PlayingPaiQiang() //排抢的移动方法
    {
        if (IsPlayPaiQaingstep1)
        {
            // Each Lerp moves a wall a fraction deltaTime*speedPaiQaing of its remaining distance.
            // For example, speed 5 at deltaTime 0.02 closes 10% per call, so a wall approaches its
            // target but never lands on it exactly.
            Vector3 myPos = new Vector3(0, 1.12f, 2.86f);
            Vector3 leftPos = new Vector3(2.93f, 1.12f, -0.75f);
            Vector3 rightPos = new Vector3(-3.23f, 1.12f, -0.75f);
            Vector3 dmPos = new Vector3(0, 1.12f, -4.2f);

            MyPQParent.transform.position = Vector3.Lerp(MyPQParent.transform.position, myPos, Time.deltaTime * speedPaiQaing);
            DmPQParent.transform.position = Vector3.Lerp(DmPQParent.transform.position, dmPos, Time.deltaTime * speedPaiQaing);
            LeftPQParent.transform.position = Vector3.Lerp(LeftPQParent.transform.position, leftPos, Time.deltaTime * speedPaiQaing);
            RightPQParent.transform.position = Vector3.Lerp(RightPQParent.transform.position, rightPos, Time.deltaTime * speedPaiQaing);

            // Only MyPQParent is tested, against a squared distance of 0.1 (about 0.32 units), and
            // the other walls are assumed to arrive together. Phase two begins in the same call
            // because its check follows directly.
            if ((MyPQParent.transform.position - myPos).sqrMagnitude < 0.1f)
            {
                IsPlayPaiQaingstep1 = false;
                IsPlayPaiQaingstep2 = true;

                // FengJuAni runs only in YiQuanSai mode, once, at the hand-over between the two
                // phases.
                if (GlobalClass.IsYiQuanSai)
                {
                    this.FengJuAni();
                }
            }
        }
        if (IsPlayPaiQaingstep2)
        {
            // Phase two lifts all four walls to y = 3.812 while PaiDian sinks toward (0, -0.5, 0).
            Vector3 myPos = new Vector3(0, 3.812f, 2.7f);
            Vector3 leftPos = new Vector3(2.8f, 3.812f, 0);
            Vector3 rightPos = new Vector3(-3.0f, 3.812f, 0);
            Vector3 dmPos = new Vector3(0, 3.812f, -2.9f);
            MyPQParent.transform.position = Vector3.Lerp(MyPQParent.transform.position, myPos, Time.deltaTime * speedPaiQaing);
            DmPQParent.transform.position = Vector3.Lerp(DmPQParent.transform.position, dmPos, Time.deltaTime * speedPaiQaing);
            LeftPQParent.transform.position = Vector3.Lerp(LeftPQParent.transform.position, leftPos, Time.deltaTime * speedPaiQaing);
            RightPQParent.transform.position = Vector3.Lerp(RightPQParent.transform.position, rightPos, Time.deltaTime * speedPaiQaing);

            Vector3 vestPos = new Vector3(0, -0.5f, 0);
            PaiDian.transform.position = Vector3.Lerp(PaiDian.transform.position, vestPos, Time.deltaTime * speedPaiQaing);
            // Lerp alone would never make the position equal the target, so PaiDian is snapped
            // once it is within about 0.032 units (squared distance 0.001). Without this snap the
            // equality test below would never pass.
            if ((PaiDian.transform.position - vestPos).sqrMagnitude < 0.001f)
            {
                PaiDian.transform.position = vestPos;
            }
            // The flag is cleared before CreateShouPai so the hands are built only once, even
            // though this method keeps being called.
            if (PaiDian.transform.position == vestPos)
            {
                IsPlayPaiQaingstep2 = false;

                CreateShouPai(MyListMajiang);
            }
        }
    }

    /// <summary>
    /// Gives the tiles a slight uneven look by pushing child i of every wall by the same random
    /// amount in [0, 0.1). My and opposite walls move along z, and left and right walls along x.
    /// Each wall parent must have at least 34 children, or GetChild throws.
    /// </summary>
    private void ChangLittlePos()
    {
        System.Random r = new System.Random();
        for (int i = 0; i < 34; i++)
        {
            // NextDouble returns a value in [0, 1), so 0.73 becomes an offset of 0.073.
            float pos = (float)r.NextDouble() / 10;

            Transform myTrans = MyPQParent.transform.GetChild(i);
            myTrans.position = new Vector3(myTrans.position.x, myTrans.position.y, myTrans.position.z + pos);

            Transform leftTrans = LeftPQParent.transform.GetChild(i);
            leftTrans.position = new Vector3(leftTrans.position.x + pos, leftTrans.position.y, leftTrans.position.z);

            Transform rightTrans = RightPQParent.transform.GetChild(i);
            rightTrans.position = new Vector3(rightTrans.position.x + pos, rightTrans.position.y, rightTrans.position.z);

            Transform dmTrans = DmPQParent.transform.GetChild(i);
            dmTrans.position = new Vector3(dmTrans.position.x, dmTrans.position.y, dmTrans.position.z + pos);
        }
    }

    /// <summary>
    /// Builds thirteen hand tiles for each of the four seats at far-off positions, all inactive.
    /// Only the local hand gets faces from currentList, so the list needs at least 13 entries.
    /// Afterwards it triggers the dealer marker and the dice coroutine.
    /// </summary>
    private void CreateShouPai(List<MaJiang> currentList)
    {
        Vector3 myPos = new Vector3(-20, 1.35f, -25);
        Vector3 leftPos = new Vector3(-25, 1.35f, 12);
        Vector3 rightPos = new Vector3(25, 1.35f, -12);
        Vector3 dmPos = new Vector3(12, 1.35f, 25);

        // An x of 360 degrees is the same rotation as 0. The seats differ only in yaw: 180, 270,
        // 90 and 0.
        MyRotation.eulerAngles = new Vector3(360, 180, 0);
        LeftRotation.eulerAngles = new Vector3(360, 270, 0);
        RightRotation.eulerAngles = new Vector3(360, 90, 0);
        DmRotation.eulerAngles = new Vector3(360, 0, 0);
        for (int i = 0; i < 13; i++)
        {
            // Local tiles are drawn with their value and spaced 2 units apart along x, so tile 12
            // ends up 24 units from tile 0.
            GameObject go = CreatePai(myPos, MyRotation, MySPParent.transform, "MySP", "MySp_" + i);
            MJCreater.Draw(currentList[i], go, Texture_MaJiang);
            go.layer = 10;
            go.active = false;

            MyShouPai.Add(go);
            myPos.x += 2f;
            go.AddComponent<BoxCollider>();
            // The BoxCollider and MjValueAttribute let a clicked local tile be hit and report its
            // MaJiang value. The other seats' tiles get neither.
            go.AddComponent<MjValueAttribute>().MjAttribute = currentList[i];
        }


        for (int i = 0; i < 13; i++)
        {
            GameObject go = CreatePai(leftPos, LeftRotation, LeftSPParent.transform, "LeftSP", "LeftSP_" + i, true);
            go.active = false;

            LeftShouPai.Add(go);
            // After tile 11 the step grows from 2 to 5.1416, so each opponent's 13th tile sits
            // apart from the other twelve.
            if (i == 11)
            {
                leftPos.z -= 5.1416f;
            }
            else
            {
                leftPos.z -= 2f;
            }
        }
        for (int i = 0; i < 13; i++)
        {
            GameObject go = CreatePai(rightPos, RightRotation, RightSPParent.transform, "RightSP", "RightSP_" + i, true);
            go.active = false;
            RightShouPai.Add(go);
            if (i == 11)
            {
                rightPos.z += 5.1416f;
            }
            else
            {
                rightPos.z += 2f;
            }

        }
        for (int i = 0; i < 13; i++)
        {
            GameObject go = CreatePai(dmPos, DmRotation, DmSPParent.transform, "DmSP", "DmSP_" + i, true);
            go.active = false;

            DmShouPai.Add(go);
            if (i == 11)
            {
                dmPos.x -= 5.1416f;
            }
            else
            {
                dmPos.x -= 2f;
            }
        }

        // Dealing ends here. The revealing animation is started elsewhere, for example through
        // ShouPaiAnimation.
        ZhiSaiZi(ZhuangJiaIndex);
        StartCoroutine(PlayDicesAnimation(ShaiZiNum));
    }

    private void ShouPaiAnimation()//手牌的反转
    {
        StartCoroutine(AnimationStep(1, anclip));
    }

    /// <summary>
    /// Each call reveals one group, waits 0.8 s, removes its masks and starts the next step as a
    /// new coroutine, for about 3.2 s over steps 1 to 4. Odd steps play fanpai1 and even steps
    /// fanpai2.
    /// </summary>
    private IEnumerator AnimationStep(int step, AnimationClip clip)//当前玩家发牌的动画
    {
        if (step < 4)
        {
            //这里播放发牌声音
            if (step == 1 || step == 3)
            {
                AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["fanpai1"]);
            }
            else
            {
                AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["fanpai2"]);
            }
            // The group for step s covers indices (s-1)*4 to (s-1)*4+3: step 1 covers 0–3, step 2
            // covers 4–7 and step 3 covers 8–11. Step 4 handles only tile 12.
            for (int i = ((step - 1) * 4); i < ((step - 1) * 4 + 4); i++)
            {
                MyShouPai[i].active = true;
                MyShouPai[i].AddComponent<Animation>();
                // Each tile gets its own clip name, animation0 to animation12, so one shared clip
                // can play on every tile independently.
                MyShouPai[i].animation.AddClip(clip, "animation" + i);
                MyShouPai[i].animation.Play("animation" + i);
                SetZheZhao(i); // 给手牌添加遮罩
            }
        }
        else
        {
            //这里播放发牌声音
            AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["fanpai2"]);
            MyShouPai[12].active = true;
            MyShouPai[12].AddComponent<Animation>();
            MyShouPai[12].animation.AddClip(clip, "animation12");
            MyShouPai[12].animation.Play("animation12");
            SetZheZhao(12); // 给手牌添加遮罩
        }

        yield return new WaitForSeconds(0.8f);
        if (step < 4)
        {
            for (int i = ((step - 1) * 4); i < ((step - 1) * 4 + 4); i++)
            {
                RemoveZheZhao(i); // 当前动画播放完成 需要去掉牌的遮罩
            }
        }
        else
        {
            RemoveZheZhao(12); // 当前动画播放完成 需要去掉牌的遮罩
        }
        step++;
        // After step 4, step becomes 5 and the chain stops. The finishing block then shows ShiWei
        // and GeWei, sorts the hand and clears IsEndTouzi.
        if (step < 5)
        {
            StartCoroutine(AnimationStep(step, clip));
        }
        else
        {
            ShiWei.active = true;//手牌动画结束，显示时为动态显示
            GeWei.active = true;
            ShouPaiPaiXu(false);
            IsEndTouzi = false;
            // Only the dealer's client asks the server for the next playable tile, which keeps the
            // request to one per table.
            if (ZhuangJiaIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
            {
                RequestSendCard(); // 向服务器发送请求 获取可在玩的牌 （如果是庄家发送请求）
            }
        }
    }
    /// <summary>
    /// 设置手牌的遮罩
    /// </summary>
    /// <param name="index"></param>
    private void SetZheZhao(int index)
    {
        // Masks are found by the name zhezhao_<index>, so asking twice for the same index reuses
        // the first mask. GameObject.Find only sees active objects.
        GameObject zhezhao = GameObject.Find("zhezhao_" + index);
        if (zhezhao != null)
        {
            return; // 如果有就直接返回 不重新创建
        }
        zhezhao = (GameObject)UnityEngine.Object.Instantiate(FaPaiZheZhao);
        zhezhao.name = "zhezhao_" + index;
        zhezhao.tag = "ZheZhao";
        // The mask takes the tile's x but keeps its own z, and its y is the prefab's instantiated
        // height minus 8.3.
        zhezhao.transform.position = new Vector3(MyShouPai[index].transform.position.x, zhezhao.transform.position.y - 8.3f, zhezhao.transform.position.z);
    }
    /// <summary>
    /// 移除遮罩
    /// </summary>
    /// <param name="index"></param>
    private void RemoveZheZhao(int index)
    {
        // Relies on the zhezhao_<index> name that SetZheZhao gives each mask.
        GameObject zhezhao = GameObject.Find("zhezhao_" + index);
        UnityEngine.Object.Destroy(zhezhao);
    }
    /// <summary>
    /// Starts one ShopPlayStep coroutine for every SpDhStep flag that is still set. The flags
    /// change only when ShopPlayStep sees a group finish turning, so repeated calls keep starting
    /// coroutines until then.
    /// </summary>
    private void ShouPaiDonghua()//手牌播放动画的方法
    {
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
    /// <summary>
    /// 逐步播放动画 步骤
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    private IEnumerator ShopPlayStep(int step)
    {
        // Group indices follow the same (step-1)*4 rule as AnimationStep: 0–3, 4–7 and 8–11, with
        // tile 12 alone in step 4. Each coroutine waits 0.5 s and then turns every tile in the
        // group by one Slerp increment.
        if (step < 4)
        {
            for (int i = (step - 1) * 4; i < (step - 1) * 4 + 4; i++)
            {
                SetShopPaiActiveTrue(i);
                SetZheZhao(i); // 添加遮罩
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = (step - 1) * 4; i < (step - 1) * 4 + 4; i++)
            {
                FourShouPai(i);
            }
            // The step advances once the group's last tile is within 1 degree of (270,180,0).
            // Until then, later calls keep turning the tiles.
            if (Quaternion.Angle(MyShouPai[step * 4 - 1].transform.rotation, Quaternion.Euler(270, 180, 0)) < 1f)
            {
                //盖牌
                for (int i = (step - 1) * 4; i < (step - 1) * 4 + 4; i++)
                {
                    RemoveZheZhao(i); // 动画播放完成 需要移除遮罩
                }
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
                }
            }
        }
        else
        {
            SetShopPaiActiveTrue(12);
            SetZheZhao(12); // 添加遮罩
            yield return new WaitForSeconds(0.5f);
            FourShouPai(12);
            // The last step ends the whole reveal: it clears IsPlayShopPai so ShouPaiDonghua stops
            // starting coroutines, then shows ShiWei and GeWei, sorts the hand and clears
            // IsEndTouzi. Unlike AnimationStep, it sends no dealer request.
            if (Quaternion.Angle(MyShouPai[12].transform.rotation, Quaternion.Euler(270, 180, 0)) < 1f)
            {
                RemoveZheZhao(12);   // 动画播放完成 需要移除遮罩
                SpDhStep4 = false;
                IsPlayShopPai = false;
                ShiWei.active = true;
                GeWei.active = true;
                ShouPaiPaiXu(false);
                IsEndTouzi = false;
            }
        }
    }
    /// <summary>
    /// 将选中的牌一个个的显示
    /// </summary>
    /// <param name="index"></param>
    private void SetShopPaiActiveTrue(int index)
    {
        MyShouPai[index].active = true;
    }
    /// <summary>
    /// 四张牌向上奉起
    /// </summary>
    private void FourShouPai(int index)
    {
        // Every tile in the hand has the same target orientation, (270, 180, 0). The callers
        // compare against this angle with Quaternion.Angle to tell when turning is done.
        ChaneRotation(MyShouPai[index], new Vector3(270, 180, 0));
    }
    /// <summary>
    /// 改变牌的角度
    /// </summary>
    /// <param name="mj"></param>
    /// <param name="endRotation"></param>
    private void ChaneRotation(GameObject mj, Vector3 endRotation)
    {
        Quaternion qu = Quaternion.identity;
        qu.eulerAngles = endRotation;
        Transform mjTrans = mj.transform;
        // Slerp with a factor of speedShouPaiRotation*deltaTime closes a fixed fraction of the
        // remaining angle on each call. For example, 6 * 0.02 = 0.12 turns 12% of the gap, so the
        // tile gets close but needs a threshold to finish.
        mjTrans.rotation = Quaternion.Slerp(mjTrans.rotation, qu, speedShouPaiRotation * Time.deltaTime);
    }
    /// <summary>
    /// 将麻将移动到指定位置
    /// </summary>
    /// <param name="mj">麻将牌的游戏物体</param>
    /// <param name="endRotation"></param>
    private void ChangePosition(GameObject mj, Vector3 endPos)
    {
        float speed = 4f;
        // MoveTowards moves at a constant 4 units per second and never overshoots. At 50 fps that
        // is 0.08 units per call until endPos is reached exactly.
        mj.transform.position = Vector3.MoveTowards(mj.transform.position, endPos, speed * Time.deltaTime);
    }

    /// <summary>
    /// Picks the seat whose wall dealing starts from, maps absolute seat numbers to this client's
    /// four wall lists, and then starts the removal chain.
    /// </summary>
    private void PaiQiangReduce()//减去牌墙的方法--重点
    {

        int playerIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;//玩家自己的index
        int zhuangJiaIndex = this.ZhuangJiaIndex;//庄家的索引
        int touzinum = this.ShaiZiNum;

        //庄家开始抽牌的方向
        Direction = 0;
        // The dice total chooses the start wall: 5 or 9 gives the dealer; 3, 7 or 11 the seat two
        // away; 2, 6 or 10 the next seat (3 wraps to 0); 4, 8 or 12 the previous seat (0 wraps to
        // 3). For example, dealer 1 with a 7 gives 1-2 < 0, so the start is 3. Any other total
        // leaves Direction at 0.
        if (touzinum == 5 || touzinum == 9)
        {
            Direction = zhuangJiaIndex;
        }
        else if (touzinum == 3 || touzinum == 7 || touzinum == 11)
        {
            if (zhuangJiaIndex - 2 >= 0)
            {
                Direction = (zhuangJiaIndex - 2);
            }
            else
                Direction = zhuangJiaIndex + 2;

        }
        else if (touzinum == 2 || touzinum == 6 || touzinum == 10)
        {
            if (zhuangJiaIndex == 3)
            {
                Direction = 0;
            }
            else
                Direction = zhuangJiaIndex + 1;

        }
        else if (touzinum == 4 || touzinum == 8 || touzinum == 12)
        {
            if (zhuangJiaIndex == 0)
            {
                Direction = 3;
            }
            else
                Direction = zhuangJiaIndex - 1;
        }


        // The dictionary is cleared first because Add throws on a key that already exists, so
        // refilling without it would fail on the next deal.
        DicPaiQaing.Clear();
        //存拍槢字典，这里是获取当前玩家的相对位置 当前是0  右边是1 对面为2  左边是3
        //假设玩家自己在真正的0，下家是在1，上家是2，在上家的下家是3
        switch (playerIndex) //这里是看自己在真正0位置中的值
        {
            // Across all four cases, absolute seat s maps by (s - playerIndex) mod 4: 0 is
            // MyPaiQiang, 1 RightPaiQiang, 2 DmPaiQiang and 3 LeftPaiQiang.
            // PaiQiangReduceDirection follows the same mapping. A playerIndex outside 0–3 leaves
            // the dictionary empty, and the lookup in RemovePaiQiang would then throw.
            case 0://说明玩家自己位置不变
                DicPaiQaing.Add(0, MyPaiQiang);
                DicPaiQaing.Add(1, RightPaiQiang);
                DicPaiQaing.Add(2, DmPaiQiang);
                DicPaiQaing.Add(3, LeftPaiQiang);

                if (Direction == 0)//玩家自己的方向是自己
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

            case 1://(对应自己在真正0位置的左边玩家)
                //假设玩家在1，下家是在单前，上家是0，在上家的下家是右边
                DicPaiQaing.Add(0, LeftPaiQiang);
                DicPaiQaing.Add(1, MyPaiQiang);
                DicPaiQaing.Add(2, RightPaiQiang);
                DicPaiQaing.Add(3, DmPaiQiang);
                if (Direction == 0)//在0方向抽牌
                {
                    PaiQiangReduceDirection = DeskDircetion.左边;
                }
                else if (Direction == 1)//在1方向抽牌
                {
                    PaiQiangReduceDirection = DeskDircetion.当前;
                }
                else if (Direction == 2)//在2方向抽牌
                {
                    PaiQiangReduceDirection = DeskDircetion.右边;
                }
                else//在3方向抽牌
                {
                    PaiQiangReduceDirection = DeskDircetion.对面;
                }
                break;

            case 2:
                //假设玩家在2，下家是在右边，上家是1，在上家的下家是当前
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
                //假设玩家在3，下家是在0，上家是2，在上家的下家是对面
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
            default: break;
        }

        // Dealing runs as a chain of coroutines spaced 0.2 s apart rather than in a single frame.
        StartCoroutine(RemovePaiQiang(Direction, touzinum));
    }

    /// <summary>
    /// Removes the pai qiang.
    /// </summary>
    /// <returns>The pai qiang.</returns>
    /// <param name='direction'>Direction.</param>
    /// <param name='touzinum'>Touzinum.</param>
    private IEnumerator RemovePaiQiang(int direction, int touzinum)
    {
        // Uses the field pos as a count of tiles already taken. Starting from 0, twelve calls take
        // 4 tiles each (48), then four calls take 1 each, which ends at 52 tiles after 16 calls,
        // about 3.2 s.
        List<GameObject> reducePaiqiang = DicPaiQaing[direction];
        if (pos < 48)
        {
            for (int i = 0; i < 4; i++)//按顺序抽牌 每个方向4张
            {
                // While the start wall has more than touzinum*2 tiles, tiles come from index
                // touzinum*2 of that wall. Otherwise they come from the front of the previous
                // seat's wall, with 0 wrapping to 3, and PaiQiangIndex records which wall that is.
                if (DicPaiQaing[direction].Count <= touzinum * 2)//如果当前方向不够抽，则逆方向抽牌
                {
                    if (direction == 0)
                    {
                        reducePaiqiang = DicPaiQaing[3];
                        PaiQiangIndex = 3;
                    }
                    else
                    {
                        reducePaiqiang = DicPaiQaing[direction - 1];
                        PaiQiangIndex = direction - 1;
                    }

                    // If the previous wall is already empty, the wall two seats back is used
                    // instead: direction 1 goes to 3, 0 goes to 2, and the rest go to direction-2.
                    // That wall must still hold tiles, or the index 0 access throws.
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

                    GameObject.Destroy(reducePaiqiang[0]);
                    reducePaiqiang.RemoveAt(0);
                }
                else
                {
                    // Removing at the same index again and again takes consecutive tiles, because
                    // each RemoveAt shifts the later items down. For example, with a dice total of
                    // 7, tiles are taken one after another from position 14.
                    GameObject.Destroy(reducePaiqiang[touzinum * 2]);
                    reducePaiqiang.RemoveAt(touzinum * 2);
                }
                pos++;
            }
        }
        else
        {
            // From the 49th tile on, one tile per call comes from the front of the wall at
            // PaiQiangIndex, stepping back one seat (0 wraps to 3) when that wall is empty.
            // PaiQiangIndex is set here or by the fallback above.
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
            GameObject.Destroy(reducePaiqiang[0]);
            reducePaiqiang.RemoveAt(0);
            pos++;
        }


        yield return new WaitForSeconds(0.2f);
        // The next call is started only after the 0.2 s wait, so removals are spaced out visibly.
        // The chain ends once pos reaches 52.
        if (pos < 52)
        {
            StartCoroutine(RemovePaiQiang(direction, touzinum));
        }
    }

    /// <summary>
    /// Adds the user info.
    /// </summary>
    /// <param name='user'>User.</param>
    private void AddUserInfo(UserInfo user)
    {
        // Skips a user whose UserID is already in the right, opposite or left slot. Otherwise it
        // places the user by screen direction, then sets up voice, hand and info panel in that
        // order.
        int deskIndex = (int)user.DeskIndex;

        // Only the three other seats are compared; the local player's slot is not part of this
        // check.
        if (user.UserID == RightPlayer.UserID || user.UserID == DmPlayer.UserID || user.UserID == LeftPlayer.UserID)
        {
            UnityEngine.Debug.Log("重复进入：userID:" + user.UserID);
            return;
        }
        user.DeskDirection = getPlayerDirection(deskIndex);//一个圆圈的位置

        user.Head = LogoLoad.GetLogo(user.LogoName, user.UserID, user.Sex);//玩家头像




        //为用户信息赋值 玩家的信息
        switch (user.DeskDirection)
        {
            case DeskDircetion.当前:
                // The local seat replaces GlobalClass.CurrentPlayer itself, so later code that
                // reads CurrentPlayer, such as the dealer check and the match-room name hiding,
                // sees this object.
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
        //初始化声音



        YuYinShound[deskIndex] = Common.InitHumenSound(user.Sex, YuYinShound);
        //初始化 手牌
        InitHand(user);
        // 开始显示玩家信息
        DisPlayerInfo(user);
    }

    /// <summary>
    /// Diss the player info.
    /// </summary>
    /// <param name='user'>User.</param>
    private void DisPlayerInfo(UserInfo user)
    {
        // The seat light is turned off first and turned back on at the end only if the user is
        // ready, so a player who is not ready shows no light.
        LightColor((int)user.DeskIndex, false);//有灯光的颜色
        string sex = user.Sex ? "boy_" : "girl_";
        int direction = (int)user.DeskDirection;

        // In a match room, every player except the local one is shown as 比赛玩家 followed by the
        // direction number, for example 比赛玩家2 for the opposite seat.
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {//比赛玩家的名字需要替换
            NickName["player_nickname_" + direction].GetComponent<GUI_Text>().Text = user.NickName;//显示玩家的昵称
        }
        else
        {
            //是比赛房间且不是玩家自己，就隐藏名字
            if (!user.Equals(GlobalClass.CurrentPlayer))
            {
                NickName["player_nickname_" + direction].GetComponent<GUI_Text>().Text = "比赛玩家" + (int)user.DeskDirection;//显示玩家的昵称
            }
            else
            {
                NickName["player_nickname_" + direction].GetComponent<GUI_Text>().Text = user.NickName;//显示玩家的昵称
            }
        }
        ShowPlayerInfo(user);//这里显示的是游戏刚开始进来的时候 出现的头像 等
        // Colours follow the absolute desk index (0 red, 1 yellow, 2 blue, 3 green), while the UI
        // keys use the screen direction. A seat therefore keeps its colour on every client,
        // wherever it appears on screen.
        switch ((int)user.DeskIndex)
        {
            case 0:
                NickName["player_nickname_" + direction].GetComponent<GUI_Text>().color = new Color(255 / 255f, 174 / 255f, 134 / 255f);
                PlayerInfo["name_player_" + direction].renderer.material.color = new Color(255 / 255f, 174 / 255f, 134 / 255f);
                PlayerInfo["information_float" + direction].renderer.material.mainTexture = PlayColor["information_red"];
                break;
            case 1:
                NickName["player_nickname_" + direction].GetComponent<GUI_Text>().color = new Color(199 / 255f, 166 / 255f, 98 / 255f);
                PlayerInfo["name_player_" + direction].renderer.material.color = new Color(199 / 255f, 166 / 255f, 98 / 255f);
                PlayerInfo["information_float" + direction].renderer.material.mainTexture = PlayColor["information_yellow"];
                break;
            case 2:
                NickName["player_nickname_" + direction].GetComponent<GUI_Text>().color = new Color(105 / 255f, 194 / 255f, 231 / 255f);
                PlayerInfo["name_player_" + direction].renderer.material.color = new Color(105 / 255f, 194 / 255f, 231 / 255f);
                PlayerInfo["information_float" + direction].renderer.material.mainTexture = PlayColor["information_blue"];
                break;
            case 3:
                NickName["player_nickname_" + direction].GetComponent<GUI_Text>().color = new Color(162 / 255f, 199 / 255f, 98 / 255f);
                PlayerInfo["name_player_" + direction].renderer.material.color = new Color(162 / 255f, 199 / 255f, 98 / 255f);
                PlayerInfo["information_float" + direction].renderer.material.mainTexture = PlayColor["information_green"];
                break;
            default:
                break;
        }
        if (user.IsReady)
        {
            LightColor((int)user.DeskIndex, true);//亮灯
        }
    }

    /// <summary>
    /// Fills the info panel for the user's screen direction. All keys are built as prefix plus
    /// direction number, so each dictionary needs entries for directions 0–3.
    /// </summary>
    private void ShowPlayerInfo(UserInfo user)
    {
        int direction = (int)user.DeskDirection;


        UserMoney["moneynum_" + direction].gameObject.active = true;


        // The money label shows chips (ChouMa) in white in YiQuanSai mode, stays blank for other
        // players in a match room, and otherwise shows WalletMoney. "N0" adds group separators and
        // no decimals, so 1234567 shows as 1,234,567 under a comma-grouping culture.
        if (GlobalClass.IsYiQuanSai)
        {
            UserMoney["moneynum_" + direction].GetComponent<GUI_Text>().Text = user.ChouMa.ToString("N0");
            UserMoney["moneynum_" + direction].GetComponent<GUI_Text>().color = Color.white;
        }
        else if (GlobalClass.CurrentRoomInfo.bMatchRoom && !object.ReferenceEquals(GlobalClass.CurrentPlayer, user))
        {
            UserMoney["moneynum_" + direction].GetComponent<GUI_Text>().Text = string.Empty;
        }
        else
        {
            UserMoney["moneynum_" + direction].GetComponent<GUI_Text>().Text = user.WalletMoney.ToString("N0");
        }
        PlayerInfo["informoney_" + direction].GetComponent<SpriteText>().Text = user.WalletMoney.ToString("N0");
        //vip的设置，是 false， 显示vip 外框的光效
        if (user.IsVIP > 0)
        {
            // VIP 1 only swaps in the vip1 material. VIP 2 and 3 also play button_animation_new
            // and add a UV scroller at speed 0.01, with material vip2 or vip3. Any level of 1 or
            // more turns the frame renderer on.
            PlayerInfo["money_infor_" + direction].renderer.enabled = true;
            if (user.IsVIP == 1)
            {
                PlayerInfo["money_infor_" + direction].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip1"] as Material;
            }
            else if (user.IsVIP == 2)
            {
                AnimationClip vipClip = AssetsLoader.CoomonRes.Spare1["button_animation_new"] as AnimationClip;

                // An Animation component is added only when none exists yet, because the clip is
                // added again on every call.
                if (PlayerInfo["money_infor_" + direction].GetComponent<Animation>() == null)
                {
                    PlayerInfo["money_infor_" + direction].AddComponent<Animation>();
                }
                PlayerInfo["money_infor_" + direction].animation.AddClip(vipClip, "button_animation_new");
                PlayerInfo["money_infor_" + direction].animation.clip = vipClip;
                PlayerInfo["money_infor_" + direction].animation.Play("button_animation_new");//播放vip框的动画

                UVScroller_DecalTex un = PlayerInfo["money_infor_" + direction].AddComponent<UVScroller_DecalTex>();
                un.scrollSpeed = 0.01f;
                un.OldSpeed = 0.01f;
                PlayerInfo["money_infor_" + direction].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip2"] as Material;//设置vip框的材质

            }
            else if (user.IsVIP == 3)
            {
                AnimationClip vipClip = AssetsLoader.CoomonRes.Spare1["button_animation_new"] as AnimationClip;
                PlayerInfo["money_infor_" + direction].renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip3"] as Material;//设置vip框的材质
                if (PlayerInfo["money_infor_" + direction].GetComponent<Animation>() == null)
                {
                    PlayerInfo["money_infor_" + direction].AddComponent<Animation>();
                }
                PlayerInfo["money_infor_" + direction].animation.AddClip(vipClip, "button_animation_new");
                PlayerInfo["money_infor_" + direction].animation.clip = vipClip;
                PlayerInfo["money_infor_" + direction].animation.Play("button_animation_new");//播放vip框的动画
                UVScroller_DecalTex un = PlayerInfo["money_infor_" + direction].AddComponent<UVScroller_DecalTex>();
                un.scrollSpeed = 0.01f;
                un.OldSpeed = 0.01f;
            }
        }
        else
        {
            // A level of 0 or below hides the VIP frame.
            PlayerInfo["money_infor_" + direction].renderer.enabled = false;
        }
        NickName["player_nickname_" + direction].active = true;
        PlayerInfo["head_" + direction].active = true;
        // 是比赛房间且不是玩家自己，就隐藏经验等级
        if (GlobalClass.CurrentRoomInfo.bMatchRoom && !object.ReferenceEquals(GlobalClass.CurrentPlayer, user))
        {
            PlayerInfo["level_" + direction].active = false;
        }
        else
        {
            PlayerInfo["level_" + direction].active = true;
        }
        PlayerInfo["name_player_" + direction].GetComponent<TextMesh>().text = user.NickName;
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

        // 等級匹配
        int level = 0;
        int nextExp = 0;
        // The helper fills in level and nextExp. The level picks the texture key (level3 for level
        // 3), and the label reads (experience/nextExp).
        Common.GetExperienceLevelHelp(20038400, user.Experience, ref level, ref nextExp);
        PlayerInfo["level_" + direction].GetComponent<Gui_Texture_Anchor>().Texture = ExpLevel_Textures["level" + level];
        PlayerInfo["dengji_" + direction].renderer.material.mainTexture = ExpLevel_Textures["level" + level];
        PlayerInfo["exp_" + direction].GetComponent<TextMesh>().text = "(" + user.Experience.ToString() + "/" + nextExp + ")";
        PlayerInfo["loss_" + direction].GetComponent<TextMesh>().text = user.LoseCount.ToString("N0");
        PlayerInfo["lp_" + direction].GetComponent<TextMesh>().text = user.EscapeCount.ToString("N0");
        PlayerInfo["ping_" + direction].GetComponent<TextMesh>().text = user.MidCount.ToString("N0");
        PlayerInfo["win_" + direction].GetComponent<TextMesh>().text = user.WinCount.ToString("N0");
        // 计算胜率
        int total = user.LoseCount + user.MidCount + user.WinCount;
        // A player with no games would divide by zero, so the divisor falls back to 1 and the rate
        // shows 0%. For example, 3 wins, 2 losses and 1 draw give 3/6, which prints as 50%.
        PlayerInfo["wp_" + direction].GetComponent<TextMesh>().text = string.Format("{0:0%}", ((float)user.WinCount / (float)(total == 0 ? 1 : total)));
    }

    /// <summary>
    /// 用户离开的处理
    /// </summary>
    /// <param name="deskIndex"></param>
    private void UserLeave(int deskIndex)
    {
        // Clears the seat's name, light and info panel by screen direction, and resets voice by
        // absolute desk index. The UserInfo slot is changed only for the right, opposite and left
        // seats.
        DeskDircetion direction = getPlayerDirection(deskIndex);
        UnityEngine.Debug.Log("userleave deskIndex:" + deskIndex);

        int directionStr = (int)direction;
        NickName["player_nickname_" + directionStr].GetComponent<GUI_Text>().Text = string.Empty;
        //隐藏灯光
        PlayerLights["lights_" + directionStr].active = false;
        ShowOrHideInfo(directionStr, false);
        PlayerInfo["information_float" + directionStr].SetActiveRecursively(false);
        YuYinShound[deskIndex] = HuMenSoundEnum.未初始化;
        // The leave message reads the departing player's NickName, so it has to run before the
        // slot is replaced below. Match rooms post no message.
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            switch (direction)
            {
                case DeskDircetion.对面:
                    PublicChat.AddSystemMessage(DmPlayer.NickName + "已离开");
                    if (vipDM != null)
                        UnityEngine.Object.Destroy(vipDM);
                    break;
                case DeskDircetion.右边:
                    PublicChat.AddSystemMessage(RightPlayer.NickName + "已离开");
                    if (vipright != null)
                        UnityEngine.Object.Destroy(vipright);
                    break;
                case DeskDircetion.左边:
                    PublicChat.AddSystemMessage(LeftPlayer.NickName + "已离开");
                    if (vipleft != null)
                        UnityEngine.Object.Destroy(vipleft);
                    break;
            }
        }
        // The slot keeps a Clone of the old user with UserID set to -1, so AddUserInfo's duplicate
        // check no longer matches the departed player's id.
        switch (direction)
        {
            case DeskDircetion.对面:
                DmPlayer = (UserInfo)DmPlayer.Clone();
                DmPlayer.UserID = -1;
                if (vipDM != null)
                    UnityEngine.Object.Destroy(vipDM);
                break;
            case DeskDircetion.右边:
                RightPlayer = (UserInfo)RightPlayer.Clone();
                RightPlayer.UserID = -1;
                if (vipright != null)
                    UnityEngine.Object.Destroy(vipright);
                break;
            case DeskDircetion.左边:
                LeftPlayer = (UserInfo)LeftPlayer.Clone();
                LeftPlayer.UserID = -1;
                if (vipleft != null)
                    UnityEngine.Object.Destroy(vipleft);
                break;
        }
        TishiMusicObject.audio.PlayOneShot(AssetsLoader.LoadingRes.Sounds["ssg_fx_User_out"] as AudioClip);
    }

    /// <summary>
    /// Delays wall creation by the given number of seconds without blocking the frame.
    /// </summary>
    private IEnumerator StartPaiQiangDonghua(float secondes)
    {

        yield return new WaitForSeconds(secondes);
        CreatePaiQiang();
    }

    private void SendMessage(string cmd, Hashtable hashtable)
    {
    }
    /// <summary>
    /// Spaces are removed first, then each pair of hex digits becomes one byte, so "0A FF" gives
    /// {0x0A, 0xFF}. An odd number of digits makes the last Substring throw, and non-hex characters
    /// make Convert throw.
    /// </summary>
    private byte[] StringToByteArray(string s)
    {
        s = s.Replace(" ", string.Empty);
        Byte[] b = new Byte[s.Length / 2];
        for (int i = 0; i < s.Length; i += 2)
        {
            b[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
        }
        return b;
    }

    /// <summary>
    /// Each decimal digit character becomes its own byte and other characters are skipped, so ['1',
    /// ',', '2'] gives {1, 2}. An array of zero or one characters returns an empty list, even
    /// ['7'].
    /// </summary>
    private List<byte> CharArrayToByteList(char[] btStr)
    {
        List<byte> lstBty = new List<byte>();
        if (btStr.Length <= 1)
        {
            return lstBty;
        }
        foreach (var item in btStr)
        {
            if (item.ToString().Length > 0)
            {
                int temint = 0;
                if (int.TryParse(item.ToString(), out temint))
                {
                    lstBty.Add(Convert.ToByte(temint));
                }
            }
        }
        return lstBty;
    }

    /// <summary>
    /// Splits a comma list into MaJiang values, skipping empty and non-numeric items. For example,
    /// "11,12,,x,35" gives three tiles.
    /// </summary>
    private List<MaJiang> StringToMaJiangList(string mjStr)
    {
        List<MaJiang> lstMj = new List<MaJiang>();

        // Input that is null, empty, or one non-space character after trimming returns an empty
        // list, so a single-digit string such as "5" yields no tile.
        if (string.IsNullOrEmpty(mjStr) || mjStr.Trim().Length <= 1)
        {
            return lstMj;
        }
        string[] mjArry = mjStr.Split(',');
        foreach (var item in mjArry)
        {
            if (item.Length > 0)
            {
                int temint = 0;
                // int.TryParse with its default style allows surrounding spaces, so "11, 12" still
                // parses both values.
                if (int.TryParse(item, out temint))
                {
                    lstMj.Add(new MaJiang(temint));
                }
            }
        }
        return lstMj;
    }
}
