/*
 * Draws the shop screen each frame with Unity's immediate-mode GUI. ShowShop switches on the tab
 * in GlobalClass.ShopSelect, draws the matching buttons, then draws a two-column grid:
 * ShowScrollEprops for tempEspList, or ShowMyPropsList for the player's own items. Tab, filter and
 * sex buttons rebuild tempEspList through GetMatchPropsAndHand from the global catalog lists. On
 * the hand tabs, props are tried on by instantiating prefabs under named scene objects or setting
 * textures, and taken off by destroying children. The pay window and the wear buttons send
 * requests through Form when it is set and through SmartForm otherwise, and
 * BuySuccessUpdateUserinfo reports the server's result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HallShop
{
    /// <summary>
    /// Every request in this class goes through Form when it is non-null and falls back to
    /// SmartForm only when Form is null, so any new send should follow the same two-way pattern.
    /// </summary>
    private CommonParent Form = null;
    //the shop things show what  
    private ShopMythings Shopmythings = ShopMythings.majiangzhuangyong;
    /// <summary>
    /// Sub-filter for the majiangzhuanyong tab that picks which propType values
    /// GetMatchPropsAndHand takes from MjzyList. Every tab button resets it to all.
    /// </summary>
    private ShopMJZY Shopmjzy = ShopMJZY.all;

    /// <summary>
    /// Selected grid slot, or -1 for none. It is a slot index (row * 2 + column) used both for the
    /// highlight and to index the description list. The tab and filter buttons clear it when they
    /// rebuild the list, so it cannot point past the end of the new list.
    /// </summary>
    private int SelectGridNum = -1;
    //商城页面滚动view的位置
    public List<MessageStruct.EShopPropList> tempEspList = new List<MessageStruct.EShopPropList>();
    /// <summary>
    /// Shared by ShowScrollEprops and ShowMyPropsList, so the scroll offset carries over between
    /// tabs and filters instead of starting at the top.
    /// </summary>
    public Vector2 EShopScrolPosition = Vector2.zero;
    /// <summary>
    /// Scroll offset of the friend dropdown drawn by ShowFriends.
    /// </summary>
    private Vector2 SelectFriendScrollPostion = new Vector2(0, 0);
    /// <summary>
    /// Nick picked in the friend dropdown. PayWindow's give branch finds the friend in MyFriendList
    /// by comparing this with each NUL-trimmed userNick.
    /// </summary>
    private string SelectFriendName = string.Empty;
    /// <summary>
    /// Account typed in MSR mode. The text field caps it at 12 characters, and the confirm button
    /// refuses it when empty.
    /// </summary>
    private string MSRName = string.Empty;
    /// <summary>
    /// Text of the quantity field, kept as a string so partial input survives between frames.
    /// Close, cancel and a buy confirm set it back to "1".
    /// </summary>
    private string BuyNum = "1";
    /// <summary>
    /// Only the width is reused. ShowShop recomputes the position from PayWindowRect each frame and
    /// fixes the height at 100.
    /// </summary>
    private Rect SelectFriendsRect = new Rect(100, 100, 126, 50);
    /// <summary>
    /// GUI.Window returns the rect after any drag and ShowShop stores it back here, so the pay
    /// window stays where the player moved it.
    /// </summary>
    private Rect PayWindowRect = new Rect(300, 180, 421, 397);

    /// <summary>
    /// While true, ShowShop masks the screen and draws the pay window every frame. Grid buy and
    /// give buttons set it; close, cancel, the back button and the success dialog's OK clear it.
    /// </summary>
    private bool ShowPaywindow = false;
    /// <summary>
    /// Prop shown in the pay window. The wear-cancel paths also overwrite it, and DeleteMyItemProps
    /// and BuySuccessUpdateUserinfo read it later, so whichever of these wrote last decides what
    /// those two act on.
    /// </summary>
    private int PropId;
    private Texture PropPayTexture = null;
    /// <summary>
    /// Buy, Send and MSR select the pay window's mode. The window's toggles set exactly one of them
    /// true, and the grid buttons set Buy or Send.
    /// </summary>
    private bool Buy = true;
    private bool Send = false;

    private bool MSR = false;
    /// <summary>
    /// Decides which radio dot ShowHandsToggle draws as selected. A true CurrentPlayer.Sex maps to
    /// 0, which is SexSelect.boy.
    /// </summary>
    SexSelect Sex;
    /// <summary>
    /// Flipped by the dropdown arrow in the pay window. The friend list window is drawn only while
    /// this and Send are both true.
    /// </summary>
    private bool ShowSelectFriends = false;
    /// <summary>
    /// Fallback connection, used whenever Form is null.
    /// </summary>
    private SmartFox SmartForm;
    /// <summary>
    /// Set after a buy or give request is sent. While it stays true, every later buy or give send
    /// is skipped. This class only ever sets it to true.
    /// </summary>
    public bool IsShopClick = false;

    /// <summary>
    /// Seeds Sex from the player. If the shop is already on a hand tab, it also copies the hand
    /// flags from the player's sex and lets LoadHand create or show the hand models.
    /// </summary>
    public HallShop(CommonParent form, SmartFox smartClient)
    {
        Form = form;
        SmartForm = smartClient;
        // True maps to 0 (boy) and false to 1 (girl), matching the values of SexSelect.
        Sex = (SexSelect)(GlobalClass.CurrentPlayer.Sex ? 0 : 1);
        if (GlobalClass.ShopSelect == Shop.majiangzhuanyong || GlobalClass.ShopSelect == Shop.wodewuping)
        {
            GlobalClass.Boyhand = GlobalClass.CurrentPlayer.Sex;
            GlobalClass.Girlhand = !GlobalClass.CurrentPlayer.Sex;
            LoadHand();
        }
    }

    /// <summary>
    /// 商城页面
    /// </summary>
    public void ShowShop()
    {
        // IMGUI draws controls in the order they are called, so the full-screen background comes
        // first and everything after it lays over it.
        GUI.Label(new Rect(0, 0, 1024, 768), String.Empty, "store_bg");
        // contentColor stays in effect for all later controls until it is set again, which is why
        // it is switched before each group of labels.
        GUI.contentColor = Color.white;
        GUI.Label(new Rect(23F, 575F, 90, 112.5f), GlobalClass.CurrentPlayer.Head);
        GUI.contentColor = Color.black;
        GUI.Label(new Rect(190F, 585F, 120, 25), GlobalClass.CurrentPlayer.NickName);//用户名
        GUI.contentColor = new Color(281f / 255f, 99F / 255f, 0);
        string temp = GlobalClass.CurrentPlayer.ShenqiBi.ToString();
        // Forces a decimal part: a balance that prints as "12" becomes "12.0", while "12.5"
        // already has a point and is left alone.
        temp = temp.IndexOf('.') == -1 ? temp.Insert(temp.Length, ".0") : temp;
        GUI.Label(new Rect(190F, 620, 100, 25), temp);//神奇币
        GUI.contentColor = Color.black;
        // N0 adds group separators and drops decimals, so 1234567 shows as 1,234,567 under an
        // English culture.
        GUI.Label(new Rect(190F, 650, 100, 25), GlobalClass.CurrentPlayer.WalletMoney.ToString("N0"));//游戏币
        //商城为选中状态
        if (GlobalClass.ShopSelect == Shop.xingxiang)
        {
            //商城详细介绍
            GUI.Label(new Rect(19, 123, 295, 455), string.Empty, "bailan");
            GUI.Label(new Rect(30, 161, 279, 409), string.Empty, "xiangxishuom_tex");
            // The description reads from tempEspList using a grid slot index, the same list the
            // grid shows in the same order.
            if (SelectGridNum != -1)
                GUI.TextField(new Rect(44, 200, 270, 50), new String(tempEspList[SelectGridNum].Intro).Trim('\0'), "TextField");
            // Each tab branch draws the same four tab buttons, with only the current tab using the
            // 02 style. Clicking any of them, the current one included, clears the selection,
            // resets both sub-filters and rebuilds the list.
            if (GUI.Button(new Rect(19, 84, 172, 43), String.Empty, "store_xx02"))
            {
                GlobalClass.ShopSelect = Shop.xingxiang;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
            }
            if (GUI.Button(new Rect(200, 84, 172, 43), String.Empty, "store_xhp01"))
            {
                GlobalClass.ShopSelect = Shop.xiaohaoping;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
            }
            // LoadHand runs first because UninstallAllMaJiangProps and GetMatchPropsAndHand work
            // on the hand objects, and GameObject.Find and FindGameObjectsWithTag only see active
            // objects.
            if (GUI.Button(new Rect(380, 84, 172, 43), String.Empty, "store_mjzy01"))
            {
                LoadHand();
                GlobalClass.ShopSelect = Shop.majiangzhuanyong;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
                // Takes off everything mounted on the hands, so the tab opens on bare hands.
                UninstallAllMaJiangProps();
            }
            // AddMyItemProps clears the hands and then mounts again each owned item whose isEquip
            // is set, so the model shows what the player is wearing.
            if (GUI.Button(new Rect(560, 84, 172, 43), String.Empty, "store_wdwp01"))
            {
                LoadHand();
                GlobalClass.ShopSelect = Shop.wodewuping;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
                AddMyItemProps();
            }
        }
        else if (GlobalClass.ShopSelect == Shop.xiaohaoping)
        {
            //商城详细介绍
            GUI.Label(new Rect(19, 123, 295, 455), string.Empty, "bailan");
            GUI.Label(new Rect(30, 161, 279, 409), string.Empty, "xiangxishuom_tex");
            // The consumable tab indexes XiaohaoList directly. This only lines up with the grid
            // because GetMatchPropsAndHand copies XiaohaoList unfiltered and in order, so any
            // filter added to that case there must also be applied here.
            if (SelectGridNum != -1)
                GUI.TextField(new Rect(44, 200, 270, 50), new String(GlobalClass.XiaohaoList[SelectGridNum].Intro).Trim('\0'), "TextField");
            if (GUI.Button(new Rect(19, 84, 172, 43), String.Empty, "store_xx01"))
            {
                GlobalClass.ShopSelect = Shop.xingxiang;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
            }
            if (GUI.Button(new Rect(200, 84, 172, 43), String.Empty, "store_xhp02"))
            {
                GlobalClass.ShopSelect = Shop.xiaohaoping;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
            }
            if (GUI.Button(new Rect(380, 84, 172, 43), String.Empty, "store_mjzy01"))
            {
                LoadHand();
                GlobalClass.ShopSelect = Shop.majiangzhuanyong;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
                UninstallAllMaJiangProps();
            }
            if (GUI.Button(new Rect(560, 84, 172, 43), String.Empty, "store_wdwp01"))
            {
                LoadHand();
                GlobalClass.ShopSelect = Shop.wodewuping;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
                AddMyItemProps();
            }
        }
        else if (GlobalClass.ShopSelect == Shop.majiangzhuanyong)
        {
            // On this tab the left panel shows the hand-sex selector and a row of type filters
            // instead of a description.
            if (GUI.Button(new Rect(19, 84, 172, 43), String.Empty, "store_xx01"))
            {
                GlobalClass.ShopSelect = Shop.xingxiang;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
            }
            if (GUI.Button(new Rect(200, 84, 172, 43), String.Empty, "store_xhp01"))
            {
                GlobalClass.ShopSelect = Shop.xiaohaoping;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
            }
            // These tab buttons do not call LoadHand. They rely on the hand models created when
            // this tab or wodewuping was entered.
            if (GUI.Button(new Rect(380, 84, 172, 43), String.Empty, "store_mjzy02"))
            {
                GlobalClass.ShopSelect = Shop.majiangzhuanyong;
                SelectGridNum = -1;

                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
            }
            // UninstallAllMaJiangProps is not called directly here. AddMyItemProps runs it before
            // mounting equipped items, so props tried on in this tab are removed.
            if (GUI.Button(new Rect(560, 84, 172, 43), String.Empty, "store_wdwp01"))
            {
                GlobalClass.ShopSelect = Shop.wodewuping;
                SelectGridNum = -1;

                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
                AddMyItemProps();
            }
            // Picking a side swaps the active hand model and rebuilds the list for that hand's
            // sex.
            ShowHandsToggle();
            // Five type filters. The button for the active filter uses the style ending in 2 and
            // the others end in 1. Each click, including one on the active filter, clears the
            // selection and rebuilds the list.
            if (Shopmjzy == ShopMJZY.wensheng)
            {
                if (GUI.Button(new Rect(320, 131, 105, 32), String.Empty, "teg_wenshen2"))
                {
                    SelectGridNum = -1;
                    Shopmjzy = ShopMJZY.wensheng;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(433, 131, 105, 32), String.Empty, "teg_jiezhi1"))
                {
                    SelectGridNum = -1;
                    Shopmjzy = ShopMJZY.jiezhi;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(547, 131, 105, 32), String.Empty, "teg_szj1"))
                {
                    SelectGridNum = -1;
                    Shopmjzy = ShopMJZY.shouzhijia;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(661, 131, 105, 32), String.Empty, "teg_wan1"))
                {
                    SelectGridNum = -1;
                    Shopmjzy = ShopMJZY.wan;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(776, 131, 105, 32), String.Empty, "teg_quanbu1"))
                {
                    SelectGridNum = -1;
                    Shopmjzy = ShopMJZY.all;
                    GetMatchPropsAndHand();
                }
            }
            else if (Shopmjzy == ShopMJZY.jiezhi)
            {
                if (GUI.Button(new Rect(320, 131, 105, 32), String.Empty, "teg_wenshen1"))
                {
                    Shopmjzy = ShopMJZY.wensheng;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(433, 131, 105, 32), String.Empty, "teg_jiezhi2"))
                {
                    Shopmjzy = ShopMJZY.jiezhi;
                    SelectGridNum = -1;

                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(547, 131, 105, 32), String.Empty, "teg_szj1"))
                {
                    Shopmjzy = ShopMJZY.shouzhijia;
                    SelectGridNum = -1;

                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(661, 131, 105, 32), String.Empty, "teg_wan1"))
                {
                    Shopmjzy = ShopMJZY.wan;
                    SelectGridNum = -1;

                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(776, 131, 105, 32), String.Empty, "teg_quanbu1"))
                {
                    Shopmjzy = ShopMJZY.all;
                    SelectGridNum = -1;

                    GetMatchPropsAndHand();
                }
            }
            else if (Shopmjzy == ShopMJZY.shouzhijia)
            {
                if (GUI.Button(new Rect(320, 131, 105, 32), String.Empty, "teg_wenshen1"))
                {
                    Shopmjzy = ShopMJZY.wensheng;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(433, 131, 105, 32), String.Empty, "teg_jiezhi1"))
                {
                    Shopmjzy = ShopMJZY.jiezhi;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(547, 131, 105, 32), String.Empty, "teg_szj2"))
                {
                    Shopmjzy = ShopMJZY.shouzhijia;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(661, 131, 105, 32), String.Empty, "teg_wan1"))
                {
                    Shopmjzy = ShopMJZY.wan;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(776, 131, 105, 32), String.Empty, "teg_quanbu1"))
                {
                    Shopmjzy = ShopMJZY.all;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
            }
            else if (Shopmjzy == ShopMJZY.wan)
            {
                if (GUI.Button(new Rect(320, 131, 105, 32), String.Empty, "teg_wenshen1"))
                {
                    Shopmjzy = ShopMJZY.wensheng;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(433, 131, 105, 32), String.Empty, "teg_jiezhi1"))
                {
                    Shopmjzy = ShopMJZY.jiezhi;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(547, 131, 105, 32), String.Empty, "teg_szj1"))
                {
                    Shopmjzy = ShopMJZY.shouzhijia;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(661, 131, 105, 32), String.Empty, "teg_wan2"))
                {
                    Shopmjzy = ShopMJZY.wan;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(776, 131, 105, 32), String.Empty, "teg_quanbu1"))
                {
                    Shopmjzy = ShopMJZY.all;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
            }
            else if (Shopmjzy == ShopMJZY.all)
            {
                if (GUI.Button(new Rect(320, 131, 105, 32), String.Empty, "teg_wenshen1"))
                {
                    Shopmjzy = ShopMJZY.wensheng;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(433, 131, 105, 32), String.Empty, "teg_jiezhi1"))
                {
                    Shopmjzy = ShopMJZY.jiezhi;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(547, 131, 105, 32), String.Empty, "teg_szj1"))
                {
                    Shopmjzy = ShopMJZY.shouzhijia;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(661, 131, 105, 32), String.Empty, "teg_wan1"))
                {
                    Shopmjzy = ShopMJZY.wan;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(776, 131, 105, 32), String.Empty, "teg_quanbu2"))
                {
                    Shopmjzy = ShopMJZY.all;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
            }
        }
        else if (GlobalClass.ShopSelect == Shop.wodewuping)
        {
            if (GUI.Button(new Rect(19, 84, 172, 43), String.Empty, "store_xx01"))
            {
                GlobalClass.ShopSelect = Shop.xingxiang;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
            }
            if (GUI.Button(new Rect(200, 84, 172, 43), String.Empty, "store_xhp01"))
            {
                GlobalClass.ShopSelect = Shop.xiaohaoping;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
            }
            // Returning to majiangzhuanyong strips every mounted prop, so items shown as equipped
            // on this tab do not stay on the hands in the shop tab.
            if (GUI.Button(new Rect(380, 84, 172, 43), String.Empty, "store_mjzy01"))
            {
                GlobalClass.ShopSelect = Shop.majiangzhuanyong;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
                UninstallAllMaJiangProps();
            }
            if (GUI.Button(new Rect(560, 84, 172, 43), String.Empty, "store_wdwp02"))
            {
                GlobalClass.ShopSelect = Shop.wodewuping;
                SelectGridNum = -1;
                Shopmythings = ShopMythings.majiangzhuangyong;
                Shopmjzy = ShopMJZY.all;
                GetMatchPropsAndHand();
                AddMyItemProps();
            }
            // Uses the same rect as the sex selector label on majiangzhuanyong. This tab has no
            // selector; GetMatchPropsAndHand fixes the hand to the player's sex.
            GUI.Label(new Rect(30, 132, 279, 37), string.Empty, "xiaoguoyulan_tex");
            // Three owned-item filters, mapped in GetMatchPropsAndHand and ShowMyPropsList to
            // categoryID 1 (xingxiang), 8 (xiaohaoping) and 7 (majiangzhuangyong).
            if (Shopmythings == ShopMythings.xingxiang)
            {
                if (GUI.Button(new Rect(320, 131, 105, 32), String.Empty, "teg_xingxiang2"))
                {
                    Shopmythings = ShopMythings.xingxiang;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(434, 131, 105, 32), String.Empty, "teg_xiaohaopin1"))
                {
                    Shopmythings = ShopMythings.xiaohaoping;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(548, 131, 105, 32), String.Empty, "teg_mjzy1"))
                {
                    Shopmythings = ShopMythings.majiangzhuangyong;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
            }
            else if (Shopmythings == ShopMythings.xiaohaoping)
            {
                if (GUI.Button(new Rect(320, 131, 105, 32), String.Empty, "teg_xingxiang1"))
                {
                    Shopmythings = ShopMythings.xingxiang;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(434, 131, 105, 32), String.Empty, "teg_xiaohaopin2"))
                {
                    Shopmythings = ShopMythings.xiaohaoping;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(548, 131, 105, 32), String.Empty, "teg_mjzy1"))
                {
                    Shopmythings = ShopMythings.majiangzhuangyong;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
            }
            else if (Shopmythings == ShopMythings.majiangzhuangyong)
            {
                if (GUI.Button(new Rect(320, 131, 105, 32), String.Empty, "teg_xingxiang1"))
                {
                    Shopmythings = ShopMythings.xingxiang;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(434, 131, 105, 32), String.Empty, "teg_xiaohaopin1"))
                {
                    Shopmythings = ShopMythings.xiaohaoping;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
                if (GUI.Button(new Rect(548, 131, 105, 32), String.Empty, "teg_mjzy2"))
                {
                    Shopmythings = ShopMythings.majiangzhuangyong;
                    SelectGridNum = -1;
                    GetMatchPropsAndHand();
                }
            }
        }
        //物品列表
        if (GlobalClass.ShopSelect == Shop.wodewuping)
            ShowMyPropsList();
        else
            ShowScrollEprops(tempEspList);
        //充值
        if (GUI.Button(new Rect(720, 695, 143, 43), String.Empty, "bt_chongzhi"))
        {
            // Opens the pay-center page, built by appending the configured PayCenterUrl to the
            // configured index URL. PayWindow's low-balance link and BuySuccessUpdateUserinfo use
            // the same address.
            LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/PayCenterUrl"));
        }
        //返回
        if (GUI.Button(new Rect(868, 695, 143, 43), String.Empty, "bt_fanhui0"))
        {
            // Sets antialiasing back to 0, undoing the 2 that GoToShop sets. A scene load happens
            // only when the hall state is DeskSelect; otherwise only IsShop and the pay window
            // flag are cleared here.
            QualitySettings.antiAliasing = 0;
            if (GlobalClass.CurrentHallState == CurrentState.DeskSelect)
            {
                Application.LoadLevel(GlobalClass.ShopBackSence);
            }
            GlobalClass.IsShop = false;
            ShowPaywindow = false;
        }
        if (ShowPaywindow)
        {
            // Common.ScrrenMask is drawn before the window, so the window lays over it.
            Common.ScrrenMask();
            // The window frame style depends on whether the chosen prop is a money prop. The prop
            // is looked up in EShopPropList by PropId on every frame.
            if (GlobalClass.EShopPropList.Find(item => item.propID == PropId).isMoneyProp == 1)
            {
                PayWindowRect = GUI.Window(0, PayWindowRect, PayWindow, String.Empty, "store_pay_jinbi");
            }
            else
            {
                PayWindowRect = GUI.Window(0, PayWindowRect, PayWindow, String.Empty, "store_pay");
            }
            // The friend dropdown is window 3, placed at a fixed offset (+50, +217) from the pay
            // window so it follows a drag. Sending window 0 back and window 3 to the front keeps
            // the list above the pay window.
            if (ShowSelectFriends && Send)
            {
                GUI.BringWindowToBack(0);
                SelectFriendsRect = GUI.Window(3, new Rect(PayWindowRect.x + 50, PayWindowRect.y + 217, SelectFriendsRect.width, 100), ShowFriends, String.Empty, "PayFriends");
                GUI.BringWindowToFront(3);
            }
        }
    }

    /// <summary>
    /// 按当前手模性别筛选道具
    /// </summary>
    /// <param name="EspList"></param>
    private List<MessageStruct.EShopPropList> GetMatchSexEsp(List<MessageStruct.EShopPropList> EspList)
    {
        // Boyhand takes sex 1 items, otherwise Girlhand takes sex 0, and sex 3 items are added in
        // every case. With Boyhand and sexes [1, 0, 3, 1] the result is [1, 1, 3], grouped by sex
        // rather than kept in source order. With both flags false only sex 3 items come back.
        List<MessageStruct.EShopPropList> tempList = new List<MessageStruct.EShopPropList>();
        //男女匹配道具
        if (GlobalClass.Boyhand)
            tempList.AddRange(EspList.FindAll(item => item.sex == 1));
        else if (GlobalClass.Girlhand)
            tempList.AddRange(EspList.FindAll(item => item.sex == 0));
        tempList.AddRange(EspList.FindAll(item => item.sex == 3));
        return tempList;
    }
    /// <summary>
    /// Try-on dispatch for a catalog prop. propType picks the loader, and the prop's PropID enum
    /// name is the key for the scene object and the prefab or texture. Other types first remove any
    /// prop of the same type, then go through the toggling LoadGeneralProp.
    /// </summary>
    private void LoadHandPropsTry(MessageStruct.EShopPropList prop)
    {
        switch ((ShopDefine.MaJiangZhuanYongType)prop.propType)
        {
            case ShopDefine.MaJiangZhuanYongType.纹身:
                LoadWenSheng(((ShopDefine.PropID)prop.propID).ToString());
                break;
            case ShopDefine.MaJiangZhuanYongType.手指甲:
                LoadFigernail(((ShopDefine.PropID)prop.propID).ToString());
                break;
            default:
                UninstallTheSameProp(prop);//装备道具的时候先把相同种类的道具卸载
                LoadGeneralProp(prop.propID);
                break;
        }
    }
    /// <summary>
    /// Collects every MjzyList entry with the same propType, the tried prop included. It strips the
    /// children of each entry's mount object unless the entry's sex belongs to the other hand: sex
    /// 0 is skipped on the boy hand and sex 1 on the girl hand. Mounts not found in the scene are
    /// ignored by UninstallProps.
    /// </summary>
    private void UninstallTheSameProp(MessageStruct.EShopPropList prop)
    {
        List<MessageStruct.EShopPropList> tempList = new List<MessageStruct.EShopPropList>();
        tempList.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == prop.propType));
        foreach (var item in tempList)
        {
            if (GlobalClass.Boyhand && item.sex != 0)
            {
                string watchname = ((ShopDefine.PropID)item.propID).ToString().Trim();
                GameObject temp = GameObject.Find(watchname);
                UninstallProps(temp);
            }
            else if (GlobalClass.Girlhand && item.sex != 1)
            {
                string watchname = ((ShopDefine.PropID)item.propID).ToString().Trim();
                GameObject temp = GameObject.Find(watchname);
                UninstallProps(temp);
            }
        }
    }
    /// <summary>
    /// Toggles a general prop. The scene object named after the PropID enum is its mount. If the
    /// mount already has children they are removed; otherwise the prefab with the same name is
    /// instantiated under it.
    /// </summary>
    private void LoadGeneralProp(int PropID)
    {
        string watchname = string.Empty;
        watchname = ((ShopDefine.PropID)PropID).ToString().Trim();
        //宝石手表
        GameObject TObject = GameObject.Find(watchname);
        // HasLoadProps counts the mount itself, so any child means the prop is already on.
        if (TObject != null && HasLoadProps(TObject))
        {
            UninstallProps(TObject);
        }
        else
        {
            //将宝石手表加载到场景的模型中
            GameObject gemwatchObj = (GameObject)GameObject.Instantiate(AssetsLoader.CoomonRes.prefab[watchname]);
            // Parenting the prefab, then zeroing local position and rotation and setting unit
            // scale, puts it exactly on the mount's own frame.
            gemwatchObj.transform.parent = TObject.transform;
            gemwatchObj.transform.localPosition = Vector3.zero;
            Quaternion qu2 = new Quaternion();
            qu2.eulerAngles = Vector3.zero;
            gemwatchObj.transform.localRotation = qu2;
            gemwatchObj.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    /// <summary>
    /// Same mounting as LoadGeneralProp but without the toggle check, so each call adds another
    /// instance. AddMyItemProps uses it right after clearing the hands.
    /// </summary>
    private void LoadGeneralProps(int PropID)
    {
        string watchname = string.Empty;
        watchname = ((ShopDefine.PropID)PropID).ToString().Trim();
        //宝石手表
        GameObject TObject = GameObject.Find(watchname);
        //将宝石手表加载到场景的模型中
        GameObject gemwatchObj = (GameObject)GameObject.Instantiate(AssetsLoader.CoomonRes.prefab[watchname]);
        gemwatchObj.transform.parent = TObject.transform;
        gemwatchObj.transform.localPosition = Vector3.zero;
        Quaternion qu2 = new Quaternion();
        qu2.eulerAngles = Vector3.zero;
        gemwatchObj.transform.localRotation = qu2;
        gemwatchObj.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    /// <summary>
    /// 加载纹身道具
    /// </summary>
    /// <param name="propname"></param>
    private void LoadWenSheng(string propname)
    {
        //选择手模显示
        if (GlobalClass.Boyhand)
        {
            // The tattoo goes onto the object named mid, and the flag tells Common.LoadWenSheng
            // which hand is active.
            Common.LoadWenSheng(propname, GameObject.Find("mid"), true);
        }
        else
        {
            Common.LoadWenSheng(propname, GameObject.Find("mid"), false);
        }
    }
    /// <summary>
    /// 加载指甲
    /// </summary>
    /// <param name="propname"></param>
    private void LoadFigernail(string propname)
    {
        //选择手模显示
        if (GlobalClass.Boyhand)//男生手上不能有指甲
        {
            return;
        }
        else
        {
            Common.LoadFigernail(propname);
        }
    }
    /// <summary>
    /// 加载商品的道具
    /// </summary>
    private void AddMyItemProps()
    {
        // Runs only on the two hand tabs. After clearing the hands it walks MyUsingItemList, skips
        // entries with isEquip 0, takes each prop's type from MjzyList and mounts it through the
        // non-toggling loaders.
        if (GlobalClass.ShopSelect == Shop.wodewuping || GlobalClass.ShopSelect == Shop.majiangzhuanyong)
        {
            UninstallAllMaJiangProps();//把左右手的道具都卸载
            foreach (var item in GlobalClass.MyUsingItemList)
            {
                if (item.isEquip == 0)//如果道具没有使用
                    continue;
                // The type comes from MjzyList, so an equipped item must also be listed there for
                // its type to be known.
                int ProType = GlobalClass.MjzyList.Find(e => e.propID == item.propID).propType;
                switch ((ShopDefine.MaJiangZhuanYongType)ProType)
                {
                    case ShopDefine.MaJiangZhuanYongType.纹身:
                        LoadWenSheng((((ShopDefine.PropID)item.propID).ToString()));
                        break;
                    case ShopDefine.MaJiangZhuanYongType.手指甲:
                        LoadFigernail((((ShopDefine.PropID)item.propID).ToString()));
                        break;
                    default:
                        LoadGeneralProps(item.propID);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Loads one prop by id through the same dispatch. The general case goes through the toggling
    /// LoadGeneralProp, so calling this for a prop that is already mounted takes it off.
    /// </summary>
    public void LoadMyProps(int propId)
    {
        MessageStruct.EShopPropList temp = GlobalClass.MjzyList.Find(item => item.propID == propId);
        switch ((ShopDefine.MaJiangZhuanYongType)temp.propType)
        {
            case ShopDefine.MaJiangZhuanYongType.纹身:
                LoadWenSheng((((ShopDefine.PropID)temp.propID).ToString()));
                break;
            case ShopDefine.MaJiangZhuanYongType.手指甲:
                LoadFigernail((((ShopDefine.PropID)temp.propID).ToString()));
                break;
            default:
                LoadGeneralProp(temp.propID);
                break;
        }
    }
    /// <summary>
    /// Runs the same dispatch as LoadMyProps for the prop in PropId, which the cancel button and
    /// SendWearMsg set before sending their cancel request. For a general prop that is already on
    /// its mount, the toggle in LoadGeneralProp removes it.
    /// </summary>
    public void DeleteMyItemProps()
    {
        MessageStruct.EShopPropList temp = GlobalClass.MjzyList.Find(item => item.propID == PropId);
        switch ((ShopDefine.MaJiangZhuanYongType)temp.propType)
        {
            case ShopDefine.MaJiangZhuanYongType.纹身:
                LoadWenSheng((((ShopDefine.PropID)temp.propID).ToString()));
                break;
            case ShopDefine.MaJiangZhuanYongType.手指甲:
                LoadFigernail((((ShopDefine.PropID)temp.propID).ToString()));
                break;
            default:
                LoadGeneralProp(temp.propID);
                break;
        }
    }
    /// <summary>
    /// Strips the hands. It destroys every active object tagged handprops and clears the _DecalTex
    /// slot on mid's material. For the girl hand it also puts the default fingernail texture back
    /// on the fingernail-tagged objects.
    /// </summary>
    public void UninstallAllMaJiangProps()
    {
        GameObject[] handprops = GameObject.FindGameObjectsWithTag("handprops");
        foreach (GameObject go in handprops)
        {
            if (go != null)
            {
                Common.Log("watcheName111：" + go.name);
                UnityEngine.Object.Destroy(go);
            }
        }
        if (GlobalClass.Boyhand)
        {
            GameObject mid = GameObject.Find("mid");
            //uvset 0
            Texture texture = mid.GetComponent<SkinnedMeshRenderer>().material.GetTexture("_DecalTex");
            if (texture != null)
                mid.GetComponent<SkinnedMeshRenderer>().material.SetTexture("_DecalTex", null);
        }
        else
        {
            GameObject[] fingernailprops = GameObject.FindGameObjectsWithTag("fingernail");
            // Only the first nail's texture is checked; if it is not the default one, all nails
            // are reset. This needs at least one active fingernail object, so the girl hand must
            // be active.
            Texture texture = fingernailprops[0].GetComponent<MeshRenderer>().materials[0].GetTexture("_MainTex");
            foreach (GameObject go in fingernailprops)
            {
                if (!texture.name.Equals("fingernail"))//如果卸载的道具是同一种类的道具
                {
                    go.GetComponent<MeshRenderer>().materials[0].SetTexture("_MainTex", AssetsLoader.CoomonRes.images["fingernail"] as Texture);
                }
            }
            GameObject mid = GameObject.Find("mid");
            //uvset 0
            Texture textures = mid.GetComponent<SkinnedMeshRenderer>().materials[0].GetTexture("_DecalTex");
            if (textures != null)
                mid.GetComponent<SkinnedMeshRenderer>().materials[0].SetTexture("_DecalTex", null);
        }

    }
    /// <summary>
    /// Destroys every descendant of the mount except transforms named like the mount itself, so the
    /// mount object stays in place for the next prop. Null does nothing, and exceptions are logged.
    /// </summary>
    void UninstallProps(GameObject tempObject)
    {
        if (tempObject==null)
        {
            return;
        }
        try
        {
            Transform[] rectTrans = tempObject.GetComponentsInChildren<Transform>();
            foreach (Transform trans in rectTrans)
            {
                if (trans.gameObject.name != tempObject.name)
                {
                    GameObject.Destroy(trans.gameObject);
                }
            }
        }
        catch (Exception ex)
        {
            Common.Log("卸载道具Error" + ex.Message);
        }
    }
    //判断宝石手表是否已经加载
    private bool HasLoadProps(GameObject Object)
    {
        if (Object == null)
        {
            return false;
        }
        Transform[] rectTrans = Object.GetComponentsInChildren<Transform>();
        int count = rectTrans.Length;//判断是否有子物体穿在物品栏上
        if (count == 1)
        {
            return false;
        }
        return true;
    }
    //根据当前选择的页面得到相应的道具
    public void GetMatchPropsAndHand()
    {
        // Rebuilds tempEspList in three steps. First it gathers candidates for the current tab and
        // sub-filter. On wodewuping it then forces the hand to the player's sex. Finally it
        // filters by the hand's sex, except on wodewuping and xiaohaoping.
        tempEspList.Clear();
        List<MessageStruct.EShopPropList> tempList = new List<MessageStruct.EShopPropList>();

        if (GlobalClass.ShopSelect == Shop.xingxiang)
        {
            tempList.AddRange(GlobalClass.XingxiangList);
        }
        else if (GlobalClass.ShopSelect == Shop.xiaohaoping)
        {
            tempList.AddRange(GlobalClass.XiaohaoList);
        }
        else if (GlobalClass.ShopSelect == Shop.majiangzhuanyong)
        {
            if (Shopmjzy == ShopMJZY.wensheng)
            {
                // Each filter takes fixed propType values from MjzyList. jiezhi takes five types,
                // added one type at a time, so its items come out grouped in the order 72, 75, 76,
                // 77, 78.
                tempList.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == 71));
            }
            else if (Shopmjzy == ShopMJZY.jiezhi)
            {
                tempList.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == 72));
                tempList.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == 75));
                tempList.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == 76));
                tempList.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == 77));
                tempList.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == 78));
            }
            else if (Shopmjzy == ShopMJZY.shouzhijia)
            {
                tempList.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == 73));
            }
            else if (Shopmjzy == ShopMJZY.wan)
            {
                tempList.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == 74));
            }
            else if (Shopmjzy == ShopMJZY.all)
            {
                tempList.AddRange(GlobalClass.MjzyList);
            }
        }
        else if (GlobalClass.ShopSelect == Shop.wodewuping)
        {
            // Owned items are the catalog entries for each in-use propID, followed by MyItemList.
            // A propID that appears twice in EShopPropList is added twice.
            List<MessageStruct.EShopPropList> tempProps = new List<MessageStruct.EShopPropList>();
            foreach (var item in GlobalClass.MyUsingItemList)
            {
                tempProps.AddRange(GlobalClass.EShopPropList.FindAll(e => e.propID == item.propID));
            }
            tempProps.AddRange(GlobalClass.MyItemList);
            if (Shopmythings == ShopMythings.xingxiang)
            {
                // The owned list is then cut down by categoryID: 1, 8 or 7 for the three
                // Shopmythings values.
                tempList.AddRange(tempProps.FindAll(item => item.categoryID == 1));
            }
            else if (Shopmythings == ShopMythings.xiaohaoping)
            {
                tempList.AddRange(tempProps.FindAll(item => item.categoryID == 8));
            }
            else if (Shopmythings == ShopMythings.majiangzhuangyong)
            {
                tempList.AddRange(tempProps.FindAll(item => item.categoryID == 7));
            }
        }
        // wodewuping ignores the sex selector. It shows the player's own hand, plays that hand's
        // animation, and resets the flags and Sex to match.
        if (GlobalClass.ShopSelect == Shop.wodewuping)
        {
            if (GlobalClass.CurrentPlayer.Sex)
            {
                GlobalClass.HandObject_boy.SetActiveRecursively(true);
                GlobalClass.HandObject_girl.SetActiveRecursively(false);
                GlobalClass.HandObject_boy.animation.Play("choose_man");
                GlobalClass.Boyhand = true;
                GlobalClass.Girlhand = false;
                Sex = SexSelect.boy;
            }
            else
            {
                GlobalClass.HandObject_boy.SetActiveRecursively(false);
                GlobalClass.HandObject_girl.SetActiveRecursively(true);
                GlobalClass.HandObject_girl.animation.Play("choose_girl");
                GlobalClass.Boyhand = false;
                GlobalClass.Girlhand = true;
                Sex = SexSelect.girl;
            }
        }

        // These two tabs get no sex filter. Elsewhere the list gets the active hand's items (sex 1
        // for Boyhand, 0 for Girlhand) followed by sex 3 items. With Girlhand and candidates of
        // sex [0, 3, 1, 0] the result is [0, 0, 3].
        if (GlobalClass.ShopSelect == Shop.wodewuping ||
            GlobalClass.ShopSelect == Shop.xiaohaoping)
            tempEspList.AddRange(tempList);
        else
        {
            //男女匹配道具
            if (GlobalClass.Boyhand)
                tempEspList.AddRange(tempList.FindAll(item => item.sex == 1));
            else if (GlobalClass.Girlhand)
                tempEspList.AddRange(tempList.FindAll(item => item.sex == 0));
            //加入公用道具（性别为3）
            tempEspList.AddRange(tempList.FindAll(item => item.sex == 3));
        }
    }

    /// <summary>
    /// Two-option selector drawn as buttons. Each side is a small dot styled Selected or NotSelect
    /// plus a wider unlabeled button beside it, and a click on either counts. Choosing a side, even
    /// the current one, shows that hand, hides the other, starts its animation only if none is
    /// playing, sets the flags and Sex, and rebuilds the list.
    /// </summary>
    private void ShowHandsToggle()
    {
        GUI.Label(new Rect(30, 132, 279, 37), string.Empty, "sex_tex");
        if (Sex == SexSelect.boy)
        {
            if (GUI.Button(new Rect(70, 144, 13, 13), String.Empty, "Selected") ||
                GUI.Button(new Rect(83, 144, 51, 13), string.Empty))
            {
                GlobalClass.HandObject_boy.SetActiveRecursively(true);
                GlobalClass.HandObject_girl.SetActiveRecursively(false);
                if (!GlobalClass.HandObject_boy.animation.isPlaying)
                {
                    GlobalClass.HandObject_boy.animation.Play("choose_man");
                }
                GlobalClass.Boyhand = true;
                GlobalClass.Girlhand = false;
                Sex = SexSelect.boy;
                GetMatchPropsAndHand();
            }
            if (GUI.Button(new Rect(210, 144, 13, 13), String.Empty, "NotSelect") ||
                GUI.Button(new Rect(223, 144, 51, 13), string.Empty))
            {
                GlobalClass.HandObject_boy.SetActiveRecursively(false);
                GlobalClass.HandObject_girl.SetActiveRecursively(true);
                if (!GlobalClass.HandObject_girl.animation.isPlaying)
                {
                    GlobalClass.HandObject_girl.animation.Play("choose_girl");
                }
                GlobalClass.Girlhand = true;
                GlobalClass.Boyhand = false;
                Sex = SexSelect.girl;
                GetMatchPropsAndHand();
            }
        }
        if (Sex == SexSelect.girl)
        {
            if (GUI.Button(new Rect(70, 144, 13, 13), String.Empty, "NotSelect") ||
                GUI.Button(new Rect(83, 144, 51, 13), string.Empty))
            {
                GlobalClass.HandObject_boy.SetActiveRecursively(true);
                GlobalClass.HandObject_girl.SetActiveRecursively(false);
                if (!GlobalClass.HandObject_boy.animation.isPlaying)
                {
                    GlobalClass.HandObject_boy.animation.Play("choose_man");
                }
                GlobalClass.Boyhand = true;
                GlobalClass.Girlhand = false;
                Sex = SexSelect.boy;
                GetMatchPropsAndHand();
            }
            if (GUI.Button(new Rect(210, 144, 13, 13), String.Empty, "Selected") ||
                GUI.Button(new Rect(223, 144, 51, 13), string.Empty))
            {
                GlobalClass.HandObject_boy.SetActiveRecursively(false);
                GlobalClass.HandObject_girl.SetActiveRecursively(true);
                if (!GlobalClass.HandObject_girl.animation.isPlaying)
                {
                    GlobalClass.HandObject_girl.animation.Play("choose_girl");
                }
                GlobalClass.Girlhand = true;
                GlobalClass.Boyhand = false;
                Sex = SexSelect.girl;
                GetMatchPropsAndHand();
            }
        }
    }

    /// <summary>
    /// 购买或者赠送页面
    /// </summary>
    /// <param name="windowID"></param>
    private void PayWindow(int windowID)
    {
        // Close only hides the window and resets the quantity. Unlike cancel, it sends nothing to
        // the server.
        if (GUI.Button(new Rect(390, 10, 16, 16), String.Empty, "bt_close"))
        {
            ShowPaywindow = false;
            BuyNum = "1";
        }
        List<MessageStruct.EShopPropList> temp = new List<MessageStruct.EShopPropList>();
        // The prop is looked up again on every frame by PropId, and only the first match, temp[0],
        // is used. PropId must therefore name a prop in EShopPropList while the window is open.
        temp.AddRange(GlobalClass.EShopPropList.FindAll(item => item.propID == PropId));

        GUI.contentColor = Color.white;
        // type is true for money props. Those get the kuang_yin frame, the price and VIP price,
        // and a quantity field when the price is under 10000; the others show SQChu10 prices with
        // no quantity field.
        bool type = temp[0].isMoneyProp == 1 ? true : false;
        if (type)
            GUI.Label(new Rect(53, 76, 100, 100), String.Empty, "kuang_yin");
        else
            GUI.Label(new Rect(53, 76, 100, 100), String.Empty, "kuang_jin");

        // Prop images are keyed "Prop_" plus the id, the same key the grid uses.
        GUI.Label(new Rect(60, 80, 92, 92), (Texture)AssetsLoader.CoomonRes.images["Prop_" + PropId]);//道具图片
        if (temp[0].isHot == 1)
        {
            GUI.Label(new Rect(54, 76, 42, 42), String.Empty, "hot");
        }
        string proname = new string(temp[0].propName).Trim('\0');
        GUI.Label(new Rect(157, 73, 150, 30), proname, SetGUIStyle.SetFontStyle(13, new Color(120f / 255f, 120f / 255f, 120f / 255f), FontStyle.Bold));
        // The period label is placed after the name at 9 pixels per character. A 4-character name
        // puts it at 177 + 36 = 213.
        GUI.Label(new Rect(177 + (proname.Length * 9), 73, 100, 30), AnalysisTime(temp[0].period), "None");

        GUI.contentColor = new Color(281f / 255f, 99F / 255f, 0);
        // buynum stays 1 unless the quantity field below holds a valid positive number, so only
        // money props priced under 10000 can be bought in quantity.
        int buynum = 1;
        if (!type)//神奇币
        {
            GUI.Label(new Rect(205F, 93F, 40, 25), Common.SQChu10(temp[0].sqPrice).ToString("N1"));
            GUI.Label(new Rect(205F, 114F, 40, 25), Common.SQChu10(temp[0].vipSqPrice).ToString("N1"));
        }
        else//游戏币
        {
            // At 10000 and above, prices are shown in units of 10000 next to a different unit
            // texture, so 30000 shows as 3.
            if (temp[0].price >= 10000)
            {
                GUI.Label(new Rect(148f, 98f, 119f, 14f), String.Empty, "zengsongwan_tex");
                GUI.Label(new Rect(205F, 93F, 40, 25), (temp[0].price / 10000).ToString());
                GUI.Label(new Rect(148f, 120f, 119f, 14f), String.Empty, "zengsongwan_tex");
                GUI.Label(new Rect(205F, 115F, 40, 25), (temp[0].vipPrice / 10000).ToString());
            }
            else
            {
                GUI.Label(new Rect(157, 155, 108f, 24f), string.Empty, "labaNum");
                // The field is limited to 3 characters, so the largest quantity is 999.
                BuyNum = GUI.TextField(new Rect(211F, 159F, 40, 25), BuyNum, 3, GUIStyle.none);
                // An unparsable or non-positive entry drops its last character each frame until it
                // parses or becomes empty. An empty field leaves buynum at 1 for this frame.
                if (String.IsNullOrEmpty(BuyNum))
                    BuyNum = String.Empty;
                else if ((!int.TryParse(BuyNum, out buynum) || buynum < 1) && BuyNum.Length != 0)
                {
                    // For input "12a", TryParse fails, the text becomes "12" and buynum is 1; on
                    // the next frame "12" parses to 12. "0" parses but is below 1, so it drops to
                    // an empty field.
                    BuyNum = BuyNum.Substring(0, BuyNum.Length - 1);
                    buynum = 1;
                }

                GUI.Label(new Rect(148f, 98f, 119f, 14f), String.Empty, "zengsong_tex");
                GUI.Label(new Rect(205F, 93F, 40, 25), temp[0].price.ToString());
                GUI.Label(new Rect(148f, 120f, 119f, 14f), String.Empty, "zengsong_tex");
                GUI.Label(new Rect(205F, 115F, 40, 25), temp[0].vipPrice.ToString());
            }
        }
        GUI.contentColor = Color.gray;

        float resNum = 0;//余额
        // Gift money follows the same 10000-unit rule and is shown with one decimal, so 20000
        // shows as 2.0.
        if (temp[0].giftMoney >= 10000)
        {
            GUI.Label(new Rect(158f, 138f, 119f, 14f), String.Empty, "zengsongwan_tex");
            GUI.Label(new Rect(206F, 133F, 40, 25), (temp[0].giftMoney / 10000).ToString("N1"));
        }
        else
        {
            GUI.Label(new Rect(148f, 138f, 119f, 14f), String.Empty, "zengsong_tex");
            GUI.Label(new Rect(206F, 133F, 40, 25), temp[0].giftMoney.ToString("N1"));
        }

        //余额
        if (!type)
        {
            // The first line is the current balance, the second is the price this player pays (the
            // VIP price when IsVIP > 0), and resNum is the balance left after paying.
            GUI.Label(new Rect(124f, 202f, 100f, 25f), GlobalClass.CurrentPlayer.ShenqiBi.ToString("N1"));
            if (GlobalClass.CurrentPlayer.IsVIP > 0)
            {
                GUI.Label(new Rect(124f, 230f, 100f, 25f), Common.SQChu10(temp[0].vipSqPrice).ToString("N1"));
                // This branch does not multiply by buynum, which is always 1 for non-money props.
                resNum = GlobalClass.CurrentPlayer.ShenqiBi - Common.SQChu10(temp[0].vipSqPrice);
            }
            else
            {
                GUI.Label(new Rect(124f, 230f, 100f, 25f), Common.SQChu10(temp[0].sqPrice).ToString("N1"));
                resNum = GlobalClass.CurrentPlayer.ShenqiBi - Common.SQChu10(temp[0].sqPrice);
            }
        }
        else
        {
            GUI.Label(new Rect(124f, 207f, 119f, 14f), String.Empty, "zengsong_tex");
            GUI.Label(new Rect(124f, 202f, 100f, 25f), GlobalClass.CurrentPlayer.WalletMoney.ToString("N1"));
            GUI.Label(new Rect(124f, 235f, 119f, 14f), String.Empty, "zengsong_tex");
            if (GlobalClass.CurrentPlayer.IsVIP > 0)
            {
                GUI.Label(new Rect(124f, 230f, 100f, 25f), (temp[0].vipPrice * buynum).ToString("N1"));
                // Money props multiply by buynum. A wallet of 5000, a price of 300 and a quantity
                // of 3 show 900 as the cost and leave 4100.
                resNum = GlobalClass.CurrentPlayer.WalletMoney - (temp[0].vipPrice * buynum);
            }
            else
            {
                GUI.Label(new Rect(124f, 230f, 100f, 25f), (temp[0].price * buynum).ToString("N1"));
                resNum = GlobalClass.CurrentPlayer.WalletMoney - (temp[0].price * buynum);
            }
        }
        // A negative remainder is drawn in red with a link button to the pay center. The button
        // after it draws underscores beneath the text as an underline, and its click result is
        // ignored.
        if (resNum < 0)
        {
            GUI.contentColor = Color.red;
            GUI.Label(new Rect(124f, 260, 100f, 25f), resNum.ToString("N1"));
            if (GUI.Button(new Rect(164, 260, 300, 25), "当前余额不足，请充值！"))
            {
                LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/PayCenterUrl"));
            }
            GUI.Button(new Rect(163, 260, 300, 25), "_______________________");
        }
        else
        {
            GUI.contentColor = Color.blue;
            GUI.Label(new Rect(124F, 260, 100f, 25f), resNum.ToString("N1"));
        }
        //购买、赠送
        if (GUI.Toggle(new Rect(50, 295, 13, 13), Buy, String.Empty, "bt_SelectionGridOption"))
        {
            Buy = true;
            Send = false;
            MSR = false;
        }
        if (GUI.Toggle(new Rect(105, 295, 13, 13), Send, String.Empty, "bt_SelectionGridOption"))
        {
            Buy = false;
            Send = true;
            MSR = false;
        }
        if (GUI.Toggle(new Rect(197, 295, 13, 13), MSR, String.Empty, "bt_SelectionGridOption"))
        {
            Buy = false;
            Send = false;
            MSR = true;
        }
        if (Send)
        {
            GUI.Label(new Rect(50, 315, 126, 20), string.Empty, "sc_srk");
            GUI.Label(new Rect(185, 314, 150, 25), "请选择好友！");

            GUI.Label(new Rect(55, 315, 100, 20), SelectFriendName, GUIStyle.none);
            // The arrow only flips ShowSelectFriends. ShowShop draws the list window while that
            // flag and Send are both true.
            if (GUI.Button(new Rect(152, 316, 16, 16), String.Empty, "bt_xialatiao"))
            {
                ShowSelectFriends = !ShowSelectFriends;
            }
        }
        if (MSR)
        {
            GUI.Label(new Rect(50, 315, 126, 20), string.Empty, "sc_srk");
            MSRName = GUI.TextField(new Rect(50, 315, 126, 20), MSRName, 12, GUIStyle.none);
            GUI.Label(new Rect(185, 314, 150, 25), "请输入赠送玩家登陆账号！");
        }
        // Confirm acts on the current mode. Buy and the two give modes each build a request and
        // send it only while IsShopClick is false. A failed check queues an information message in
        // GlobalClass.MsgBox and returns, leaving the window open.
        if (GUI.Button(new Rect(117, 353, 74, 27), String.Empty, "bt_qrzf"))//确定           
        {
            if (Buy)//购买
            {
                bool temptype = false;
                // Buy checks the prop's sex against the player's. Sex 0 is refused when
                // CurrentPlayer.Sex is true and sex 1 when it is false; any other value, including
                // 3, passes.
                switch (temp[0].sex)
                {
                    case 0:
                        if (GlobalClass.CurrentPlayer.Sex)
                        {
                            temptype = true;
                        }
                        break;
                    case 1:
                        if (!GlobalClass.CurrentPlayer.Sex)
                        {
                            temptype = true;
                        }
                        break;
                    default:
                        temptype = false;
                        break;
                }
                if (temptype)
                {
                    MessageBufferStruct msg = new MessageBufferStruct();
                    msg.Msg = "你选择的道具与您的性别不符";
                    msg.MsgType = MsgDialogType.Infomation;
                    GlobalClass.MsgBox.AddToBuffer(msg);
                    return;
                }
                // moneyType is 0 in every request here. The prop id and quantity go out with the
                // codes 200 and 509.
                MessageStruct.BuyItem buyitem = new MessageStruct.BuyItem();
                buyitem.propID = temp[0].propID;
                buyitem.num = buynum;
                buyitem.moneyType = 0;
                if (!IsShopClick)
                {
                    if (Form != null)
                        Form.SendData<MessageStruct.BuyItem>(buyitem, (byte)200, (ushort)509);
                    else
                        SmartForm.SendData<MessageStruct.BuyItem>(buyitem, (byte)200, (ushort)509);
                    IsShopClick = true;
                }
                // The quantity text is reset even when the send was skipped because IsShopClick
                // was already set.
                BuyNum = "1";
            }
            else if (Send)//赠送
            {
                // Giving to a friend needs a name picked from the dropdown; without one the click
                // does nothing.
                if (SelectFriendName.Length <= 0 || string.IsNullOrEmpty(SelectFriendName))
                {
                    return;
                }
                MessageStruct.FriendInfo fi = new MessageStruct.FriendInfo();
                try
                {
                    // The friend is found by comparing NUL-trimmed nicks. bBoy is compared
                    // directly with the prop's sex, so a sex 3 prop passes for any friend and any
                    // other value must equal bBoy.
                    fi = GlobalClass.MyFriendList.Find(item => new string(item.userNick).Trim('\0').Equals(SelectFriendName.Trim('\0')));
                    Common.Log("fi.sex:" + fi.bBoy + "______temp[0].sex:" + temp[0].sex);
                    if (fi.bBoy != temp[0].sex)
                    {
                        if (temp[0].sex != 3)
                        {
                            MessageBufferStruct msg = new MessageBufferStruct();
                            msg.Msg = "您选择的道具与您好友的性别不符";
                            msg.MsgType = MsgDialogType.Infomation;
                            GlobalClass.MsgBox.AddToBuffer(msg);
                            return;
                        }
                    }
                    // An empty nick on the found entry stops the send without a message.
                    if (new string(fi.userNick).Trim('\0').Length <= 0)
                    {
                        return;
                    }
                    MessageStruct.PresentItem pItem = new MessageStruct.PresentItem();
                    pItem.propID = temp[0].propID;
                    pItem.num = buynum;
                    pItem.moneyType = 0;
                    // The friend is identified to the server by userId. The codes 200 and 511 are
                    // shared with the account-based give below.
                    pItem.friendID = fi.userId;
                    //赠送权限
                    if (GlobalClass.CurrentPlayer.CanNotGive)
                    {
                        // Players flagged CanNotGive may not give props 8 and 9. The grid hides
                        // the same two ids when the wallet holds less than 1000000.
                        if (pItem.propID == 8
                           || pItem.propID == 9) {
                            MessageBufferStruct msg = new MessageBufferStruct();
                            msg.Msg = "对不起您没有赠送权限";
                            msg.MsgType = MsgDialogType.Infomation;
                            GlobalClass.MsgBox.AddToBuffer(msg);
                            return;
                        }
                    }
                    if (!IsShopClick)
                    {
                        if (Form != null)
                            Form.SendData<MessageStruct.PresentItem>(pItem, (byte)200, (ushort)511);
                        else
                            SmartForm.SendData<MessageStruct.PresentItem>(pItem, (byte)200, (ushort)511);
                        IsShopClick = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the give branch is logged, and nothing more happens for
                    // that click.
                    Common.Log("赠送Error:" + ex.Message);
                }
            }
            else if (MSR)
            {
                // Account give: a blank account queues a message and returns.
                if (MSRName.Length <= 0)
                {
                    MessageBufferStruct msg = new MessageBufferStruct();
                    msg.Msg = "请输入赠送玩家游戏账号！";
                    msg.MsgType = MsgDialogType.Infomation;
                    GlobalClass.MsgBox.AddToBuffer(msg);
                    return;
                }
                try
                {
                    MessageStruct.PresentItem pItem = new MessageStruct.PresentItem();
                    pItem.propID = temp[0].propID;
                    pItem.num = buynum;
                    pItem.moneyType = 0;
                    // Unlike the friend give, friendID stays 0 and the target travels only in
                    // sendAccount, built by DataParse.InitCharArray from the typed name with 20
                    // and a space as its other arguments.
                    pItem.friendID = 0;
                    pItem.sendAccount = DataParse.InitCharArray(MSRName.ToCharArray(), 20, ' ');
                    //赠送权限
                    if (GlobalClass.CurrentPlayer.CanNotGive)
                    {
                        if (pItem.propID == 8
                           || pItem.propID == 9) {
                            MessageBufferStruct msg = new MessageBufferStruct();
                            msg.Msg = "对不起您没有赠送权限";
                            msg.MsgType = MsgDialogType.Infomation;
                            GlobalClass.MsgBox.AddToBuffer(msg);
                            return;
                        }
                    }
                    if (!IsShopClick)
                    {
                        if (Form != null)
                            Form.SendData<MessageStruct.PresentItem>(pItem, (byte)200, (ushort)511);
                        else
                            SmartForm.SendData<MessageStruct.PresentItem>(pItem, (byte)200, (ushort)511);
                        IsShopClick = true;
                    }
                }
                catch (Exception ex)
                {
                    Common.Log("赠送陌生人Error_:" + ex.Message);
                }
            }
        }
        // Cancel hides the window and sends codes 200 and 503 with no body, the same request the
        // success dialog's OK sends.
        if (GUI.Button(new Rect(220, 353, 74, 27), String.Empty, "bt_cancel")) //取消
        {
            ShowPaywindow = false;
            if (Form != null)
                Form.SendData((byte)200, (ushort)503);
            else
                SmartForm.SendData((byte)200, (ushort)503);
            BuyNum = "1";
        }
    }
    /// <summary>
    /// Draws the friend dropdown inside window 3. Each friend gets a 20-pixel row, and the scroll
    /// content is 100 pixels tall plus 20 for each friend past five, so 8 friends give 160.
    /// Clicking a row stores the trimmed nick in SelectFriendName and closes the dropdown.
    /// </summary>
    private void ShowFriends(int id)
    {
        // Custom scrollbar backing drawn at x 102, just right of the 103-wide content.
        Common.ScrollBackGround(new Rect(102, 0, 23, 100), AssetsLoader.CoomonRes.images["gift_scroll"] as Texture2D);
        GUI.contentColor = Color.black;
        SelectFriendScrollPostion = GUI.BeginScrollView(new Rect(0, 0, 122, 100), SelectFriendScrollPostion,
            new Rect(0, 0, 103, (GlobalClass.MyFriendList.Count <= 5 ? 0 : (GlobalClass.MyFriendList.Count - 5) * 20) + 100), false, false);
        for (int i = 0; i < GlobalClass.MyFriendList.Count; i++)
        {
            GUI.Box(new Rect(1, i * 20 + 2, 101, 21), string.Empty, "ShowName");
            if (GUI.Button(new Rect(6, i * 20 + 2, 90, 20), new string(GlobalClass.MyFriendList[i].userNick).Trim('\0').ToString()))
            {
                SelectFriendName = new string(GlobalClass.MyFriendList[i].userNick).Trim('\0').ToString();
                ShowSelectFriends = false;
            }
        }
        GUI.EndScrollView();
    }
    //商城详细页面
    private void ShowScrollEprops(List<MessageStruct.EShopPropList> temp)
    {
        //2行1列
        int l = 2;
        // Rows are the count divided by two, rounded up, so 5 props give 3 rows.
        int n = (temp.Count / 2) + (temp.Count % 2 == 0 ? 0 : 1);
        //滚动条
        ScrollBg();
        // Content height is 500 plus 129 for each row past four, so 6 rows give 758. Rows
        // themselves are placed 128 apart.
        EShopScrolPosition = GUI.BeginScrollView(new Rect(321, 169, 670, 500), EShopScrolPosition,
            new Rect(0, 0, 610, (n <= 4 ? 0 : (n - 4) * 129) + 500));
        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < l; j++)
            {
                int tempnum = i * 2 + j;
                // With an odd count the right slot of the last row is empty, so the loop stops
                // there instead of reading past the list.
                if (i == n - 1 && j == l - 1 && temp.Count % 2 != 0)
                {
                    break;
                }//游戏币不足时不显示这两种道具
                // Skipping with continue leaves the slot blank instead of moving later props
                // forward, so slot index and list index stay equal for SelectGridNum.
                if (temp[tempnum].propID == 8 ||
                   temp[tempnum].propID == 9)
                {
                    if (GlobalClass.CurrentPlayer.WalletMoney < 1000000)
                        continue;
                }
                //全部初始化
                int width = 8;
                GUI.Label(new Rect(j * 321 + width, i * 128, 313, 120), string.Empty, "item_tex");
                // The selection area covers only the top 90 pixels of the 120-pixel cell, leaving
                // the strip with the action buttons free to take its own clicks.
                if (GUI.Button(new Rect(j * 321 + width, i * 128, 313, 90), string.Empty, "None"))
                {
                    // SelectGridNum is a grid slot index (row * 2 + column), and it also indexes
                    // tempEspList or XiaohaoList for the description panel. XiaohaoList only matches
                    // because the consumable list is shown unfiltered.
                    SelectGridNum = i * 2 + j;
                }
                // The selected slot's highlight is recomputed from SelectGridNum on each pass.
                // SelectGridNum 3 gives row 1, right column.
                if (SelectGridNum != -1)
                {
                    int ii = SelectGridNum / 2;
                    int jj = SelectGridNum % 2 == 0 ? 0 : 1;
                    GUI.Label(new Rect(jj * 321 + width, ii * 128, 313, 120), string.Empty, "clickitem_tex");
                }
                // isMoneyProp 0 gets the kuang_jin frame and SQChu10 prices; any other value gets
                // kuang_yin and the price fields.
                bool type = temp[tempnum].isMoneyProp == 0 ? false : true;
                if (!type)
                {
                    GUI.Label(new Rect(8 + j * 321 + width, 10 + i * 128, 100f, 100f), String.Empty, "kuang_jin");
                }
                else
                {
                    GUI.Label(new Rect(8 + j * 321 + width, 10 + i * 128, 100f, 100f), String.Empty, "kuang_yin");
                }
                //图片
                GUI.contentColor = Color.white;
                GUI.Label(new Rect(15f + j * 321 + width, 14 + i * 128, 92, 92), (Texture)AssetsLoader.CoomonRes.images["Prop_" + temp[tempnum].propID]);//道具图片
                if (temp[tempnum].isHot == 1)
                {
                    GUI.Label(new Rect(9f + j * 321 + width, 10 + i * 128, 42, 42), String.Empty, "hot");
                }
                GUI.contentColor = new Color(102f / 255f, 102f / 255f, 102f / 255f);
                GUI.Label(new Rect(120f + j * 321 + width, 10 + i * 128, 30, 30), new string(temp[tempnum].propName).Trim('\0'), "Bold");
                int numType = new string(temp[tempnum].propName).Trim('\0').Length;
                // The period label's x is 140 plus 9 pixels per name character, the same estimate
                // PayWindow uses.
                GUI.Label(new Rect(140f + numType * 9 + j * 321 + width, 10 + i * 128, 105f, 30f), AnalysisTime(temp[tempnum].period), "None");
                //单位为万
                if (temp[tempnum].giftMoney >= 10000)
                {
                    GUI.Label(new Rect(120f + j * 321 + width, 75 + i * 128, 119f, 14f), String.Empty, "zengsongwan_tex");
                    GUI.Label(new Rect(172f + j * 321 + width, 68 + i * 128, 80, 30), (temp[tempnum].giftMoney / 10000).ToString());
                }
                else
                {
                    GUI.Label(new Rect(120f + j * 321 + width, 75 + i * 128, 119f, 14f), String.Empty, "zengsong_tex");
                    GUI.Label(new Rect(172F + j * 321 + width, 68 + i * 128, 80, 30), temp[tempnum].giftMoney.ToString());
                }
                if (!type)//神奇币
                {
                    GUI.Label(new Rect(120f + j * 321 + width, 35 + i * 128, 119f, 55f), String.Empty, "jiage_tex");//神奇币
                    GUI.contentColor = new Color(281f / 255f, 99F / 255f, 0);
                    // A zero price is not drawn. A value that prints as "8" becomes "8.0".
                    if (temp[tempnum].sqPrice != 0)
                    {
                        string lb = Common.SQChu10(temp[tempnum].sqPrice).ToString();
                        lb = lb.IndexOf('.') == -1 ? lb.Insert(lb.Length, ".0") : lb;
                        GUI.Label(new Rect(172F + j * 321 + width, 30 + i * 128, 30, 30), lb.ToString());
                    }

                    if (temp[tempnum].vipSqPrice != 0)
                    {
                        string lb = Common.SQChu10(temp[tempnum].vipSqPrice).ToString();
                        lb = lb.IndexOf('.') == -1 ? lb.Insert(lb.Length, ".0") : lb;
                        GUI.Label(new Rect(172F + j * 321 + width, 50 + i * 128, 30, 30), lb.ToString());
                    }
                }
                else//金币
                {
                    GUI.Label(new Rect(120f + j * 321 + width, 35 + i * 128, 119f, 55f), String.Empty, "jiage_tex_jinbi");//游戏币
                    GUI.contentColor = new Color(281f / 255f, 99F / 255f, 0);
                    // Price and VIP price each switch to units of 10000 independently, so one cell
                    // can show one price in units of 10000 and the other as a plain number.
                    if (temp[tempnum].price >= 10000)
                    {
                        GUI.Label(new Rect(120f + j * 321 + width, 37 + i * 128, 119f, 14f), String.Empty, "zengsongwan_tex");
                        GUI.Label(new Rect(172f + j * 321 + width, 30 + i * 128, 30, 30), (temp[tempnum].price / 10000).ToString());
                    }
                    else
                    {
                        GUI.Label(new Rect(120f + j * 321 + width, 37 + i * 128, 119f, 14f), String.Empty, "zengsong_tex");
                        GUI.Label(new Rect(172F + j * 321 + width, 30 + i * 128, 30, 30), temp[tempnum].price.ToString());
                    }
                    if (temp[tempnum].vipPrice >= 10000)
                    {
                        GUI.Label(new Rect(120f + j * 321 + width, 57 + i * 128, 119f, 14f), String.Empty, "zengsongwan_tex");
                        GUI.Label(new Rect(172f + j * 321 + width, 50 + i * 128, 30, 30), (temp[tempnum].vipPrice / 10000).ToString());
                    }
                    else
                    {
                        GUI.Label(new Rect(120f + j * 321 + width, 57 + i * 128, 119f, 14f), String.Empty, "zengsong_tex");
                        GUI.Label(new Rect(172F + j * 321 + width, 50 + i * 128, 30, 30), temp[tempnum].vipPrice.ToString());
                    }

                }
                //购买，赠送，试穿
                if (GlobalClass.ShopSelect == Shop.xingxiang)
                {
                    // Buy and give only open the pay window for this prop with a starting mode;
                    // MSR is left as it was.
                    if (GUI.Button(new Rect(190f + j * 321 + width, 93 + i * 128, 35, 19), string.Empty, "bt_buy"))//购买
                    {
                        ShowPaywindow = true;
                        Buy = true;
                        Send = false;
                        PropId = temp[tempnum].propID;
                    }
                    if (GUI.Button(new Rect(230f + j * 321 + width, 93 + i * 128, 35, 19), string.Empty, "bt_zengsong"))//赠送
                    {
                        ShowPaywindow = true;
                        Buy = false;
                        Send = true;
                        PropId = temp[tempnum].propID;
                    }
                    if (GUI.Button(new Rect(270f + j * 321 + width, 93 + i * 128, 35, 19), string.Empty, "bt_shichuan"))//试穿
                    {
                        // Try-on on this tab replaces the player's figure image with the texture
                        // keyed "xingXiang_" plus the prop id. Nothing is sent to the server.
                        GlobalClass.CurrentPlayer.FigureImg = AssetsLoader.LoadingRes.images["xingXiang_" + temp[tempnum].propID] as Texture;
                    }
                }
                if (GlobalClass.ShopSelect == Shop.xiaohaoping)
                {
                    // Consumables have no try-on, so buy and give sit one slot further right.
                    if (GUI.Button(new Rect(230f + j * 321 + width, 93 + i * 128, 35, 19), string.Empty, "bt_buy"))//购买
                    {
                        ShowPaywindow = true;
                        Buy = true;
                        Send = false;
                        PropId = temp[tempnum].propID;
                    }
                    if (GUI.Button(new Rect(270f + j * 321 + width, 93 + i * 128, 35, 19), string.Empty, "bt_zengsong"))//赠送
                    {
                        ShowPaywindow = true;
                        Buy = false;
                        Send = true;
                        PropId = temp[tempnum].propID;
                    }
                }
                if (GlobalClass.ShopSelect == Shop.majiangzhuanyong)
                {
                    if (GUI.Button(new Rect(190f + j * 321 + width, 93 + i * 128, 35, 19), string.Empty, "bt_buy"))//购买
                    {
                        ShowPaywindow = true;
                        Buy = true;
                        Send = false;
                        PropId = temp[tempnum].propID;
                    }
                    if (GUI.Button(new Rect(230f + j * 321 + width, 93 + i * 128, 35, 19), string.Empty, "bt_zengsong"))//赠送
                    {
                        ShowPaywindow = true;
                        Buy = false;
                        Send = true;
                        PropId = temp[tempnum].propID;
                    }
                    if (GUI.Button(new Rect(270f + j * 321 + width, 93 + i * 128, 35, 19), string.Empty, "bt_shichuan"))//试穿
                    {
                        // Try-on mounts the prop on the hand model through LoadHandPropsTry.
                        LoadHandPropsTry(temp[tempnum]);
                    }
                }
            }
        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Rebuilds the owned-item view on every frame from MyUsingItemList and MyItemList instead of
    /// using tempEspList. It filters by Shopmythings, merges repeats for two of the filters, and
    /// draws the same two-column grid with wear and cancel buttons for categoryID 7 items.
    /// </summary>
    private void ShowMyPropsList()
    {
        List<MessageStruct.MyPropList> tempPropsList = new List<MessageStruct.MyPropList>();
        //组合已经使用的物品列表
        foreach (MessageStruct.MyUsingItemList myUseIt in GlobalClass.MyUsingItemList)
        {
            MessageStruct.MyPropList tempList = new MessageStruct.MyPropList();

            // In-use entries take their catalog data from the first EShopPropList match and add
            // IsUsing, IsWearing (from isEquip == 1) and endTime.
            MessageStruct.EShopPropList tempProp = GlobalClass.EShopPropList.Find(item => item.propID == myUseIt.propID);
            tempList.propID = tempProp.propID;
            tempList.categoryID = tempProp.categoryID;
            tempList.propType = tempProp.propType;
            tempList.propName = tempProp.propName;
            tempList.price = tempProp.price;
            tempList.vipPrice = tempProp.vipPrice;
            tempList.sqPrice = tempProp.sqPrice;
            tempList.vipSqPrice = tempProp.vipSqPrice;
            tempList.giftMoney = tempProp.giftMoney;
            tempList.period = tempProp.period;
            tempList.minPropCount = tempProp.minPropCount;
            tempList.isShow = tempProp.isShow;
            tempList.isMoneyProp = tempProp.isMoneyProp;
            tempList.isHot = tempProp.isHot;
            tempList.propName = tempProp.propName;
            tempList.Intro = tempProp.Intro;
            tempList.sex = tempProp.sex;
            tempList.IsUsing = true;
            tempList.IsWearing = myUseIt.isEquip == 1 ? true : false;
            tempList.endTime = myUseIt.endTime;
            tempPropsList.Add(tempList);
        }
        //组合没有使用的物品列表
        foreach (MessageStruct.EShopPropList myIt in GlobalClass.MyItemList)
        {
            // Unused entries copy their own data and are marked as neither using nor wearing;
            // endTime is left unset.
            MessageStruct.MyPropList tempList = new MessageStruct.MyPropList();
            tempList.propID = myIt.propID;
            tempList.categoryID = myIt.categoryID;
            tempList.propType = myIt.propType;
            tempList.propName = myIt.propName;
            tempList.price = myIt.price;
            tempList.vipPrice = myIt.vipPrice;
            tempList.sqPrice = myIt.sqPrice;
            tempList.vipSqPrice = myIt.vipSqPrice;
            tempList.giftMoney = myIt.giftMoney;
            tempList.period = myIt.period;
            tempList.minPropCount = myIt.minPropCount;
            tempList.isShow = myIt.isShow;
            tempList.isMoneyProp = myIt.isMoneyProp;
            tempList.isHot = myIt.isHot;
            tempList.propName = myIt.propName;
            tempList.Intro = myIt.Intro;
            tempList.sex = myIt.sex;
            tempList.IsUsing = false;
            tempList.IsWearing = false;
            tempPropsList.Add(tempList);
        }
        //当前需要的列表
        List<MessageStruct.MyPropList> tempshow = new List<MessageStruct.MyPropList>();
        // Uses the same categoryID mapping as GetMatchPropsAndHand: 1, 8 and 7.
        if (Shopmythings == ShopMythings.xingxiang)
        {
            tempshow.AddRange(tempPropsList.FindAll(item => item.categoryID == 1));
        }
        else if (Shopmythings == ShopMythings.xiaohaoping)
        {
            tempshow.AddRange(tempPropsList.FindAll(item => item.categoryID == 8));
        }
        else if (Shopmythings == ShopMythings.majiangzhuangyong)
        {
            tempshow.AddRange(tempPropsList.FindAll(item => item.categoryID == 7));
        }

        int l = 2;//2行1列
        List<int> numlist = new List<int>();
        // Only the xiaohaoping and xingxiang views merge repeats, so numlist is filled only for
        // them and only those two views read it below.
        if (Shopmythings == ShopMythings.xiaohaoping || Shopmythings == ShopMythings.xingxiang)
        {
            //去掉重复的玩偶类 但是数量要保留（加入number标签）
            List<MessageStruct.MyPropList> TempRemoveSame = new List<MessageStruct.MyPropList>();
            int Removesame = 1;
            // IndexOf compares struct values field by field, and each repeat's count is added to
            // the group it matches, wherever it sits in the list.
            for (int i = 0; i < tempshow.Count; i++)
            {
                int sameIndex = TempRemoveSame.IndexOf(tempshow[i]);
                if (sameIndex == -1)
                {
                    // A new group starts with a count of Removesame (1). This keeps numlist aligned
                    // with TempRemoveSame, one count per shown item.
                    numlist.Add(Removesame);
                    TempRemoveSame.Add(tempshow[i]);
                }
                else
                {
                    numlist[sameIndex]++;
                }
            }
            // tempshow now holds one entry per group, in order of first appearance. For [A, B, A,
            // A] that is [A, B] with numlist [3, 1].
            tempshow = TempRemoveSame;
        }

        // Grid sizing matches ShowScrollEprops: rows are rounded up, with 129 extra content pixels
        // for each row past four.
        int n = (tempshow.Count / 2) + (tempshow.Count % 2 == 0 ? 0 : 1);
        //滚动条
        ScrollBg();
        EShopScrolPosition = GUI.BeginScrollView(new Rect(321, 169, 670, 500), EShopScrolPosition,
            new Rect(0, 0, 610, (n <= 4 ? 0 : (n - 4) * 129) + 500));
        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < l; j++)
            {
                int tempnum = i * 2 + j;
                if (i == n - 1 && j == l - 1 && tempshow.Count % 2 != 0)
                {
                    break;
                }
                //全部初始化
                int width = 8;
                GUI.Label(new Rect(j * 321 + width, i * 128, 313, 120), string.Empty, "item_tex");
                if (GUI.Button(new Rect(j * 321, i * 128, 313, 90), string.Empty, "None"))
                {
                    SelectGridNum = i * 2 + j;
                }
                if (SelectGridNum != -1)
                {
                    int ii = SelectGridNum / 2;
                    int jj = SelectGridNum % 2 == 0 ? 0 : 1;
                    GUI.Label(new Rect(jj * 321 + width, ii * 128, 313, 120), string.Empty, "clickitem_tex");
                }
                if (tempshow[tempnum].isMoneyProp == 0)
                {
                    GUI.Label(new Rect(8 + j * 321 + width, 10 + i * 128, 100f, 100f), String.Empty, "kuang_jin");
                }
                else
                {
                    GUI.Label(new Rect(8 + j * 321 + width, 10 + i * 128, 100f, 100f), String.Empty, "kuang_yin");
                }
                //图片
                GUI.contentColor = Color.white;
                GUI.Label(new Rect(15f + j * 321 + width, 14 + i * 128, 92, 92), (Texture)AssetsLoader.CoomonRes.images["Prop_" + tempshow[tempnum].propID]);//道具图片
                // IsWearing adds the zzz marker in the spot where the catalog grid draws the hot
                // badge.
                if (tempshow[tempnum].IsWearing)
                {
                    GUI.Label(new Rect(9f + j * 321 + width, 10 + i * 128, 42, 42), String.Empty, "zzz");//用来标识装备
                }
                GUI.contentColor = new Color(102f / 255f, 102f / 255f, 102f / 255f);
                GUI.Label(new Rect(113f + j * 321 + width, 10 + i * 128, 150, 30), new string(tempshow[tempnum].propName).Trim('\0'), SetGUIStyle.SetFontStyle(13, new Color(120f / 255f, 120f / 255f, 120f / 255f), FontStyle.Bold));
                // Enum ToString never returns an empty string, since an undefined value prints as
                // its number. This block therefore always runs and sets adpot to 26, putting the
                // end time 56 pixels below the top of the row.
                string propType = ((ShopDefine.MaJiangZhuanYongType)tempshow[tempnum].propType).ToString();
                int adpot = 0;
                if (!string.IsNullOrEmpty(propType))
                {
                    if (Shopmythings == ShopMythings.xiaohaoping || Shopmythings == ShopMythings.xingxiang)
                    {
                        // numlist shares indexes with the merged tempshow, so the count drawn
                        // belongs to this entry.
                        GUI.Label(new Rect(113f + j * 321 + width, i * 128 + 33, 300f, 30f), "数量：" + numlist[tempnum], SetGUIStyle.SetFontStyle(12, new Color(120f / 255f, 120f / 255f, 120f / 255f), FontStyle.Normal));
                    }
                    else
                    {
                        GUI.Label(new Rect(113f + j * 321 + width, i * 128 + 33, 300f, 30f), "类型：" + propType, SetGUIStyle.SetFontStyle(12, new Color(120f / 255f, 120f / 255f, 120f / 255f), FontStyle.Normal));
                    }
                    adpot = 26;
                }
                // Only in-use items have an endTime to show.
                if (tempshow[tempnum].IsUsing)
                {
                    GUI.Label(new Rect(113f + j * 321 + width, i * 128 + 30 + adpot, 300f, 30f), EndTimeToHour(tempshow[tempnum].endTime), SetGUIStyle.SetFontStyle(12, new Color(120f / 255f, 120f / 255f, 120f / 255f), FontStyle.Normal));
                }

                if (GlobalClass.ShopSelect == Shop.wodewuping)
                {
                    // Wear and cancel buttons are offered only for categoryID 7 items.
                    if (tempshow[tempnum].categoryID == 7)
                    {
                        if (!tempshow[tempnum].IsWearing)
                        {
                            if (GUI.Button(new Rect(270f + j * 321 + width, 93 + i * 128, 35, 19), string.Empty, "bt_zhuangzhuo"))//穿戴
                            {
                                if (tempshow[tempnum].categoryID != 7)
                                {
                                    return;
                                }
                                // An unused item whose propID already appears in MyUsingItemList
                                // is refused before anything is sent.
                                if (!tempshow[tempnum].IsUsing)
                                {
                                    if (IsTheSamePropUsing(tempshow[tempnum]))
                                    {
                                        MessageBufferStruct msg = new MessageBufferStruct();
                                        msg.MsgType = MsgDialogType.Infomation;
                                        msg.Msg = "您已经有同样的道具在使用中.....";
                                        GlobalClass.MsgBox.AddToBuffer(msg);
                                        return;
                                    }
                                }
                                // SendWearMsg first cancels one equipped item of the same type,
                                // then asks to use this one.
                                SendWearMsg(tempshow[tempnum]);
                            }
                        }
                        else
                        {
                            if (GUI.Button(new Rect(270f + j * 321 + width, 93 + i * 128, 35, 19), string.Empty, "bt_jiechu"))//解除
                            {
                                //解除装备
                                MessageStruct.CancelItem jiejingItem = new MessageStruct.CancelItem();
                                jiejingItem.propID = tempshow[tempnum].propID;
                                // PropId is set so that a later DeleteMyItemProps call acts on
                                // this prop. The request goes out with the codes 200 and 513.
                                PropId = tempshow[tempnum].propID;
                                if (Form != null)
                                    Form.SendData<MessageStruct.CancelItem>(jiejingItem, (byte)200, (ushort)513);
                                else
                                    SmartForm.SendData<MessageStruct.CancelItem>(jiejingItem, (byte)200, (ushort)513);
                            }
                        }
                    }
                }
            }
        }
        GUI.EndScrollView();
    }
    /// <summary>
    /// Custom scrollbar backing at the right edge of the 670-wide grid view, which starts at x 321.
    /// </summary>
    private void ScrollBg()
    {
        Common.ScrollBackGround(new Rect(970.5f, 169, 23, 500), AssetsLoader.CoomonRes.images["store_scroll"] as Texture2D);
    }
    /// <summary>
    /// Returns true when any in-use entry has the same propID, whether or not it is equipped.
    /// </summary>
    private bool IsTheSamePropUsing(MessageStruct.MyPropList prop)
    {
        if (GlobalClass.MyUsingItemList.Exists(item => item.propID == prop.propID))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 将S转化为天时分
    /// </summary>
    /// <param name="Seconds"></param>
    /// <returns></returns>
    private string AnalysisTime(int Seconds)
    {
        // Integer division by 86400 turns seconds into whole days, so 259200 gives 3 and 100000
        // gives 1. Days 1 to 30 each have a label, with 30 using its own wording; 0 or anything
        // above 30 gives an empty string.
        string tempvalue = string.Empty;
        int temp = Seconds / (24 * 60 * 60);
        switch (temp)
        {
            case 1:
                tempvalue = "（期限为一天）";
                break;
            case 2:
                tempvalue = "（期限为二天）";
                break;
            case 3:
                tempvalue = "（期限为三天）";
                break;
            case 4:
                tempvalue = "（期限为四天）";
                break;
            case 5:
                tempvalue = "（期限为五天）";
                break;
            case 6:
                tempvalue = "（期限为六天）";
                break;
            case 7:
                tempvalue = "（期限为七天）";
                break;
            case 8:
                tempvalue = "（期限为八天）";
                break;
            case 9:
                tempvalue = "（期限为九天）";
                break;
            case 10:
                tempvalue = "（期限为十天）";
                break;
            case 11:
                tempvalue = "（期限为十一天）";
                break;
            case 12:
                tempvalue = "（期限为十二天）";
                break;
            case 13:
                tempvalue = "（期限为十三天）";
                break;
            case 14:
                tempvalue = "（期限为十四天）";
                break;
            case 15:
                tempvalue = "（期限为十五天）";
                break;
            case 16:
                tempvalue = "（期限为十六天）";
                break;
            case 17:
                tempvalue = "（期限为十七天）";
                break;
            case 18:
                tempvalue = "（期限为十八天）";
                break;
            case 19:
                tempvalue = "（期限为十九天）";
                break;
            case 20:
                tempvalue = "（期限为二十天）";
                break;
            case 21:
                tempvalue = "（期限为二十一天）";
                break;
            case 22:
                tempvalue = "（期限为二十二天）";
                break;
            case 23:
                tempvalue = "（期限为二十三天）";
                break;
            case 24:
                tempvalue = "（期限为二十四天）";
                break;
            case 25:
                tempvalue = "（期限为二十五天）";
                break;
            case 26:
                tempvalue = "（期限为二十六天）";
                break;
            case 27:
                tempvalue = "（期限为二十七天）";
                break;
            case 28:
                tempvalue = "（期限为二十八天）";
                break;
            case 29:
                tempvalue = "（期限为二十九天）";
                break;
            case 30:
                tempvalue = "（期限为一个月）";
                break;
            default:
                tempvalue = string.Empty;
                break;
        }
        return tempvalue;
    }
    /// <summary>
    ///有效期 
    /// </summary>
    /// <param name="strDate"></param>
    /// <returns></returns>
    private string EndTimeToHour(Char[] strDate)
    {
        string hour = "0";
        // The NUL-trimmed text is parsed with Convert.ToDateTime under the current culture, which
        // throws a FormatException if it cannot be read. The result is formatted as year, month,
        // day, hour and minute.
        DateTime temp = Convert.ToDateTime(new string(strDate).Trim('\0'));
        hour = "有效期：" + temp.ToString("yyyy年MM月dd日 HH时mm分");
        return hour;
    }
    /// <summary>
    /// Creates each hand model once and keeps it in GlobalClass. It then shows the boy hand when
    /// Boyhand is true and the girl hand otherwise, playing that hand's animation on every call.
    /// </summary>
    void LoadHand()
    {
        Quaternion qu = new Quaternion();
        qu.eulerAngles = Vector3.zero;
        if (GlobalClass.HandObject_boy == null)
        {
            GlobalClass.HandObject_boy = Common.CreateHand(true, Vector3.zero, qu, true);
        }
        if (GlobalClass.HandObject_girl == null)
        {
            GlobalClass.HandObject_girl = Common.CreateHand(false, Vector3.zero, qu, true);
        }

        if (GlobalClass.Boyhand)
        {
            GlobalClass.HandObject_girl.SetActiveRecursively(false);
            GlobalClass.HandObject_boy.SetActiveRecursively(true);
            GlobalClass.HandObject_boy.animation.Play("choose_man");
        }
        else
        {
            GlobalClass.HandObject_girl.SetActiveRecursively(true);
            GlobalClass.HandObject_boy.SetActiveRecursively(false);
            GlobalClass.HandObject_girl.animation.Play("choose_girl");
        }
    }
    /// <summary>
    /// Handles a purchase or gift result. result picks the message, and flag 0 means a purchase
    /// while anything else means a gift. The message is queued for every result, including values
    /// with no case, which leave it without text.
    /// </summary>
    public void BuySuccessUpdateUserinfo(byte result, int flag)
    {
        MessageBufferStruct msg = new MessageBufferStruct();
        msg.MsgType = MsgDialogType.Infomation;
        switch (result)
        {
            case 1:
                // On success a request with codes 200 and 232 goes out at once. The dialog's OK
                // then closes the pay window and sends 200 and 503, the same request as cancel.
                if (Form != null)
                    Form.SendData((byte)200, (ushort)232);
                else
                    SmartForm.SendData((byte)200, (ushort)232);

                if (flag == 0)
                {
                    if (GlobalClass.ShopSelect == Shop.majiangzhuanyong)
                        msg.Msg = "购买成功！请到我的物品里面去试穿！";
                    else
                        msg.Msg = "恭喜您，购买成功！";
                }
                else
                    msg.Msg = "恭喜您，赠送成功！";
                msg.MsgOKCallback = () =>
                {
                    ShowPaywindow = false;
                    if (Form != null)
                        Form.SendData((byte)200, (ushort)503);
                    else
                        SmartForm.SendData((byte)200, (ushort)503);
                };
                break;
            case 2:
                // The low-balance text depends on the prop in PropId, so PropId must still name
                // the bought prop here. The message links to the pay-center address with
                // UnderLineCounts set to 28.
                if (GlobalClass.EShopPropList.Find(item => item.propID == PropId).isMoneyProp == 1)
                {
                    msg.Msg = "对不起，您的账户余额不足，立即游戏获取更多游戏币";
                }
                else
                    msg.Msg = "对不起，您的账户余额不足，点击此处可以获得更多神奇币";
                msg.IsUrlLink = true;
                msg.UnderLineCounts = 28;
                msg.UrlAddress = UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/PayCenterUrl");
                break;
            case 3:
                msg.Msg = "不支持该货币类型！";
                break;
            case 4:
                msg.Msg = "赠送的账号不存在！";
                break;
            case 5:
                msg.Msg = "赠送性别不符！";
                break;
            case 6:
                msg.Msg = "您的账号正在游戏中，请等待游戏结束再来购买";
                break;
        }
        GlobalClass.MsgBox.AddToBuffer(msg);
        // For prop 14 a count request follows on every result: through Form.GetPropCount, or as a
        // GetPropNum message with codes 200 and 515 over SmartForm.
        if (PropId == 14)
        {
            if (Form != null)
                Form.GetPropCount(PropId);
            else
            {
                MessageStruct.GetPropNum pNum = new MessageStruct.GetPropNum();
                pNum.propID = PropId;
                SmartForm.SendData<MessageStruct.GetPropNum>(pNum,200,515);
            }
        }
    }

    /// <summary>
    /// Opens the shop on type 1, the xingxiang tab.
    /// </summary>
    public void GoToShop()
    {
        GoToShop(1);
    }
    /// <summary>
    /// Marks the shop open, sets the hand flags from the player's sex and sets antialiasing to 2.
    /// Types 3 and 4 load the hands and rebuild the list, and 4 also mounts equipped items. Types
    /// 1, 2 and unknown values only set the tab and leave tempEspList as it is. Sex is reset to the
    /// player's at the end.
    /// </summary>
    public void GoToShop(int shopType)
    {
        GlobalClass.IsShop = true;
        GlobalClass.Boyhand = GlobalClass.CurrentPlayer.Sex;
        GlobalClass.Girlhand = !GlobalClass.CurrentPlayer.Sex;
        QualitySettings.antiAliasing = 2;
        switch (shopType)
        {
            case 1: GlobalClass.ShopSelect = Shop.xingxiang;
                break;
            case 2: GlobalClass.ShopSelect = Shop.xiaohaoping;
                break;
            case 3: GlobalClass.ShopSelect = Shop.majiangzhuanyong; LoadHand(); GetMatchPropsAndHand();
                break;
            case 4: GlobalClass.ShopSelect = Shop.wodewuping; LoadHand(); GetMatchPropsAndHand(); AddMyItemProps();
                break;
            default: GlobalClass.ShopSelect = Shop.xingxiang;
                break;
        }
        Sex = (SexSelect)(GlobalClass.CurrentPlayer.Sex ? 0 : 1);
    }

    /// <summary>
    /// Before asking to use a prop, cancels at most one other equipped item of the same propType.
    /// The scan skips equipped entries with the same id and stops at the first match with a
    /// different id, so with equipped A and B of that type only A is cancelled. The use request
    /// goes out with 200 and 507 in every case.
    /// </summary>
    private void SendWearMsg(MessageStruct.MyPropList prop)
    {
        foreach (var use in GlobalClass.MyUsingItemList)
        {
            MessageStruct.EShopPropList temp = GlobalClass.MjzyList.Find(item => item.propID == use.propID);
            if (temp.propType == prop.propType && use.isEquip == 1)
            {
                if (use.propID != prop.propID)
                {
                    //解除装备
                    MessageStruct.CancelItem jiejingItem = new MessageStruct.CancelItem();
                    jiejingItem.propID = use.propID;
                    // PropId is overwritten with the cancelled item, so a DeleteMyItemProps call
                    // afterwards acts on that item.
                    PropId = use.propID;
                    if (Form != null)
                        Form.SendData<MessageStruct.CancelItem>(jiejingItem, (byte)200, (ushort)513);
                    else
                        SmartForm.SendData<MessageStruct.CancelItem>(jiejingItem, (byte)200, (ushort)513);
                    break;
                }
                else
                {
                    continue;
                }
            }
        }
        MessageStruct.UseItem useit = new MessageStruct.UseItem();
        useit.propID = prop.propID;
        if (Form != null)
            Form.SendData<MessageStruct.UseItem>(useit, (byte)200, (ushort)507);
        else
            SmartForm.SendData<MessageStruct.UseItem>(useit, (byte)200, (ushort)507);
    }

    #region 枚举类型
    /// <summary>
    /// Values match the (Sex ? 0 : 1) casts: 0 is boy and 1 is girl.
    /// </summary>
    enum SexSelect
    {
        boy = 0,
        girl = 1,
    }
    //商城种类
    public enum Shop
    {
        /// <summary>
        /// Tab held in GlobalClass.ShopSelect. GoToShop's type numbers are these values plus one.
        /// </summary>
        xingxiang = 0,
        xiaohaoping = 1,
        majiangzhuanyong = 2,
        wodewuping = 3,
    }
    //我的物品种类
    enum ShopMythings
    {
        /// <summary>
        /// Owned-item filter, mapped to categoryID 1, 8 and 7 in that order.
        /// </summary>
        xingxiang = 0,
        xiaohaoping = 1,
        majiangzhuangyong = 2,
    }
    //手部特效种类
    enum ShopMJZY
    {
        /// <summary>
        /// Type filter for majiangzhuanyong. wensheng takes propType 71, shouzhijia 73, wan 74,
        /// jiezhi five types, and all the whole of MjzyList.
        /// </summary>
        wensheng = 0,
        jiezhi = 1,
        shouzhijia = 2,
        wan = 3,
        all = 4,
    }
    #endregion
}
