/*
 * Runs the end-of-hand settlement screen for a four-seat mahjong table and then resets the table
 * for the next hand. ShowPlayerWinLost fills the panel from the per-desk lists minggang, angang,
 * endpointList and endwalletList. It reveals the panel one row group at a time. It then either
 * starts ContinueButton or, in GlobalClass.IsYiQuanSai mode, schedules JiXuClearData on its own.
 * JiXuClearData empties those same lists, hides the panel through HidenJieSuanKuang, sends ready
 * and, in IsYiQuanSai mode, can hand over to ShowYiQuanSai, so the lists must be refilled before
 * ShowPlayerWinLost runs again.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Main : GameParent
{
    /// <summary>
    /// Coroutine. winindex and loseindex are desk indices resolved through GetUserByDeskIndex, and
    /// loseindex is read only when isZiMo is false. The per-desk lists are read by index, so each
    /// must hold an entry for every desk index used below. The waits add up to 2.5 s (0.3 s five
    /// times plus 0.5 s twice) before the gold row appears.
    /// </summary>
    private IEnumerator ShowPlayerWinLost(int winindex , int loseindex ,bool isZiMo)
    {
        //显示出今晚金币
        JieSuanKuang["jiesuanjinbi"].gameObject.active = true;
        JieSuanKuang["jiesuan_yellowlight3"].gameObject.active = true;
        JieSuanKuang["jiesuanjinbi"].gameObject.animation.Play();
        yield return new WaitForSeconds(0.3f);
        //显示出玩家信息(方位)
        JieSuanKuang["f_east"].gameObject.active = true;
        JieSuanKuang["f_north"].gameObject.active = true;
        JieSuanKuang["f_south"].gameObject.active = true;
        JieSuanKuang["f_west"].gameObject.active = true;

        //显示出结算信息
        JieSuanKuang["jiesuanxinxi"].gameObject.active = true;
        // Every per-seat cell is switched on here, filled in below, and then hidden again at the
        // start of the staged reveal.
        JieSuanKuang["wanjia_East"].gameObject.active = true;
        JieSuanKuang["wanjia_South"].gameObject.active = true;
        JieSuanKuang["wanjia_West"].gameObject.active = true;
        JieSuanKuang["wanjia_North"].gameObject.active = true;
        JieSuanKuang["huStyleEast"].gameObject.active = true;
        JieSuanKuang["huStyleSouth"].gameObject.active = true;
        JieSuanKuang["huStyleWest"].gameObject.active = true;
        JieSuanKuang["huStyleNorth"].gameObject.active = true;
        JieSuanKuang["mg_East"].gameObject.active = true;
        JieSuanKuang["mg_South"].gameObject.active = true;
        JieSuanKuang["mg_West"].gameObject.active = true;
        JieSuanKuang["mg_North"].gameObject.active = true;
        JieSuanKuang["ag_East"].gameObject.active = true;
        JieSuanKuang["ag_South"].gameObject.active = true;
        JieSuanKuang["ag_West"].gameObject.active = true;
        JieSuanKuang["ag_North"].gameObject.active = true;
        JieSuanKuang["jy_East"].gameObject.active = true;
        JieSuanKuang["jy_South"].gameObject.active = true;
        JieSuanKuang["jy_West"].gameObject.active = true;
        JieSuanKuang["jy_North"].gameObject.active = true;
        JieSuanKuang["gold_East"].gameObject.active = true;
        JieSuanKuang["gold_South"].gameObject.active = true;
        JieSuanKuang["gold_West"].gameObject.active = true;
        JieSuanKuang["gold_North"].gameObject.active = true;
        JieSuanKuang["mingganghu"].gameObject.active = true;
        JieSuanKuang["anganghu"].gameObject.active = true;
        JieSuanKuang["jingyanhu"].gameObject.active = true;
        JieSuanKuang["zhuang"].gameObject.active = true;

        // Yellow is the default color for every seat and blue marks the winner. All four hu-style
        // labels are reset to yellow with empty text, so any seat not written below shows no
        // label.
        Color blue = new Color(0.12156863f , 0.827451f , 0.9764706f);
        Color yellow = new Color(0.7372549f, 0.61960787f ,0.06666667f);
        JieSuanKuang["wanjia_East"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["wanjia_South"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["wanjia_West"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["wanjia_North"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["huStyleEast"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["huStyleSouth"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["huStyleWest"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["huStyleNorth"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = string.Empty;

        // Labels are placed by seat wind (Eswn), not by desk index, so each label goes to the
        // column that matches the player's wind.
        UserInfo winUser = GetUserByDeskIndex(winindex);
        // Self-draw: only the winner's column gets a label, and no other player is marked.
        if (isZiMo == true)
        {
            switch (winUser.Eswn)
            {
                case ESWN.east:
                    JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = "自摸";
                    JieSuanKuang["huStyleEast"].gameObject.renderer.material.color = blue;
                    break;
                case ESWN.south:
                    JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = "自摸";
                    JieSuanKuang["huStyleSouth"].gameObject.renderer.material.color = blue;
                    break;
                case ESWN.west:
                    JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = "自摸";
                    JieSuanKuang["huStyleWest"].gameObject.renderer.material.color = blue;
                    break;
                case ESWN.north:
                    JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = "自摸";
                    JieSuanKuang["huStyleNorth"].gameObject.renderer.material.color = blue;
                    break;
            }
        }
        else
        {
            // Win on a discard: the winner gets the 胡牌 label in blue.
            switch (winUser.Eswn)
            {
                case ESWN.east:
                    JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = "胡牌";
                    JieSuanKuang["huStyleEast"].renderer.material.color = blue;
                    break;
                case ESWN.south:
                    JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = "胡牌";
                    JieSuanKuang["huStyleSouth"].renderer.material.color = blue;
                    break;
                case ESWN.west:
                    JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = "胡牌";
                    JieSuanKuang["huStyleWest"].renderer.material.color = blue;
                    break;
                case ESWN.north:
                    JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = "胡牌";
                    JieSuanKuang["huStyleNorth"].renderer.material.color = blue;
                    break;
            }

            // loseUser is looked up only in this branch. The discarder's column gets 点炮 in the
            // default yellow.
            UserInfo loseUser = GetUserByDeskIndex(loseindex);
            switch (loseUser.Eswn)
            {
                case ESWN.east:
                    JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = "点炮";
                    break;
                case ESWN.south:
                    JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = "点炮";
                    break;
                case ESWN.west:
                    JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = "点炮";
                    break;
                case ESWN.north:
                    JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = "点炮";
                    break;
            }

        }

        //在这里刷新位置和昵称问题
        updateNick();

        //发布玩家战绩函数
        int gold_East = 0;
        int gold_South = 0;
        int gold_West = 0;
        int gold_North = 0;
        // getPlayerDirection gives where the east seat sits relative to the local player, and each
        // case maps the four winds onto the local, right, opposite and left players. Example: if
        // east is the right-hand player, east = RightPlayer, south = DmPlayer, west = LeftPlayer
        // and north = the local player. If no case matches, all four stay 0.
        switch (getPlayerDirection(EastDeskIndex))
        {
            case DeskDircetion.当前:
                gold_East = (int)GlobalClass.CurrentPlayer.DeskIndex;
                gold_South = (int)RightPlayer.DeskIndex;
                gold_West = (int)DmPlayer.DeskIndex;
                gold_North = (int)LeftPlayer.DeskIndex;
                break;
            case DeskDircetion.右边:
                gold_East = (int)RightPlayer.DeskIndex;
                gold_South = (int)DmPlayer.DeskIndex;
                gold_West = (int)LeftPlayer.DeskIndex;
                gold_North = (int)GlobalClass.CurrentPlayer.DeskIndex;
                break;
            case DeskDircetion.对面:
                gold_East = (int)DmPlayer.DeskIndex;
                gold_South = (int)LeftPlayer.DeskIndex;
                gold_West = (int)GlobalClass.CurrentPlayer.DeskIndex;
                gold_North = (int)RightPlayer.DeskIndex;
                break;
            case DeskDircetion.左边:
                gold_East = (int)LeftPlayer.DeskIndex;
                gold_South = (int)GlobalClass.CurrentPlayer.DeskIndex;
                gold_West = (int)RightPlayer.DeskIndex;
                gold_North = (int)DmPlayer.DeskIndex;
                break;
        }

        // In IsYiQuanSai mode, each player's ChouMa grows by that player's endwalletList entry,
        // read by raw DeskIndex.
        if (GlobalClass.IsYiQuanSai)
        {
            GlobalClass.CurrentPlayer.ChouMa += endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex];
            RightPlayer.ChouMa += endwalletList[(int)RightPlayer.DeskIndex];
            DmPlayer.ChouMa += endwalletList[(int)DmPlayer.DeskIndex];
            LeftPlayer.ChouMa += endwalletList[(int)LeftPlayer.DeskIndex];
        }

        // A desk index of -1 becomes 0 so the list reads below stay in range. That seat then shows
        // the values stored for desk 0.
        if (gold_East == -1)
        {
            gold_East = 0;
        }
        if (gold_South == -1)
        {
            gold_South = 0;
        }
        if (gold_West == -1)
        {
            gold_West = 0;
        }
        if (gold_North == -1)
        {
            gold_North = 0;
        }

        // ShowPlayerInfo runs after the ChouMa update above, so in IsYiQuanSai mode the redrawn
        // totals already include this hand.
        ShowPlayerInfo(GlobalClass.CurrentPlayer);
        ShowPlayerInfo(RightPlayer);
        ShowPlayerInfo(DmPlayer);
        ShowPlayerInfo(LeftPlayer);


        Common.Log("gold_East:" + gold_East + "     gold_South:" + gold_South + "       gold_West:" + gold_West + "        gold_North:" + gold_North);
        Common.Log("庄家Deskindex：     " + ZhuangJiaIndex);

        // Each cell shows the list entry of the desk sitting at that wind. For example, with
        // gold_South = 2 the south column shows minggang[2], angang[2], endwalletList[2] and
        // endpointList[2].
        JieSuanKuang["mg_East"].GetComponent<SpriteText>().Text = minggang[gold_East].ToString();
        JieSuanKuang["mg_South"].GetComponent<SpriteText>().Text = minggang[gold_South].ToString();
        JieSuanKuang["mg_West"].GetComponent<SpriteText>().Text = minggang[gold_West].ToString();
        JieSuanKuang["mg_North"].GetComponent<SpriteText>().Text = minggang[gold_North].ToString();
        JieSuanKuang["ag_East"].GetComponent<SpriteText>().Text = angang[gold_East].ToString();
        JieSuanKuang["ag_South"].GetComponent<SpriteText>().Text = angang[gold_South].ToString();
        JieSuanKuang["ag_West"].GetComponent<SpriteText>().Text = angang[gold_West].ToString();
        JieSuanKuang["ag_North"].GetComponent<SpriteText>().Text = angang[gold_North].ToString();

        // N0 prints the amount with group separators and no decimals, so 12345 becomes 12,345
        // under an English culture. A negative amount keeps its minus sign.
        JieSuanKuang["gold_East"].GetComponent<SpriteText>().Text = endwalletList[gold_East].ToString("N0");
        JieSuanKuang["gold_South"].GetComponent<SpriteText>().Text = endwalletList[gold_South].ToString("N0");
        JieSuanKuang["gold_West"].GetComponent<SpriteText>().Text = endwalletList[gold_West].ToString("N0");
        JieSuanKuang["gold_North"].GetComponent<SpriteText>().Text = endwalletList[gold_North].ToString("N0");

        JieSuanKuang["jy_East"].GetComponent<SpriteText>().Text = endpointList[gold_East].ToString();//经验点
        JieSuanKuang["jy_South"].GetComponent<SpriteText>().Text = endpointList[gold_South].ToString();
        JieSuanKuang["jy_West"].GetComponent<SpriteText>().Text = endpointList[gold_West].ToString();
        JieSuanKuang["jy_North"].GetComponent<SpriteText>().Text = endpointList[gold_North].ToString();

        // The winner's name and label turn blue. The three highlight fields mingganghu, anganghu
        // and jingyanhu copy the winner's figures and move over that column: x is -12.5 for east,
        // -7.095084 for south, -1.609861 for west and 3.802235 for north. Their rows sit at y
        // 8.925362, 7.549219 and 6.138205.
        switch (winUser.Eswn)
        {
            case ESWN.east:
                JieSuanKuang["wanjia_East"].GetComponent<MeshRenderer>().material.color = blue;
                JieSuanKuang["huStyleEast"].GetComponent<MeshRenderer>().material.color = blue;

                JieSuanKuang["mingganghu"].GetComponent<SpriteText>().Text = minggang[gold_East].ToString();
                JieSuanKuang["anganghu"].GetComponent<SpriteText>().Text = angang[gold_East].ToString();
                JieSuanKuang["jingyanhu"].GetComponent<SpriteText>().Text = endpointList[gold_East].ToString();

                JieSuanKuang["mingganghu"].transform.position = new Vector3(-12.5f, 8.925362f, -34.1f);
                JieSuanKuang["anganghu"].transform.position = new Vector3(-12.5f, 7.549219f, -34.1f);
                JieSuanKuang["jingyanhu"].transform.position = new Vector3(-12.5f, 6.138205f, -34.1f);

                break;
            case ESWN.south:
                JieSuanKuang["wanjia_South"].GetComponent<MeshRenderer>().material.color = blue;
                JieSuanKuang["huStyleSouth"].GetComponent<MeshRenderer>().material.color = blue;

                JieSuanKuang["mingganghu"].GetComponent<SpriteText>().Text = minggang[gold_South].ToString();
                JieSuanKuang["anganghu"].GetComponent<SpriteText>().Text = angang[gold_South].ToString();
                JieSuanKuang["jingyanhu"].GetComponent<SpriteText>().Text = endpointList[gold_South].ToString();

                JieSuanKuang["mingganghu"].transform.position = new Vector3(-7.095084f, 8.925362f, -34.1f);
                JieSuanKuang["anganghu"].transform.position = new Vector3(-7.095084f, 7.549219f, -34.1f);
                JieSuanKuang["jingyanhu"].transform.position = new Vector3(-7.095084f, 6.138205f, -34.1f);

                break;
            case ESWN.west:
                JieSuanKuang["wanjia_West"].GetComponent<MeshRenderer>().material.color = blue;
                JieSuanKuang["huStyleWest"].GetComponent<MeshRenderer>().material.color = blue;

                JieSuanKuang["mingganghu"].GetComponent<SpriteText>().Text = minggang[gold_West].ToString();
                JieSuanKuang["anganghu"].GetComponent<SpriteText>().Text = angang[gold_West].ToString();
                JieSuanKuang["jingyanhu"].GetComponent<SpriteText>().Text = endpointList[gold_West].ToString();

                JieSuanKuang["mingganghu"].transform.position = new Vector3(-1.609861f, 8.925362f, -34.1f);
                JieSuanKuang["anganghu"].transform.position = new Vector3(-1.609861f, 7.549219f, -34.1f);
                JieSuanKuang["jingyanhu"].transform.position = new Vector3(-1.609861f, 6.138205f, -34.1f);

                break;
            case ESWN.north:
                JieSuanKuang["wanjia_North"].GetComponent<MeshRenderer>().material.color = blue;
                JieSuanKuang["huStyleNorth"].GetComponent<MeshRenderer>().material.color = blue;

                JieSuanKuang["mingganghu"].GetComponent<SpriteText>().Text = minggang[gold_North].ToString();
                JieSuanKuang["anganghu"].GetComponent<SpriteText>().Text = angang[gold_North].ToString();
                JieSuanKuang["jingyanhu"].GetComponent<SpriteText>().Text = endpointList[gold_North].ToString();

                JieSuanKuang["mingganghu"].transform.position = new Vector3(3.802235f, 8.925362f, -34.1f);
                JieSuanKuang["anganghu"].transform.position = new Vector3(3.802235f, 7.549219f, -34.1f);
                JieSuanKuang["jingyanhu"].transform.position = new Vector3(3.802235f, 6.138205f, -34.1f);

                break;
        }

        //进行隐藏操作
        JieSuanKuang["wanjia_East"].gameObject.active = false;
        JieSuanKuang["wanjia_South"].gameObject.active = false;
        JieSuanKuang["wanjia_West"].gameObject.active = false;
        JieSuanKuang["wanjia_North"].gameObject.active = false;
        JieSuanKuang["huStyleEast"].gameObject.active = false;
        JieSuanKuang["huStyleSouth"].gameObject.active = false;
        JieSuanKuang["huStyleWest"].gameObject.active = false;
        JieSuanKuang["huStyleNorth"].gameObject.active = false;
        JieSuanKuang["mg_East"].gameObject.active = false;
        JieSuanKuang["mg_South"].gameObject.active = false;
        JieSuanKuang["mg_West"].gameObject.active = false;
        JieSuanKuang["mg_North"].gameObject.active = false;
        JieSuanKuang["ag_East"].gameObject.active = false;
        JieSuanKuang["ag_South"].gameObject.active = false;
        JieSuanKuang["ag_West"].gameObject.active = false;
        JieSuanKuang["ag_North"].gameObject.active = false;
        JieSuanKuang["jy_East"].gameObject.active = false;
        JieSuanKuang["jy_South"].gameObject.active = false;
        JieSuanKuang["jy_West"].gameObject.active = false;
        JieSuanKuang["jy_North"].gameObject.active = false;
        JieSuanKuang["gold_East"].gameObject.active = false;
        JieSuanKuang["gold_South"].gameObject.active = false;
        JieSuanKuang["gold_West"].gameObject.active = false;
        JieSuanKuang["gold_North"].gameObject.active = false;
        JieSuanKuang["mingganghu"].gameObject.active = false;
        JieSuanKuang["anganghu"].gameObject.active = false;
        JieSuanKuang["jingyanhu"].gameObject.active = false;

        // Reveal order: names, hu-style labels, exposed gang, concealed gang, experience and
        // finally gold, each step after its wait.
        yield return new WaitForSeconds(0.3f);

        JieSuanKuang["wanjia_East"].gameObject.active = true;
        JieSuanKuang["wanjia_South"].gameObject.active = true;
        JieSuanKuang["wanjia_West"].gameObject.active = true;
        JieSuanKuang["wanjia_North"].gameObject.active = true;

        yield return new WaitForSeconds(0.3f);

        JieSuanKuang["huStyleEast"].gameObject.active = true;
        JieSuanKuang["huStyleSouth"].gameObject.active = true;
        JieSuanKuang["huStyleWest"].gameObject.active = true;
        JieSuanKuang["huStyleNorth"].gameObject.active = true;

        yield return new WaitForSeconds(0.3f);

        JieSuanKuang["mg_East"].gameObject.active = true;
        JieSuanKuang["mg_South"].gameObject.active = true;
        JieSuanKuang["mg_West"].gameObject.active = true;
        JieSuanKuang["mg_North"].gameObject.active = true;

        //胡牌的人的显示不该是0，应该为它的数值
        switch (winUser.Eswn)
        {
            case ESWN.east:
                JieSuanKuang["mg_East"].gameObject.active = false;
                break;
            case ESWN.south:
                JieSuanKuang["mg_South"].gameObject.active = false;
                break;
            case ESWN.west:
                JieSuanKuang["mg_West"].gameObject.active = false;
                break;
            case ESWN.north:
                JieSuanKuang["mg_North"].gameObject.active = false;
                break;
        }
        // The winner's regular mg cell is switched off, and the highlighted mingganghu field,
        // already moved over that column, shows in its place. The ag and jy rows below repeat this
        // pattern with anganghu and jingyanhu.
        JieSuanKuang["mingganghu"].active = true;

        yield return new WaitForSeconds(0.3f);

        JieSuanKuang["ag_East"].gameObject.active = true;
        JieSuanKuang["ag_South"].gameObject.active = true;
        JieSuanKuang["ag_West"].gameObject.active = true;
        JieSuanKuang["ag_North"].gameObject.active = true;

        switch (winUser.Eswn)
        {
            case ESWN.east:
                JieSuanKuang["ag_East"].gameObject.active = false;
                break;
            case ESWN.south:
                JieSuanKuang["ag_South"].gameObject.active = false;
                break;
            case ESWN.west:
                JieSuanKuang["ag_West"].gameObject.active = false;
                break;
            case ESWN.north:
                JieSuanKuang["ag_North"].gameObject.active = false;
                break;
        }
        JieSuanKuang["anganghu"].gameObject.active = true;

        yield return new WaitForSeconds(0.5f);

        JieSuanKuang["jy_East"].gameObject.active = true;
        JieSuanKuang["jy_South"].gameObject.active = true;
        JieSuanKuang["jy_West"].gameObject.active = true;
        JieSuanKuang["jy_North"].gameObject.active = true;

        switch (winUser.Eswn)
        {
            case ESWN.east:
                JieSuanKuang["jy_East"].gameObject.active = false;
                break;
            case ESWN.south:
                JieSuanKuang["jy_South"].gameObject.active = false;
                break;
            case ESWN.west:
                JieSuanKuang["jy_West"].gameObject.active = false;
                break;
            case ESWN.north:
                JieSuanKuang["jy_North"].gameObject.active = false;
                break;
        }
        JieSuanKuang["jingyanhu"].gameObject.active = true;

        yield return new WaitForSeconds(0.5f);

        JieSuanKuang["gold_East"].gameObject.active = true;
        JieSuanKuang["gold_South"].gameObject.active = true;
        JieSuanKuang["gold_West"].gameObject.active = true;
        JieSuanKuang["gold_North"].gameObject.active = true;

        //到一圈赛阶段就不开始倒数了。
        if (!GlobalClass.IsYiQuanSai)
        {
            // Outside IsYiQuanSai mode the player chooses through ContinueButton. The per-desk
            // lists stay filled until JiXuClearData is started from the continue button.
            StartCoroutine(ContinueButton(0.7f));
        }
        else
        {
            //一圈赛结算后4秒钟自动进入到下一把比赛
            StartCoroutine(JiXuClearData(4));
        }
    }

    /// <summary>
    /// 显示完下一局按钮什么之后显示继续倒计时
    /// 清空麻将按钮
    /// </summary>
    IEnumerator ContinueButton(float secondes)
    {
        yield return new WaitForSeconds(secondes);

        // The status switches to Waiting as soon as the delay ends, before the wallet jump and the
        // button setup.
        gameStatus = GameStatus.Waiting;
        if (isGamingTip == true)
        {
            MatchTip_isGaming(false);
        }
        //跳一次大房间进去
        JumpBigRoom(endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex]);

        // Leave events queued in UserLeaveList are applied now, and then the queue is emptied.
        for (int i = 0; i < UserLeaveList.Count; i++)
        {
            UserLeaveHelp(UserLeaveList[i]);
        }
        UserLeaveList.Clear();

        Button_LanPai["jixu_button"].active = true;
        Button_LanPai["tuichu_button"].active = true;

        // Continue restarts the timer, runs NoMoneyQuitRoom, resets the board through
        // JiXuClearData(0), and destroys JumpObject if there is one.
        Common.SetButtonEnable(Button_LanPai["jixu_button"], () =>
        {
            //继续游戏后倒计时恢复
            EnableTimer();
            NoMoneyQuitRoom("YbmjRoom");
            StartCoroutine(JiXuClearData(0));
            if (JumpObject != null)
            {
                Destroy(JumpObject);
            }
        }, true);

        Common.SetButtonEnable(Button_LanPai["tuichu_button"], () =>
        {
            // Quit: a screen wider than 1024 pixels is first set back to 1024 x 768 windowed and
            // ChangeRightPos is started. NoMoneyQuitRoom and SendUserLeave follow.
            if (Screen.width > 1024)
            {
                Screen.SetResolution(1024, 768, false);
                StartCoroutine(ChangeRightPos());
            }
            NoMoneyQuitRoom("YbmjRoom");
            SendUserLeave();
        }, true);

        SetTimeOutTimer(false);

        // Queued enter events are applied one second after the buttons appear, so within this
        // method leaves are handled before enters.
        yield return new WaitForSeconds(1);

        for (int i = 0; i < UserEnterList.Count; i++)
        {
            UserEnterHelp(UserEnterList[i]);
        }
        UserEnterList.Clear();

    }


    /// <summary>
    /// Coroutine that waits the given seconds and then resets the table for the next hand. It is
    /// started with 4 after an IsYiQuanSai settlement and with 0 from the continue button. It
    /// empties the per-desk lists that ShowPlayerWinLost reads, so a later settlement needs fresh
    /// data in them.
    /// </summary>
    private IEnumerator JiXuClearData(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        //结算完后数据清零
        fanXings.Clear();
        fanShus.Clear();
        minggang.Clear();
        angang.Clear();
        endpointList.Clear();
        endwalletList.Clear();
        // Each object held in Tempfanxings is destroyed before the dictionary is cleared, so no
        // entry is left pointing at a destroyed object.
        foreach (GameObject mygameObject in Tempfanxings.Values)
        {
            Destroy(mygameObject);
        }
        Tempfanxings.Clear();

        // SendReady is sent only after ClearData and HidenJieSuanKuang have reset the board and
        // the panel.
        ClearData();
        HidenJieSuanKuang();
        SendReady();
        UIwindows.ShowUserInfo = true;
        //播放背景声音
        BGMusicObject.audio.clip = BGClip["background" + (int)UnityEngine.Random.Range(1f, 4f)];
        BGMusicObject.audio.loop = true;
        BGMusicObject.audio.Play();

        //假如是进入一圈赛了，显示头顶图框，匹配状态改变，根据配表显示出正确数值
        if (GlobalClass.IsYiQuanSai && FirstPlayer != null)
        {
            // ShowYiQuanSai indexes FirstPlayer and the other three ranking arrays. Without
            // FirstPlayer, IsYiQuanSai mode only turns on the four seat lights.
            ShowYiQuanSai();
        }
        else if (GlobalClass.IsYiQuanSai)
        {
            PlayerLights["lights_0"].active = true;
            PlayerLights["lights_1"].active = true;
            PlayerLights["lights_2"].active = true;
            PlayerLights["lights_3"].active = true;
        }

        // Runs last, after the ready message, the music and the IsYiQuanSai display.
        DestroyJiaBei();
    }

    /// <summary>
    /// Blanks the panel's texts, removes the per-hand fan rows and deactivates the panel and the
    /// button set. It also destroys the winning tiles, then brings back only the screen mask with a
    /// fade animation.
    /// </summary>
    private void HidenJieSuanKuang()
    {
        JieSuanKuang["zongdianshu"].GetComponent<SpriteText>().Text = string.Empty;
        //其它三家
        JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = string.Empty;

        JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = string.Empty;

        JieSuanKuang["gold_West"].GetComponent<SpriteText>().Text = string.Empty;
        JieSuanKuang["gold_South"].GetComponent<SpriteText>().Text = string.Empty;
        JieSuanKuang["gold_North"].GetComponent<SpriteText>().Text = string.Empty;
        JieSuanKuang["gold_East"].GetComponent<SpriteText>().Text = string.Empty;
        // fanxing_N and fanshu_N come in pairs numbered from 1. The loop stops at the first
        // missing fanxing key, so the numbering must run without gaps, and it handles at most 80
        // pairs. Each object is destroyed and its key removed, so a second call finds nothing left
        // to remove.
        for (int i = 1; i < 81; i++)
        {
            if (!JieSuanKuang.ContainsKey("fanxing_" + i))
            {
                break;
            }
            Destroy(JieSuanKuang["fanxing_" + i]);
            JieSuanKuang.Remove("fanxing_" + i);
            Destroy(JieSuanKuang["fanshu_" + i]);
            JieSuanKuang.Remove("fanshu_" + i);
        }
        SetObjectFalse(JieSuanKuang);
        SetObjectFalse(Button_LanPai);

        //清除掉胡牌的牌
        DestroyMj(HuPaiList);
        HuPaiList.Clear();

        // The mask is turned on again after SetObjectFalse has run on JieSuanKuang, so that pass
        // does not leave it off.
        JieSuanKuang["pingmuzhezhao"].gameObject.active = true;
        Zimobright = false;
        // Black at alpha 0.6509, about 65 percent opaque, is the mask's starting color when
        // gradient_brighten plays.
        JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0f, 0f, 0f, 0.6509f);
        JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_brighten");
    }

    /// <summary>
    /// Replaces the four seat info boxes with the IsYiQuanSai ranking board. It fills one block per
    /// rank from FirstPlayer, SecondPlayer, ThirdPlayer and ForthPlayer. In each array, element 6
    /// is the desk index used to find the UserInfo, 1 is shown as chouma and 2 as gold (both N0), 3
    /// as exp and 4 as jiangquan. Elements 0 and 5 are not read here. Every filled field is left
    /// inactive, and the dictionary is handed to the ShowPaiMing coroutine.
    /// </summary>
    private void ShowYiQuanSai()
    {
        //1.匹配状态改变,隐藏4个玩家框
        for (int i = 0; i <= 3; i++)
        {
            ShowOrHideInfo(i, false);
        }
        YiquanInfoObject.SetActiveRecursively(false);
        foreach (GameObject info in PlayerInfoObject.Values)
        {
            info.active = false;
        }
        // Every board object is switched on here, and each per-rank field is switched off again
        // right after it is filled.
        foreach (var info in dicYiQuanSai.Values)
        {
            info.gameObject.active = true;
        }

        //显示4名一圈赛玩家个人信息
        dicYiQuanSai["first_level"].active = false;
        dicYiQuanSai["first_head"].active = false;
        UserInfo firstplayer = GetUserByDeskIndex(FirstPlayer[6]);
        // The level number picks a texture by name: level 3, for example, uses
        // ExpLevel_Textures["level3"], so every level returned needs a matching key.
        int level = Common.GetExperienceLevel(20038400, firstplayer.Experience);
        dicYiQuanSai["first_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + level];
        dicYiQuanSai["first_name"].GetComponent<TextMesh>().text = firstplayer.NickName;
        dicYiQuanSai["first_name"].active = false;
        dicYiQuanSai["first_chouma"].GetComponent<SpriteText>().Text = FirstPlayer[1].ToString("N0");
        dicYiQuanSai["first_chouma"].active = false;
        dicYiQuanSai["first_gold"].GetComponent<SpriteText>().Text = FirstPlayer[2].ToString("N0");
        dicYiQuanSai["first_gold"].active = false;
        dicYiQuanSai["first_exp"].GetComponent<SpriteText>().Text = FirstPlayer[3].ToString();
        dicYiQuanSai["first_exp"].active = false;
        dicYiQuanSai["first_jiangquan"].GetComponent<SpriteText>().Text = FirstPlayer[4].ToString();

        dicYiQuanSai["first_jiangquan"].active = false;
        dicYiQuanSai["second_head"].active = false;
        dicYiQuanSai["second_level"].active = false;
        UserInfo secondplayer = GetUserByDeskIndex(SecondPlayer[6]);
        int level1 = Common.GetExperienceLevel(20038400, secondplayer.Experience);
        dicYiQuanSai["second_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + level1];
        dicYiQuanSai["second_name"].GetComponent<TextMesh>().text = secondplayer.NickName;
        dicYiQuanSai["second_name"].active = false;
        dicYiQuanSai["second_chouma"].GetComponent<SpriteText>().Text = SecondPlayer[1].ToString("N0");
        dicYiQuanSai["second_chouma"].active = false;
        dicYiQuanSai["second_gold"].GetComponent<SpriteText>().Text = SecondPlayer[2].ToString("N0");
        dicYiQuanSai["second_gold"].active = false;
        dicYiQuanSai["second_exp"].GetComponent<SpriteText>().Text = SecondPlayer[3].ToString();
        dicYiQuanSai["second_exp"].active = false;
        dicYiQuanSai["second_jiangquan"].GetComponent<SpriteText>().Text = SecondPlayer[4].ToString();

        dicYiQuanSai["second_jiangquan"].active = false;
        dicYiQuanSai["third_head"].active = false;
        dicYiQuanSai["third_level"].active = false;
        UserInfo thirdplayer = GetUserByDeskIndex(ThirdPlayer[6]);
        int level2 = Common.GetExperienceLevel(20038400, thirdplayer.Experience);
        dicYiQuanSai["third_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + level2];

        dicYiQuanSai["third_name"].GetComponent<TextMesh>().text = thirdplayer.NickName;
        dicYiQuanSai["third_name"].active = false;
        dicYiQuanSai["third_chouma"].GetComponent<SpriteText>().Text = ThirdPlayer[1].ToString("N0");
        dicYiQuanSai["third_chouma"].active = false;
        dicYiQuanSai["third_gold"].GetComponent<SpriteText>().Text = ThirdPlayer[2].ToString("N0");
        dicYiQuanSai["third_gold"].active = false;
        dicYiQuanSai["third_exp"].GetComponent<SpriteText>().Text = ThirdPlayer[3].ToString();
        dicYiQuanSai["third_exp"].active = false;
        dicYiQuanSai["third_jiangquan"].GetComponent<SpriteText>().Text = ThirdPlayer[4].ToString();

        dicYiQuanSai["third_jiangquan"].active = false;
        dicYiQuanSai["fourth_head"].active = false;
        dicYiQuanSai["fourth_level"].active = false;
        UserInfo fourthplayer = GetUserByDeskIndex(ForthPlayer[6]);
        int level3 = Common.GetExperienceLevel(20038400, fourthplayer.Experience);
        dicYiQuanSai["fourth_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + level3];

        dicYiQuanSai["fourth_name"].GetComponent<TextMesh>().text = fourthplayer.NickName;
        dicYiQuanSai["fourth_name"].active = false;
        dicYiQuanSai["fourth_chouma"].GetComponent<SpriteText>().Text = ForthPlayer[1].ToString("N0");
        dicYiQuanSai["fourth_chouma"].active = false;
        dicYiQuanSai["fourth_gold"].GetComponent<SpriteText>().Text = ForthPlayer[2].ToString("N0");
        dicYiQuanSai["fourth_gold"].active = false;
        dicYiQuanSai["fourth_exp"].GetComponent<SpriteText>().Text = ForthPlayer[3].ToString();
        dicYiQuanSai["fourth_exp"].active = false;
        dicYiQuanSai["fourth_jiangquan"].GetComponent<SpriteText>().Text = ForthPlayer[4].ToString();

        dicYiQuanSai["fourth_jiangquan"].active = false;
        StartCoroutine(ShowPaiMing(dicYiQuanSai));
        // gameStatus becomes Waiting right after ShowPaiMing is started, without waiting for that
        // coroutine to finish.
        gameStatus = GameStatus.Waiting;
    }

}
