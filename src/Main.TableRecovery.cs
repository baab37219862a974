/*
 * Rebuilds a mahjong table from saved round data after a reconnect. SetGameState restores the
 * indicators, the dealer's wind marker, the tile counter and the name of the last discard.
 * RecoverPaiQaing spreads the remaining wall count over the four side walls, starting where the
 * dice put the break. The discards, the hidden hands, the player's own hand and the exposed melds
 * are rebuilt by the other methods. They share fields on Main: GangNum (raised by JieXiLanPai,
 * read by the wall code), the rotation fields every placement routine resets, the per-seat meld
 * lengths, and the discard dictionaries whose keys SetGameState reads back.
 */
#region

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = System.Random;
using Action = System.Action;

#endregion

public partial class Main : GameParent
{
    //设置游戏状态
    private void SetGameState(int gamestatus, int waitTime, int lianNum)
    {
        // Runs as a coroutine, so the steps below go on in the same frame without waiting for the
        // light change to finish.
        StartCoroutine(ChangeLightColor(OutCardIndex, getPlayerDirection(OutCardIndex), 1.5f));
        ChangeShaiZiEulerAngles(ShaiZiNum);
        // Passes the seat direction of EastDeskIndex, not the index itself.
        DongNanXiBei(getPlayerDirection(EastDeskIndex));
        if (GlobalClass.IsYiQuanSai)
        {
            ShowFengJu(lianNum);
        }
        // Only the button for the dealer's seat gets the texture keyed by the dealer's wind plus
        // "_red". The other three buttons keep whatever texture they already had.
        switch (ZhuangjiaUser.DeskDirection)
        {
            case DeskDircetion.当前:
                Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn + "_red"];
                break;
            case DeskDircetion.右边:
                Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn + "_red"];
                break;
            case DeskDircetion.对面:
                Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn + "_red"];
                break;
            case DeskDircetion.左边:
                Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn + "_red"];
                break;
        }
        ShiWei.active = true;
        GeWei.active = true;
        // PaiQiangNum goes up by one on every call, before PaiQiangJiShuQi runs, so calling this
        // method twice raises it twice.
        PaiQiangNum++;
        PaiQiangJiShuQi(); //剩余牌的个数

        //判断上家是谁出的牌，找出最后一张出的牌
        if (RightPlayerOutMJs.Count > 0 &&
            LastPlayerOutMj.Equals(
                RightPlayerOutMJs["RightOutMJ_" + (RightPlayerOutMJs.Count - 1)].GetComponent<MjValueAttribute>()
                    .MjAttribute))
        {
            // Checks right, then opposite, then left, and compares each pile's newest tile with
            // LastPlayerOutMj. The first match wins, so if two piles end with equal tiles, the
            // pile checked earlier is chosen. The key is rebuilt as prefix plus (Count - 1), which
            // assumes each pile's keys run from 0 upward without gaps, as DrawMyOutPai builds them
            // for its own pile.
            LastPlayerOutMjName = RightPlayerOutMJs["RightOutMJ_" + (RightPlayerOutMJs.Count - 1)].name;
        }
        else if (
            OppositePlayerOutMJs.Count > 0 &&
            LastPlayerOutMj.Equals(
                OppositePlayerOutMJs["DmOutMJ_" + (OppositePlayerOutMJs.Count - 1)].GetComponent<MjValueAttribute>()
                    .MjAttribute))
        {
            LastPlayerOutMjName = OppositePlayerOutMJs["DmOutMJ_" + (OppositePlayerOutMJs.Count - 1)].name;
        }
        else if (
            LeftPlayerOutMJs.Count > 0 &&
            LastPlayerOutMj.Equals(
                LeftPlayerOutMJs["LeftOutMJ_" + (LeftPlayerOutMJs.Count - 1)].GetComponent<MjValueAttribute>()
                    .MjAttribute))
        {
            LastPlayerOutMjName = LeftPlayerOutMJs["LeftOutMJ_" + (LeftPlayerOutMJs.Count - 1)].name;
        }
        else if (MyOutMJs.Count > 0)
        {
            // The player's own newest discard is taken without any comparison once the other three
            // checks fail. If MyOutMJs is also empty, LastPlayerOutMjName keeps its earlier value.
            LastPlayerOutMjName = MyOutMJs["MyOutMJ_" + (MyOutMJs.Count - 1)].name;
        }
    }

    /// <summary>
    /// 恢复牌墙
    /// </summary>
    private void RecoverPaiQaing()
    {
        // This is a snapshot of the total tiles left; it is split across the walls below.
        int leftNum = PaiQiangNum;
        DeskDircetion pos = getPlayerDirection(ZhuangJiaIndex);
        Common.Log("GangNum:" + GangNum);
        // This is the tile count for the first wall from the break: two per dice point, less
        // GangNum. For example, ShaiZiNum 7 and GangNum 1 give 13.
        int num = ShaiZiNum * 2 - GangNum;
        // The value of position modulo 4 picks the first wall: 5, 9 and 13 give own; 2, 6, 10 and
        // 14 give right; 3, 7, 11 and 15 give opposite; 4, 8 and 12 give left. Any other value
        // matches no branch, so no wall tiles are created, yet DicPaiQaing is still refilled at
        // the end.
        int position = ShaiZiNum + (int) pos;
        Common.Log("position:" + position);
        Common.Log("ShaiZiNum：" + ShaiZiNum);
        Common.Log("zhuangjiaindex:" + ZhuangJiaIndex);
        Common.Log("leftNum:" + leftNum);
        Common.Log("currentindex:" + (int) (GlobalClass.CurrentPlayer.DeskIndex));
        // Direction and PaiQiangReduceDirection record the first wall. PaiQiangIndex ends as the
        // DicPaiQaing key of the last wall that received tiles.
        if (position == 5 || position == 9 || position == 13)
        {
            PaiQiangReduceDirection = DeskDircetion.当前;
            Direction = 0;
            // If more tiles remain than the first wall's share, the rest overflow to the following
            // walls in key order, 34 tiles each at most. Example: ShaiZiNum 7, GangNum 0 and
            // leftNum 60 give 14 tiles here from stack 10. That leaves 46, which is more than 34,
            // so the right wall gets 34. The remaining 12 go to the opposite wall, and
            // PaiQiangIndex becomes 2. Otherwise every tile fits on this wall alone.
            if (leftNum > num)
            {
                // The start is counted in stacks of 17 per side. GangNum / 2 is integer division,
                // so one kong adds nothing and two add one stack. The odd remainder is handled
                // inside the wall method through isFirst.
                RecoverMyPaiQiang(17 - ShaiZiNum + GangNum / 2, num, true); //放自己牌墙
                // This remainder is recomputed from leftNum rather than carried over. A remainder
                // of exactly 34 takes the else branch and fills the next wall completely.
                num = leftNum - (ShaiZiNum * 2 - GangNum);
                if (num > 34)
                {
                    RecoverRightPaiQiang(0, 34, false); //放右牌墙
                    num = leftNum - 34 - (ShaiZiNum * 2 - GangNum);
                    if (num > 34)
                    {
                        RecoverDmPaiQiang(0, 34, false); //放对的牌墙
                        num = leftNum - 68 - (ShaiZiNum * 2 - GangNum);
                        // The fourth wall gets whatever is still left, with no 34 cap.
                        RecoverLeftPaiQiang(0, num, false); //放左牌墙
                        PaiQiangIndex = 3;
                    }
                    else
                    {
                        RecoverDmPaiQiang(0, num, false); //放对的牌墙
                        PaiQiangIndex = 2;
                    }
                }
                else
                {
                    RecoverRightPaiQiang(0, num, false); //放右牌墙
                    PaiQiangIndex = 1;
                }
            }
            else
            {
                //手动开牌，次数不够时，先放自己的牌墙
                RecoverMyPaiQiang(17 - ShaiZiNum + GangNum / 2, leftNum, true); //放自己牌墙
                // With leftNum at or below num, the first wall takes every remaining tile and
                // PaiQiangIndex points at it.
                PaiQiangIndex = 0;
            }
        }
        else if (position == 3 || position == 7 || position == 11 || position == 15)
        {
            // Same scheme as the own-wall branch, with the order opposite, left, own, right. Every
            // branch walks the keys 0 own, 1 right, 2 opposite, 3 left cyclically from its first
            // wall.
            PaiQiangReduceDirection = DeskDircetion.对面;
            Direction = 2;
            if (leftNum > num)
            {
                // The opposite and left walls subtract GangNum / 2 from the start, while the own
                // and right walls add it.
                RecoverDmPaiQiang(17 - ShaiZiNum - GangNum / 2, num, true); //放对的牌墙
                num = leftNum - (ShaiZiNum * 2 - GangNum);
                if (num > 34)
                {
                    RecoverLeftPaiQiang(0, 34, false); //放左牌墙
                    num = leftNum - 34 - (ShaiZiNum * 2 - GangNum);
                    if (num > 34)
                    {
                        RecoverMyPaiQiang(0, 34, false); //放自己的牌墙
                        num = leftNum - 68 - (ShaiZiNum * 2 - GangNum);
                        RecoverRightPaiQiang(0, num, false); //放右牌墙
                        PaiQiangIndex = 1;
                    }
                    else
                    {
                        RecoverMyPaiQiang(0, num, false); //放自己牌墙
                        PaiQiangIndex = 0;
                    }
                }
                else
                {
                    RecoverLeftPaiQiang(0, num, false); //放左牌墙
                    PaiQiangIndex = 3;
                }
            }
            else
            {
                //手动开牌，次数不够时，先放对的牌墙
                RecoverDmPaiQiang(17 - ShaiZiNum - GangNum / 2, leftNum, true); //放对的牌墙
                PaiQiangIndex = 2;
            }
        }
        else if (position == 2 || position == 6 || position == 10 || position == 14)
        {
            // The right wall starts here and continues with opposite, left, then own.
            PaiQiangReduceDirection = DeskDircetion.右边;
            Direction = 1;
            if (leftNum > num)
            {
                RecoverRightPaiQiang(17 - ShaiZiNum + GangNum / 2, num, true); //放右牌墙
                num = leftNum - (ShaiZiNum * 2 - GangNum);
                if (num > 34)
                {
                    RecoverDmPaiQiang(0, 34, false); //放对的牌墙
                    num = leftNum - 34 - (ShaiZiNum * 2 - GangNum);
                    if (num > 34)
                    {
                        RecoverLeftPaiQiang(0, 34, false); //放左牌墙
                        num = leftNum - 68 - (ShaiZiNum * 2 - GangNum);
                        RecoverMyPaiQiang(0, num, false); //放自己的牌墙
                        PaiQiangIndex = 0;
                    }
                    else
                    {
                        RecoverLeftPaiQiang(0, num, false); //放左牌墙
                        PaiQiangIndex = 3;
                    }
                }
                else
                {
                    RecoverDmPaiQiang(0, num, false); //放对的牌墙
                    PaiQiangIndex = 2;
                }
            }
            else
            {
                //手动开牌，次数不够时，先放右牌墙
                RecoverRightPaiQiang(17 - ShaiZiNum + GangNum / 2, leftNum, true); //放右牌墙
                PaiQiangIndex = 1;
            }
        }
        else if (position == 4 || position == 8 || position == 12)
        {
            // The left wall starts here and continues with own, right, then opposite.
            PaiQiangReduceDirection = DeskDircetion.左边;
            Direction = 3;
            if (leftNum > num)
            {
                RecoverLeftPaiQiang(17 - ShaiZiNum - GangNum / 2, num, true); //放左牌墙
                num = leftNum - (ShaiZiNum * 2 - GangNum);
                if (num > 34)
                {
                    RecoverMyPaiQiang(0, 34, false); //放自己的牌墙
                    num = leftNum - 34 - (ShaiZiNum * 2 - GangNum);
                    if (num > 34)
                    {
                        RecoverRightPaiQiang(0, 34, false); //放右牌墙
                        num = leftNum - 68 - (ShaiZiNum * 2 - GangNum);
                        RecoverDmPaiQiang(0, num, false); //放对牌墙
                        PaiQiangIndex = 2;
                    }
                    else
                    {
                        RecoverRightPaiQiang(0, num, false); //放右牌墙
                        PaiQiangIndex = 1;
                    }
                }
                else
                {
                    RecoverMyPaiQiang(0, num, false); //放自己牌墙
                    PaiQiangIndex = 0;
                }
            }
            else
            {
                //手动开牌，次数不够时，先放左牌墙
                RecoverLeftPaiQiang(17 - ShaiZiNum - GangNum / 2, leftNum, true); //放左牌墙
                PaiQiangIndex = 3;
            }
        }
        // The dictionary is cleared and refilled on each call. Its keys match the Direction and
        // PaiQiangIndex values set above.
        DicPaiQaing.Clear();
        DicPaiQaing.Add(0, MyPaiQiang);
        DicPaiQaing.Add(1, RightPaiQiang);
        DicPaiQaing.Add(2, DmPaiQiang);
        DicPaiQaing.Add(3, LeftPaiQiang);
    }


    /// <summary>
    /// 恢复我自己的牌墙
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="num"></param>
    private void RecoverMyPaiQiang(int startPos, int num, bool isFirst)
    {
        // This is the origin of the own wall. Stacks run along +x, 2 units apart, so startPos
        // shifts the first stack by startPos * 2.
        Vector3 paiQiangMy = new Vector3(-15f - 0.9f, 0.68f, -19.512f); //牌墙位置
        MyRotation.eulerAngles = new Vector3(0f, 0f, 0f);
        paiQiangMy.x += startPos*2;
        for (int i = 0; i < num; i++)
        {
            // Even i sits on the bottom layer and odd i on the top. Example: startPos 10 starts x
            // at 4.1, tiles 0 and 1 share x 4.1, and tiles 2 and 3 share 6.1.
            if (i%2 == 0)
            {
                paiQiangMy.y = 0.68f;
            }
            else
            {
                paiQiangMy.y = 2.1f;
            }

            if (i > 0 && i%2 == 0)
            {
                paiQiangMy.x += 2f;
            }
            // On the first wall with an odd GangNum, i jumps from 0 to 1 and num rises by one. The
            // first tile keeps the bottom height already set but is named MyMJ_32, and the total
            // number of tiles created stays the same.
            if (i == 0 && GangNum%2 == 1 && isFirst)
            {
                i++;
                num++;
            }
            // Insert(0) puts each new tile at the head of the list, so MyPaiQiang ends in reverse
            // creation order. Names count down from _33.
            MyPaiQiang.Insert(0,
                CreatePai(paiQiangMy, MyRotation, MyPQParent.transform, "MyMJ",
                    "MyMJ_" + (33 - i), true));
        }
    }

    /// <summary>
    /// 恢复左家牌墙
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="num"></param>
    private void RecoverLeftPaiQiang(int startPos, int num, bool isFirst)
    {
        // The left wall runs along -z with a 90° yaw. Stacking and the odd-GangNum skip work as in
        // RecoverMyPaiQiang.
        Vector3 paiQiangMy = new Vector3(-19.512f, 0.68f, 16.17f); //牌墙位置
        paiQiangMy.z -= startPos*2;
        LeftRotation.eulerAngles = new Vector3(0f, 90f, 0f);
        for (int i = 0; i < num; i++)
        {
            if (i%2 == 0)
            {
                paiQiangMy.y = 0.68f;
            }
            else
            {
                paiQiangMy.y = 2.1f;
            }

            if (i > 0 && i%2 == 0)
            {
                paiQiangMy.z -= 2f;
            }
            if (i == 0 && GangNum%2 == 1 && isFirst)
            {
                i++;
                num++;
            }
            LeftPaiQiang.Insert(0,
                CreatePai(paiQiangMy, LeftRotation, LeftPQParent.transform, "LeftMJ",
                    "LeftMJ_" + (33 - i), true));
        }
    }

    /// <summary>
    /// 恢复对面牌墙
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="num"></param>
    private void RecoverDmPaiQiang(int startPos, int num, bool isFirst)
    {
        // The opposite wall runs along -x with a 180° yaw. Otherwise it works as in
        // RecoverMyPaiQiang.
        Vector3 paiQiangMy = new Vector3(15f + 0.8f, 0.68f, 19.512f); //牌墙位置
        paiQiangMy.x -= startPos*2;
        DmRotation.eulerAngles = new Vector3(0f, 180f, 0f);
        for (int i = 0; i < num; i++)
        {
            if (i%2 == 0)
            {
                paiQiangMy.y = 0.68f;
            }
            else
            {
                paiQiangMy.y = 2.1f;
            }

            if (i > 0 && i%2 == 0)
            {
                paiQiangMy.x -= 2f;
            }
            if (i == 0 && GangNum%2 == 1 && isFirst)
            {
                i++;
                num++;
            }
            DmPaiQiang.Insert(0,
                CreatePai(paiQiangMy, DmRotation, DmPQParent.transform, "DmMJ",
                    "DmMJ_" + (33 - i), true));
        }
    }

    /// <summary>
    /// 恢复右家牌墙
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="num"></param>
    private void RecoverRightPaiQiang(int startPos, int num, bool isFirst)
    {
        // The right wall runs along +z with a 270° yaw. Otherwise it works as in
        // RecoverMyPaiQiang.
        Vector3 paiQiangMy = new Vector3(19.512f, 0.68f, -15f - 0.83f); //牌墙位置
        paiQiangMy.z += startPos*2;
        RightRotation.eulerAngles = new Vector3(0f, 270f, 0f);
        for (int i = 0; i < num; i++)
        {
            if (i%2 == 0)
            {
                paiQiangMy.y = 0.68f;
            }
            else
            {
                paiQiangMy.y = 2.1f;
            }

            if (i > 0 && i%2 == 0)
            {
                paiQiangMy.z += 2f;
            }
            if (i == 0 && GangNum%2 == 1 && isFirst)
            {
                i++;
                num++;
            }
            RightPaiQiang.Insert(0,
                CreatePai(paiQiangMy, RightRotation, RightPQParent.transform, "RightMJ",
                    "RightMJ_" + (33 - i), true));
        }
    }

    /// <summary>
    /// 恢复出牌
    /// </summary>
    /// <param name="pos"></param>
    private void RecovertOutPai(DeskDircetion pos, string outMjs, string lanPaiIndex)
    {
        // lanPaiIndex holds comma-separated positions into listMJ. For example, "1,4" marks the
        // second and fifth discards. An empty string marks none. A piece that is not a number,
        // such as the empty piece left by a trailing comma, makes int.Parse throw.
        List<MaJiang> listMJ = StringToMaJiangList(outMjs);
        GameObject obj = null;
        List<int> listLPIndex = new List<int>(); //存储亮牌的index
        if (lanPaiIndex.Length > 0)
        {
            string[] strs = lanPaiIndex.Split(',');
            foreach (var item in strs)
            {
                listLPIndex.Add(int.Parse(item));
            }
        }
        // Own discards get their collider and rigidbody inside DrawMyOutPai. The other three seats
        // get them here after drawing.
        switch (pos)
        {
            case DeskDircetion.当前:
                for (int i = 0; i < listMJ.Count; i++)
                {
                    obj = DrawMyOutPai(listMJ[i]);
                    if (listLPIndex.Contains(i))
                    {
                        SetMaJiangTouMing(obj);
                    }
                }
                break;
            case DeskDircetion.右边:
                for (int i = 0; i < listMJ.Count; i++)
                {
                    obj = DrawRightOutPai(listMJ[i]);
                    // The collider and rigidbody are added only if missing. The friction material
                    // and a mass of 20 are set each time.
                    if (obj.GetComponent<BoxCollider>() == null)
                    {
                        obj.AddComponent<BoxCollider>();
                    }
                    if (obj.GetComponent<Rigidbody>() == null)
                    {
                        obj.AddComponent<Rigidbody>();
                    }
                    obj.GetComponent<BoxCollider>().material = Frictionforce;
                    obj.rigidbody.mass = 20f;
                    if (listLPIndex.Contains(i))
                    {
                        SetMaJiangTouMing(obj);
                    }
                }
                break;
            case DeskDircetion.对面:
                for (int i = 0; i < listMJ.Count; i++)
                {
                    obj = DrawDmOutPai(listMJ[i]);
                    if (obj.GetComponent<BoxCollider>() == null)
                    {
                        obj.AddComponent<BoxCollider>();
                    }
                    if (obj.GetComponent<Rigidbody>() == null)
                    {
                        obj.AddComponent<Rigidbody>();
                    }
                    obj.GetComponent<BoxCollider>().material = Frictionforce;
                    obj.rigidbody.mass = 20f;
                    if (listLPIndex.Contains(i))
                    {
                        SetMaJiangTouMing(obj);
                    }
                }
                break;
            case DeskDircetion.左边:
                for (int i = 0; i < listMJ.Count; i++)
                {
                    obj = DrawLeftOutPai(listMJ[i]);
                    if (obj.GetComponent<BoxCollider>() == null)
                    {
                        obj.AddComponent<BoxCollider>();
                    }
                    if (obj.GetComponent<Rigidbody>() == null)
                    {
                        obj.AddComponent<Rigidbody>();
                    }
                    obj.GetComponent<BoxCollider>().material = Frictionforce;
                    obj.rigidbody.mass = 20f;
                    if (listLPIndex.Contains(i))
                    {
                        SetMaJiangTouMing(obj);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 设置麻将牌为透明色
    /// </summary>
    /// <param name="mj"></param>
    private void SetMaJiangTouMing(GameObject mj)
    {
        // This needs an MjValueAttribute on the object. It sets the LanPai flag on the tile value
        // and keeps the colour's RGB while setting alpha to 0.4.
        mj.GetComponent<MjValueAttribute>().MjAttribute.LanPai = true;
        Color tempColor = mj.renderer.material.color;
        mj.renderer.material.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.4f);
    }

    /// <summary>
    /// 绘制我自己的出牌
    /// </summary>
    /// <param name="mj"></param>
    /// <returns></returns>
    private GameObject DrawMyOutPai(MaJiang mj)
    {
        // The count is read before the new tile is added, so it is this tile's 0-based slot and
        // also its name suffix.
        int count = MyOutMJs.Count; //我出牌的个数
        Vector3 outPaiPosition = new Vector3(-5f, 0.74f, -9f + 1f); //出牌位置
        MyRotation.eulerAngles = new Vector3(0f, 0f, 180f);
        // Tiles go six to a row: the column is count % 6 and the row is count / 6. Example: count
        // 14 gives x -1 and z -13.5.
        if (count%6 == 0 && count < 24)
        {
            outPaiPosition.x = -5;
        }
        else if (count < 24)
        {
            outPaiPosition.x += 2*(count%6);
        }
        else if (count >= 24)
        {
            // From 24 on, tiles extend the fourth row 12 units further along x. Count 26 gives x
            // 11.
            outPaiPosition.x = outPaiPosition.x + 2*(count%6) + 12;
        }
        // Rows 3 and 4 share z -16.25, so slots 24 to 29 sit beside slots 18 to 23 rather than in
        // a new row.
        if (count/6 == 1)
        {
            outPaiPosition.z = -10.75f;
        }
        else if (count/6 == 2)
        {
            outPaiPosition.z = -13.5f;
        }
        else if (count/6 == 3 || count/6 == 4)
        {
            outPaiPosition.z = -16.25f;
        }
        // The name "MyOutMJ_" + count is the key SetGameState rebuilds from Count - 1.
        // Dictionary.Add throws if that key is already present.
        GameObject mjObj = CreatePai(outPaiPosition, MyRotation, MyOutPaiParent.transform, "MyOutMJ",
            "MyOutMJ_" + count);
        mjObj.layer = 15;
        // The tile value is attached before MJCreater.Draw runs, and the object is registered in
        // MyOutMJs under its name.
        mjObj.AddComponent<MjValueAttribute>().MjAttribute = mj;
        MJCreater.Draw(mj, mjObj, Texture_MaJiang);
        MyOutMJs.Add(mjObj.name, mjObj);
        if (mjObj.GetComponent<BoxCollider>() == null)
        {
            mjObj.AddComponent<BoxCollider>();
        }
        if (mjObj.GetComponent<Rigidbody>() == null)
        {
            mjObj.AddComponent<Rigidbody>();
        }
        mjObj.GetComponent<BoxCollider>().material = Frictionforce;
        mjObj.rigidbody.mass = 20f;
        return mjObj;
    }

    /// <summary>
    /// 断线重连-把我自己的手牌放好
    /// </summary>
    /// <param name="myMJs"></param>
    private void RecoverMyShouPai(string myMJs)
    {
        // Tiles are appended to MyListMajiang without clearing it first. ShouPaiPaiXu(false) runs
        // once, after all of them are added.
        List<int> listMJ = StringToIntList(myMJs);
        listMJ.ForEach(item => { MyListMajiang.Add(new MaJiang(item)); });
        ShouPaiPaiXu(false);
    }

    /// <summary>
    /// 断线重连-手牌
    /// </summary>
    /// <param name="count"></param>
    private void RecoverShouPai(int count, DeskDircetion pos)
    {
        // These are the origins for the other seats' hidden hands. A pos of 当前 matches no case, so
        // nothing is created for it.
        Vector3 leftShouPaiVector = new Vector3(-25f, 1.35f, 12f); //左边手牌位置
        Vector3 rightShouPaiVector = new Vector3(25f, 1.35f, -12f); //右边手牌位置
        Vector3 DmShouPaiVector = new Vector3(12f, 1.35f, 25f); //对面手牌位置
        // All three shared rotation fields are set regardless of pos. The other placement methods
        // reset these fields before using them.
        LeftRotation.eulerAngles = new Vector3(270f, 270f, 0f);
        RightRotation.eulerAngles = new Vector3(270f, 90f, 0f);
        DmRotation.eulerAngles = new Vector3(270f, 0f, 0f);

        switch (pos)
        {
            case DeskDircetion.右边:
                // Tiles sit 2 units apart: right along +z, opposite along -x, left along -z. For
                // example, 13 right-hand tiles run from z -12 to z 12.
                for (int i = 0; i < count; i++)
                {
                    GameObject rightObj = CreatePai(rightShouPaiVector, RightRotation, RightSPParent.transform,
                        "RightSP", "RightSP_" + i, true);

                    RightShouPai.Add(rightObj);
                    rightShouPaiVector.z += 2;
                }
                break;
            case DeskDircetion.对面:
                for (int i = 0; i < count; i++)
                {
                    GameObject dmObj = CreatePai(DmShouPaiVector, DmRotation, DmSPParent.transform, "DmSP",
                        "DmSP_" + i, true);

                    DmShouPai.Add(dmObj);
                    DmShouPaiVector.x -= 2;
                }
                break;
            case DeskDircetion.左边:
                for (int i = 0; i < count; i++)
                {
                    GameObject leftObj = CreatePai(leftShouPaiVector, LeftRotation, LeftSPParent.transform, "LeftSP",
                        "LeftSP_" + i, true);

                    LeftShouPai.Add(leftObj);
                    leftShouPaiVector.z -= 2;
                }
                break;
        }
    }

    /// <summary>
    /// 解析亮牌
    /// </summary>
    /// <param name="lanmjs"></param>
    /// <param name="pos"></param>
    /// <param name="deskIndex"></param>
    /// <param name="pengInfo"></param>
    private void JieXiLanPai(string lanmjs, DeskDircetion pos, int deskIndex, Dictionary<int, int> pengInfo)
    {
        // Each entry keeps the tile value in its low byte and the group style in bits 0xf00. For
        // example, 0x215 splits into num 0x15 and style 0x200. A style matching none of the four
        // cases uses up only its own entry.
        List<int> listLanPai = StringToIntList(lanmjs);
        for (int i = 0; i < listLanPai.Count; i++)
        {
            int num = listLanPai[i] & 0xff; //牌名称
            int style = listLanPai[i] & 0xf00; //牌的风格（吃，碰，暗杠，明杠）
            // The masked value is used by the peng and exposed-kong cases. The chi and
            // concealed-kong cases build their tiles from the full entries, style bits included.
            MaJiang mj = new MaJiang(num);
            switch (style)
            {
                // A chi uses three entries. i + 2 plus the loop's own i++ lands on the next group.
                // If the list ends early, reading i + 1 or i + 2 throws
                // ArgumentOutOfRangeException.
                case 0x100:
                    List<MaJiang> listChi = new List<MaJiang>();
                    listChi.Add(new MaJiang(listLanPai[i]));
                    listChi.Add(new MaJiang(listLanPai[i + 1]));
                    listChi.Add(new MaJiang(listLanPai[i + 2]));
                    RecoverChiAnGang(0, listChi, pos);
                    listChi.Clear();
                    i = i + 2;
                    break;
                // One masked tile stands for the whole peng. pengInfo must hold an entry for
                // mj.ToInt(), or KeyNotFoundException is thrown. Three entries are consumed.
                case 0x200:
                    mj.Peng = true;
                    RecoverPengMGang(0, deskIndex, pengInfo[mj.ToInt()], mj);
                    i = i + 2;
                    break;
                case 0x400:
                    // An exposed kong consumes four entries.
                    mj.MingGang = true;
                    RecoverPengMGang(1, deskIndex, pengInfo[mj.ToInt()], mj);
                    i = i + 3;
                    // GangNum is raised here, and RecoverPaiQaing reads it for the wall split. For
                    // the wall to account for these kongs, this parsing has to run before the wall
                    // is rebuilt.
                    GangNum++;
                    break;
                // A concealed kong passes all four tiles on individually, so RecoverChiAnGang can
                // compare the first three.
                case 0x800:
                    List<MaJiang> listGang = new List<MaJiang>();
                    listGang.Add(new MaJiang(listLanPai[i]));
                    listGang.Add(new MaJiang(listLanPai[i + 1]));
                    listGang.Add(new MaJiang(listLanPai[i + 2]));
                    listGang.Add(new MaJiang(listLanPai[i + 3]));
                    RecoverChiAnGang(1, listGang, pos);
                    listGang.Clear();
                    i = i + 3;
                    GangNum++;
                    break;
            }
        }
    }

    /// <summary>
    /// 根据type值判断是吃(0)、暗杠(1)
    /// </summary>
    /// <param name="type"></param>
    /// <param name="listMj"></param>
    /// <param name="pos"></param>
    private void RecoverChiAnGang(int type, List<MaJiang> listMj, DeskDircetion pos)
    {
        // The per-seat lengths, such as MyLanPaiLength, persist across calls, so each group lands
        // after the ones already placed. The Chi or AnGang flag is set on the MaJiang objects of
        // the list that was passed in.
        Vector3 position1 = Vector3.zero;
        Vector3 position2 = Vector3.zero;
        Vector3 position3 = Vector3.zero;
        Vector3 position4 = Vector3.zero;
        GameObject mjObj = null;
        for (int i = 0; i < listMj.Count; i++)
        {
            MaJiang mj = listMj[i];
            if (type == 0)
            {
                mj.Chi = true;
            }
            else
            {
                mj.AnGang = true;
            }
            switch (pos)
            {
                case DeskDircetion.当前:
                    position1 = new Vector3(20.2f, 0.8f, -26.13f);
                    MyRotation.eulerAngles = new Vector3(0f, 0f, 180f);
                    // The third tile of a chi is turned 90° and pushed 0.3 outward, with an extra
                    // 0.38 gap before and after it. Starting from length 0, the tiles land at x
                    // 20.2, 18.2 and 15.82, and the length ends at 6.76.
                    if (mj.Chi && i == 2)
                    {
                        MyLanPaiLength += 0.38f;
                        position1.z = -26.43f;
                        MyRotation.eulerAngles = new Vector3(0f, 270f, 180f); 
                    }
                    position1.x -= MyLanPaiLength;
                    if (mj.Chi && i == 2)
                    {
                        MyLanPaiLength += 0.38f + 2f;
                    }
                    else
                    {
                        MyLanPaiLength += 2f;
                    }
                    mjObj = CreatePai(position1, MyRotation, MyLanPaiParent.transform, "MyLanPai",
                        "MyLanPai_" + (MyLanPaiMJs.Count));
                    mjObj.layer = 15;
                    mjObj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    MyLanPaiMJs.Add(mjObj.name, mjObj);
                    // Only melds at the player's own seat are also recorded in MyListLanPaiMJs.
                    MyListLanPaiMJs.Add(mj);
                    break;
                case DeskDircetion.右边:
                    position3 = new Vector3(26.13f, 0.8f, 20.2f);
                    // At the other seats, a concealed kong whose first three tiles are Equal uses
                    // a 0 roll instead of 180. The own seat uses a 180 roll for every tile except
                    // a chi's third.
                    if (mj.AnGang && listMj[0].Equals(listMj[1]) && listMj[0].Equals(listMj[2]))
                    {
                        RightRotation.eulerAngles = new Vector3(0f, 270f, 0f);
                    }
                    else
                    {
                        RightRotation.eulerAngles = new Vector3(0f, 270f, 180f);
                    }
                    if (mj.Chi && i == 2)
                    {
                        RightLanPaiLength += 0.38f;
                        position3.x = 26.43f;
                        RightRotation.eulerAngles = new Vector3(0f, 180f, 180f);
                    }
                    position3.z -= RightLanPaiLength;
                    if (mj.Chi && i == 2)
                    {
                        RightLanPaiLength += 0.38f + 2f;
                    }
                    else
                    {
                        RightLanPaiLength += 2f;
                    }
                    mjObj = CreatePai(position3, RightRotation, RightLanPaiParent.transform, "RightLanPai",
                        "RightLanPai_" + (RightLanPaiMJs.Count));
                    mjObj.layer = 15;
                    mjObj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    RightLanPaiMJs.Add(mjObj.name, mjObj);
                    break;
                case DeskDircetion.对面:
                    position4 = new Vector3(-20.2f, 0.8f, 26.13f);
                    if (mj.AnGang && listMj[0].Equals(listMj[1]) && listMj[0].Equals(listMj[2]))
                    {
                        DmRotation.eulerAngles = new Vector3(0f, 180f, 0f);
                    }
                    else
                    {
                        DmRotation.eulerAngles = new Vector3(0f, 180f, 180f);
                    }
                    if (mj.Chi && i == 2)
                    {
                        DmLanPaiLength += 0.38f;
                        position4.z = 26.43f;
                        DmRotation.eulerAngles = new Vector3(0f, 90f, 180f);
                    }
                    position4.x += DmLanPaiLength;
                    if (mj.Chi && i == 2)
                    {
                        DmLanPaiLength += 0.38f + 2f;
                    }
                    else
                    {
                        DmLanPaiLength += 2f;
                    }
                    mjObj = CreatePai(position4, DmRotation, DmLanPaiParent.transform, "DmLanPai",
                        "DmLanPai_" + (DmLanPaiMJs.Count));
                    mjObj.layer = 15;
                    mjObj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    DmLanPaiMJs.Add(mjObj.name, mjObj);
                    break;
                case DeskDircetion.左边:
                    position2 = new Vector3(-26.13f, 0.8f, -20.2f);
                    if (mj.AnGang && listMj[0].Equals(listMj[1]) && listMj[0].Equals(listMj[2]))
                    {
                        LeftRotation.eulerAngles = new Vector3(0f, 90f, 0f);
                    }
                    else
                    {
                        LeftRotation.eulerAngles = new Vector3(0f, 90f, 180f);
                    }
                    if (mj.Chi && i == 2)
                    {
                        LeftLanPaiLength += 0.38f;
                        position2.x = -26.43f;
                        LeftRotation.eulerAngles = new Vector3(0f, 180f, 180f);
                    }
                    position2.z += LeftLanPaiLength;
                    if (mj.Chi && i == 2)
                    {
                        LeftLanPaiLength += 0.38f + 2f;
                    }
                    else
                    {
                        LeftLanPaiLength += 2f;
                    }
                    mjObj = CreatePai(position2, LeftRotation, LeftLanPaiParent.transform, "LeftLanPai",
                        "LeftLanPai_" + (LeftLanPaiMJs.Count));
                    mjObj.layer = 15;
                    mjObj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    LeftLanPaiMJs.Add(mjObj.name, mjObj);
                    break;
            }
            // This draws the object just created for the current seat, after the switch has placed
            // it.
            MJCreater.Draw(mj, mjObj, Texture_MaJiang);
        }
    }


}
