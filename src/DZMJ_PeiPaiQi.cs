/*
 * A developer-only tile picker that lets a tester build a mahjong hand or a set of single tiles on
 * screen and push it into the main game controller. OnGUI draws two toggle buttons, and while
 * either flag is on it opens a window whose clicks append tile objects to a pending list and tile
 * names to a display string. The confirm button hands the list to Dzmj_Main, either replacing the
 * player's hand or passing it to PeiDanPai, then resets the count, the text and the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DZMJ_PeiPaiQi : MonoBehaviour
{
    public GUISkin Myskin;

    bool SetShouPaiWindow = false; //显示配牌窗口

    bool SetDanPaiWindow = false; //单牌窗口

    /// <summary>
    /// Upper bound for TotelNum, set every frame by OnGUI to 12 for the hand window or 10 for the
    /// single-tile window.
    /// </summary>
    int MaxNum = 0; //配牌最大数

    int TotelNum = 0; //配牌总数

    /// <summary>
    /// Display-only text; editing it in the text field does not change NewMyShouPaiList.
    /// </summary>
    string DisMjlist = string.Empty; //显示配牌窗口

    /// <summary>
    /// Tiles picked so far, in click order, which the confirm button hands to Dzmj_Main.
    /// </summary>
    List<MaJiang> NewMyShouPaiList = new List<MaJiang>();

    Dzmj_Main MainClass;

    // Use this for initialization
    void Start()
    {
        DisMjlist = string.Empty;
        TotelNum = 0;
        MaxNum = 0;
        NewMyShouPaiList = new List<MaJiang>();
        // Needs a Dzmj_Main on the main camera; confirming either window dereferences this
        // reference.
        MainClass = Camera.mainCamera.GetComponent<Dzmj_Main>();
        //只有在开发状态下才使用
        if (!Application.isEditor && !Debug.isDebugBuild)
            enabled = false;
    }

    // Update is called once per frame
    void Update()
    {


    }
    void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width - 196, 5, 40, 25), "手牌"))
            SetShouPaiWindow = !SetShouPaiWindow;
        if (GUI.Button(new Rect(Screen.width - 236, 5, 40, 25), "单牌"))
            SetDanPaiWindow = !SetDanPaiWindow;
        if (SetShouPaiWindow)
        {
            // If both windows are toggled on, the assignment of 10 below runs later in the same
            // pass and is the limit that holds.
            MaxNum = 12;
            GUI.Window(2, new Rect(Screen.width / 2 - 250, Screen.height / 2 - 155, 400, 250), ShowPeiPaiWindow, "配手牌");
        }
        if (SetDanPaiWindow)
        {
            MaxNum = 10;
            GUI.Window(2, new Rect(Screen.width / 2 - 250, Screen.height / 2 - 155, 400, 250), ShowPeiPaiWindow, "配单牌");
        }
    }

    //显示配牌界面
    void ShowPeiPaiWindow(int windowID)
    {
        GUI.DragWindow(new Rect(0, 0, 400, 30));
        //万
        for (int i = 0; i < 9; i++)
        {
            // A click is accepted while TotelNum is at most MaxNum, so with MaxNum 12 the picks at
            // counts 0 through 12 pass and 13 tiles can be chosen. Characters tiles are coded 16
            // plus the rank, so 3万 becomes 19.
            if (GUI.Button(new Rect(20 + i * 32, 30, 30, 30), string.Format("{0}万", (i + 1))) && TotelNum <= MaxNum)
            {
                TotelNum++;
                DisMjlist = DisMjlist + string.Format("{0}万，", (i + 1));
                NewMyShouPaiList.Add(new MaJiang(16 + (i + 1)));
            }
        }
        //索
        for (int i = 0; i < 9; i++)
        {
            if (GUI.Button(new Rect(20 + i * 32, 60, 30, 30), string.Format("{0}索", (i + 1))) && TotelNum <= MaxNum)
            {
                TotelNum++;
                DisMjlist = DisMjlist + string.Format("{0}索，", (i + 1));
                // Bamboo tiles are coded 32 plus the rank, so 5索 becomes 37.
                NewMyShouPaiList.Add(new MaJiang(32 + (i + 1)));
            }
        }
        //筒
        for (int i = 0; i < 9; i++)
        {
            if (GUI.Button(new Rect(20 + i * 32, 90, 30, 30), string.Format("{0}筒", (i + 1))) && TotelNum <= MaxNum)
            {
                TotelNum++;
                DisMjlist = DisMjlist + string.Format("{0}筒，", (i + 1));
                // Dots tiles are coded 48 plus the rank, so 9筒 becomes 57.
                NewMyShouPaiList.Add(new MaJiang(48 + (i + 1)));
            }
        }
        if (GUI.Button(new Rect(20, 120, 38, 30), "东风") && TotelNum <= MaxNum)
        {
            DisMjlist = DisMjlist + "东风，";
            TotelNum++;
            // Winds take codes 65 to 68 and dragons take codes 81 to 83.
            NewMyShouPaiList.Add(new MaJiang(65));
        }
        if (GUI.Button(new Rect(60, 120, 38, 30), "南风") && TotelNum <= MaxNum)
        {
            DisMjlist = DisMjlist + "南风，";
            TotelNum++;
            NewMyShouPaiList.Add(new MaJiang(66));
        }
        if (GUI.Button(new Rect(100, 120, 38, 30), "西风") && TotelNum <= MaxNum)
        {
            DisMjlist = DisMjlist + "西风，";
            TotelNum++;
            NewMyShouPaiList.Add(new MaJiang(67));
        }
        if (GUI.Button(new Rect(140, 120, 38, 30), "北风") && TotelNum <= MaxNum)
        {
            DisMjlist = DisMjlist + "北风，";
            TotelNum++;
            NewMyShouPaiList.Add(new MaJiang(68));
        }
        if (GUI.Button(new Rect(180, 120, 30, 30), "中") && TotelNum <= MaxNum)
        {
            DisMjlist = DisMjlist + "中，";
            TotelNum++;
            NewMyShouPaiList.Add(new MaJiang(81));
        }
        if (GUI.Button(new Rect(210, 120, 30, 30), "发") && TotelNum <= MaxNum)
        {
            DisMjlist = DisMjlist + "发，";
            TotelNum++;
            NewMyShouPaiList.Add(new MaJiang(82));
        }
        if (GUI.Button(new Rect(240, 120, 30, 30), "白") && TotelNum <= MaxNum)
        {
            DisMjlist = DisMjlist + "白，";
            TotelNum++;
            NewMyShouPaiList.Add(new MaJiang(83));
        }
        //花
        for (int i = 1; i <= 8; i++)
        {
            // Enum.Parse on the numeric string yields the Hua value equal to i, and its name
            // becomes the button label.
            if (GUI.Button(new Rect(20 + (i - 1) * 32, 150, 30, 30), ((Hua)((int)Enum.Parse(typeof(Hua), i.ToString()))).ToString()) && TotelNum <= MaxNum)
            {
                TotelNum++;
                DisMjlist = DisMjlist + ((Hua)((int)Enum.Parse(typeof(Hua), i.ToString()))).ToString() + "，";
                // Flower tiles are coded 96 plus i, which gives 97 to 104.
                NewMyShouPaiList.Add(new MaJiang(96 + i));
            }
        }
        DisMjlist = GUI.TextField(new Rect(20, 180, 350, 30), DisMjlist);

        // Clears the picks but leaves the window open.
        if (GUI.Button(new Rect(120, 210, 80, 33), "清零"))
        {
            TotelNum = 0;
            DisMjlist = string.Empty;
            NewMyShouPaiList.Clear();
        }
        if (GUI.Button(new Rect(220, 210, 80, 33), "关闭"))
        {
            if (SetShouPaiWindow)
                SetShouPaiWindow = false;
            if (SetDanPaiWindow)
                SetDanPaiWindow = false;
            TotelNum = 0;
            DisMjlist = string.Empty;
            NewMyShouPaiList.Clear();
        }
        if (GUI.Button(new Rect(20, 210, 80, 33), "确定"))
        {
            // Both early returns leave the window open and keep the picks, so the user can correct
            // them or clear them.
            if (NewMyShouPaiList.Count <= 0)
                return;
            if (MainClass.MyListMajiang.Count <= 0)
                return;
            //首先判断牌的个数 和出牌状态
            if (SetShouPaiWindow)
            {
                // A hand is applied only when it has exactly as many tiles as the current hand and
                // the discard turn index is neither the current player's desk index nor one below
                // it.
                if (NewMyShouPaiList.Count != MainClass.MyListMajiang.Count ||
                   MainClass.OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex - 1 ||
                   MainClass.OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
                    return;
                SetShouPaiWindow = false;
                MainClass.PeiShouPai(NewMyShouPaiList);
                // The hand list is replaced in place rather than reassigned, so other holders of
                // MyListMajiang see the new tiles; it is then re-sorted.
                MainClass.MyListMajiang.Clear();
                MainClass.MyListMajiang.AddRange(NewMyShouPaiList);
                MainClass.ShouPaiPaiXu(false);
            }
            if (SetDanPaiWindow)
            {
                MainClass.PeiDanPai(NewMyShouPaiList);
                SetDanPaiWindow = false;
            }
            TotelNum = 0;
            DisMjlist = string.Empty;
            NewMyShouPaiList.Clear();
        }
    }

}
