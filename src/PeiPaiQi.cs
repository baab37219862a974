/*
 * Debug tile picker for the mahjong table. In the editor or a debug build, two buttons toggle a
 * picker window. Clicking a tile there appends its code to a pending list and its name to a
 * display string, and a seat button hands the list to Main through MsgOk. In hand mode the list
 * replaces the player's own hand if the sizes match. In single mode it goes to Main's PeiDanPai or
 * PeiPai. Clearing, closing and every completed send empty the pending list and reset the count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配牌器
/// </summary>
public class PeiPaiQi : MonoBehaviour
{
    public GUISkin Myskin;
    //手牌配牌器
    bool SetShouPaiWindow;
    //单张配牌器
    bool SetDanPaiWindow;

    /// <summary>
    /// Pick limit, set on every OnGUI frame: 12 for the hand window, 10 for the single window. The
    /// check runs before the increment, so up to 13 or 11 tiles can be picked.
    /// </summary>
    int MaxNum;
    int TotelNum;

    /// <summary>
    /// Display only: the user can edit the text field, but edits do not change NewMyShouPaiList,
    /// which is what gets sent.
    /// </summary>
    string DisMjlist;

    List<MaJiang> NewMyShouPaiList;

    private Main MainClass;
    /// <summary>
    /// When true, single mode calls PeiPai with the chosen seat instead of PeiDanPai; reset to
    /// false on close and after each send.
    /// </summary>
    bool bfeifa;
    // Use this for initialization
    void Start()
    {

        DisMjlist = string.Empty;
        TotelNum = 0;
        MaxNum = 0;
        NewMyShouPaiList = new List<MaJiang>();
        MainClass = Camera.mainCamera.GetComponent<Main>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        if (Application.isEditor || Debug.isDebugBuild)
        {
            if (GUI.Button(new Rect(Screen.width - 196, 5, 40, 25), "手牌"))
            {
                SetShouPaiWindow = SetShouPaiWindow ? false : true;
            }

            if (GUI.Button(new Rect(Screen.width - 236, 5, 40, 25), "单牌"))
            {
                SetDanPaiWindow = SetDanPaiWindow ? false : true;
            }
        }
        if (SetShouPaiWindow)
        {
            MaxNum = 12;
            GUI.Window(2, new Rect(Screen.width / 2 - 250, Screen.height / 2 - 155, 400, 220), ShowPeiPaiWindow, "测试版");
        }
        // Both windows share ID 2 and the same draw function; when both flags are set this check
        // runs last, so MaxNum ends up 10.
        if (SetDanPaiWindow)
        {
            MaxNum = 10;
            GUI.Window(2, new Rect(Screen.width / 2 - 250, Screen.height / 2 - 155, 400, 220), ShowPeiPaiWindow, "测试版");
        }
    }

    void ShowPeiPaiWindow(int windowID)
    {
        GUI.DragWindow(new Rect(0, 0, 400, 30));

        //万子
        for (int i = 0; i < 9; i++)
        {
            // Tile codes hold the suit in the high hex digit: 万 are 0x11 to 0x19 (17 to 25), 索
            // 0x21 to 0x29, 筒 0x31 to 0x39, winds 0x41 to 0x44 and dragons 0x51 to 0x53.
            if (GUI.Button(new Rect(20 + i * 32, 30, 30, 30), (i + 1) + "万"))
            {
                if (TotelNum <= MaxNum)
                {
                    TotelNum++;
                    DisMjlist += (i + 1) + "万，";
                    NewMyShouPaiList.Add(new MaJiang(16 + i + 1));
                }
            }
        }

        //条子
        for (int i = 0; i < 9; i++)
        {
            if (GUI.Button(new Rect(20 + i * 32, 60, 30, 30), (i + 1) + "索"))
            {
                if (TotelNum <= MaxNum)
                {
                    TotelNum++;
                    DisMjlist += (i + 1) + "索，";
                    NewMyShouPaiList.Add(new MaJiang(32 + i + 1));
                }
            }
        }
        //筒子
        for (int i = 0; i < 9; i++)
        {
            if (GUI.Button(new Rect(20 + i * 32, 90, 30, 30), (i + 1) + "筒"))
            {
                if (TotelNum <= MaxNum)
                {
                    TotelNum++;
                    DisMjlist += (i + 1) + "筒，";
                    NewMyShouPaiList.Add(new MaJiang(48 + i + 1));
                }
            }
        }
        //东南西北中发白
        if (GUI.Button(new Rect(20, 120, 38, 30), "东风"))
        {
            if (TotelNum <= MaxNum)
            {
                DisMjlist += "东风，";
                TotelNum++;
                NewMyShouPaiList.Add(new MaJiang(65));
            }

        }
        if (GUI.Button(new Rect(20 + 40, 120, 38, 30), "南风"))
        {
            if (TotelNum <= MaxNum)
            {
                DisMjlist += "南风，";
                TotelNum++;
                NewMyShouPaiList.Add(new MaJiang(66));
            }
        }
        if (GUI.Button(new Rect(20 + 80, 120, 38, 30), "西风"))
        {
            if (TotelNum <= MaxNum)
            {
                DisMjlist += "西风，";
                TotelNum++;
                NewMyShouPaiList.Add(new MaJiang(67));
            }
        }
        if (GUI.Button(new Rect(20 + 120, 120, 38, 30), "北风"))
        {
            if (TotelNum <= MaxNum)
            {
                DisMjlist += "北风，";
                TotelNum++;
                NewMyShouPaiList.Add(new MaJiang(68));
            }
        }
        if (GUI.Button(new Rect(20 + 160, 120, 30, 30), "中"))
        {
            if (TotelNum <= MaxNum)
            {
                DisMjlist += "中，";
                TotelNum++;
                NewMyShouPaiList.Add(new MaJiang(81));
            }
        }
        if (GUI.Button(new Rect(190 + 20, 120, 30, 30), "发"))
        {
            if (TotelNum <= MaxNum)
            {
                DisMjlist += "发，";
                TotelNum++;
                NewMyShouPaiList.Add(new MaJiang(82));
            }
        }
        if (GUI.Button(new Rect(220 + 20, 120, 30, 30), "白"))
        {
            if (TotelNum <= MaxNum)
            {
                DisMjlist += "白，";
                TotelNum++;
                NewMyShouPaiList.Add(new MaJiang(83));
            }
        }

        DisMjlist = GUI.TextField(new Rect(20, 150, 350, 30), DisMjlist);
        // Resets the pick without closing the window.
        if (GUI.Button(new Rect(120, 180, 80, 33), "清零"))
        {
            TotelNum = 0;
            DisMjlist = string.Empty;
            NewMyShouPaiList.Clear();
        }

        // Closes both windows and discards the pending pick, including bfeifa.
        if (GUI.Button(new Rect(220, 180, 80, 33), "关闭"))
        {
            if (SetShouPaiWindow)
            {
                SetShouPaiWindow = false;
            }
            if (SetDanPaiWindow)
            {
                SetDanPaiWindow = false;
            }
            bfeifa = false;
            TotelNum = 0;
            DisMjlist = string.Empty;
            NewMyShouPaiList.Clear();
        }
        if (GUI.Button(new Rect(326, 30, 50, 30), "下家"))
        {
            // Each seat button passes that player's desk index to MsgOk, which forwards it only in
            // the PeiPai case.
            MsgOk((byte)MainClass.RightPlayer.DeskIndex);
        }
        if (GUI.Button(new Rect(326, 70, 50, 30), "对家"))
        {
            MsgOk((byte)MainClass.DmPlayer.DeskIndex);
        }
        if (GUI.Button(new Rect(326, 110, 50, 30), "上家"))
        {
            MsgOk((byte)MainClass.LeftPlayer.DeskIndex);
        }

        //自己可以设置自己的牌
        if (GUI.Button(new Rect(20, 180, 80, 33), "自己"))
        {

            MsgOk((byte)GlobalClass.CurrentPlayer.DeskIndex);
        }
    }

    //确定按钮对应的方法
    void MsgOk(byte deskIndex)
    {
        // These checks return without clearing, so a rejected pick stays in the window to be
        // corrected.
        if (NewMyShouPaiList.Count <= 0)
        {
            return;
        }

        if (MainClass.MyListMajiang.Count <= 0)
        {
            return;
        }
        //如果点击的是手牌按钮
        if (SetShouPaiWindow)
        {
            // The pick must match the hand size exactly, e.g. 13 tiles for a 13-tile hand, which
            // fits the hand window's limit of 13; it is also refused when OutCardIndex equals the
            // own desk index.
            if (NewMyShouPaiList.Count != MainClass.MyListMajiang.Count)
            {//与本身手牌个数不一致
                return;
            }

            if (MainClass.OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
            {//当前是否为自己出牌
                return;
            }

            SetShouPaiWindow = false;
            // Main is told first, then the local list is replaced with the picked tiles and
            // re-sorted.
            MainClass.PeiShouPai(NewMyShouPaiList);
            MainClass.MyListMajiang.Clear();
            MainClass.MyListMajiang.AddRange(NewMyShouPaiList);
            MainClass.ShouPaiPaiXu(false);
        }
        //如果点击的是单牌按钮
        if (SetDanPaiWindow)
        {
            //设置自己的牌
            if (!bfeifa)
            {
                MainClass.PeiDanPai(NewMyShouPaiList);
            }
            else
            {
                MainClass.PeiPai(NewMyShouPaiList, deskIndex, (byte)GlobalClass.CurrentPlayer.DeskIndex);
            }
            SetDanPaiWindow = false;
        }

        // Reached after either mode, so every send that passes the checks clears the pick.
        TotelNum = 0;
        DisMjlist = string.Empty;
        NewMyShouPaiList.Clear();
        bfeifa = false;
    }
}
