using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 大厅的商城与更新检查（Hall 的一部分）：登录后建商城，商城打开时盖住大厅页面；商城的服务器
/// 回包（道具列表、我的道具、购买 / 赠送 / 使用 / 取消的结果）在这里交给 HallShop；选择游戏时
/// 挂在大厅物体上的 GameUpdateEX 检查该游戏的更新，没有更新（或更新完毕）就显示房间列表。
/// The handlers are public methods named after MessageID.AssistantID members, found by
/// CommonParent.OnExtensionResponse on the running Hall.
/// </summary>
public partial class Hall
{
    /// <summary>The hall's shop; it sends through the hall connection, as the hall logged in on it.</summary>
    public HallShop Shop;

    /// <summary>Called by InitData once logged in: the shop is made (it draws with the common resources InitData loads).</summary>
    private void InitServices()
    {
        Shop = new HallShop(null, HallClient);
        // Sent back from a room to buy something (RoomParent.GoToShop then BackToHall): the shop opens at once.
        if (GlobalClass.IsShop)
        {
            Shop.GetMatchPropsAndHand();
        }
    }

    /// <summary>
    /// Drawn first on the hall page: the open shop covers the whole page (true: nothing else of the
    /// hall is drawn); otherwise the shop button (false).
    /// </summary>
    private bool ShowServices()
    {
        if (Shop == null)
        {
            return false;
        }
        if (GlobalClass.IsShop)
        {
            Shop.ShowShop();
            return true;
        }
        if (GUI.Button(new Rect(20, 190, 100, 28), "商城"))
        {
            Shop.GoToShop(1);
            Shop.GetMatchPropsAndHand();
        }
        return false;
    }

    #region 商城回包
    /// <summary>
    /// The shop's props (EShopPropList[]): every prop is kept for look-ups; those shown (isShow 1)
    /// go to their page by category: 1 image, 8 consumable, 7 mahjong hand props.
    /// </summary>
    public void ReceiveShopPropList(object message)
    {
        List<MessageStruct.EShopPropList> props = DataParse.ByteListToStructList<MessageStruct.EShopPropList>((byte[])message);
        GlobalClass.EShopPropList.Clear();
        GlobalClass.XingxiangList.Clear();
        GlobalClass.XiaohaoList.Clear();
        GlobalClass.MjzyList.Clear();
        foreach (MessageStruct.EShopPropList prop in props)
        {
            GlobalClass.EShopPropList.Add(prop);
            if (prop.isShow == 0)
            {
                continue;
            }
            switch (prop.categoryID)
            {
                case 1: GlobalClass.XingxiangList.Add(prop); break;
                case 8: GlobalClass.XiaohaoList.Add(prop); break;
                case 7: GlobalClass.MjzyList.Add(prop); break;
            }
        }
        Common.Log("商城道具：" + GlobalClass.EShopPropList.Count + " 种");
        RefreshShopPage();
    }

    /// <summary>
    /// The player's props not in use (EShopPropList[], one entry per piece held). Each piece is kept
    /// as the shop's own entry for that prop when the shop lists it, as the props in use are: the
    /// "my props" page counts equal entries as pieces of one prop.
    /// </summary>
    public void ReceiveMyProps(object message)
    {
        GlobalClass.MyItemList.Clear();
        foreach (MessageStruct.EShopPropList piece in DataParse.ByteListToStructList<MessageStruct.EShopPropList>((byte[])message))
        {
            int known = GlobalClass.EShopPropList.FindIndex(item => item.propID == piece.propID);
            GlobalClass.MyItemList.Add(known >= 0 ? GlobalClass.EShopPropList[known] : piece);
        }
        Common.Log("我的物品：" + GlobalClass.MyItemList.Count + " 件");
        RefreshShopPage();
    }

    /// <summary>The props the player uses now (MyUsingItemList[]); isEquip 1 is worn.</summary>
    public void ReceiveMyUsingProps(object message)
    {
        GlobalClass.MyUsingItemList.Clear();
        GlobalClass.MyUsingItemList.AddRange(DataParse.ByteListToStructList<MessageStruct.MyUsingItemList>((byte[])message));
        Common.Log("使用中的道具：" + GlobalClass.MyUsingItemList.Count + " 件");
        RefreshShopPage();
    }

    /// <summary>Result of a purchase (first byte: 1 done, 2 too little money, 3 currency refused, 6 playing).</summary>
    public void BuyItemResult(object message)
    {
        ShopResult((byte[])message, 0);
    }

    /// <summary>Result of a present (as a purchase's, and 4 no such account, 5 wrong sex).</summary>
    public void PresentItemResult(object message)
    {
        ShopResult((byte[])message, 1);
    }

    /// <summary>
    /// A prop was put to use (UseItem: its ID): it is worn now - moved from the unused props to
    /// the props in use, or marked worn there - and shown on the shop's hand.
    /// </summary>
    public void UseItemResult(object message)
    {
        MessageStruct.UseItem used = DataParse.AnalysisData<MessageStruct.UseItem>((byte[])message);
        if (!MarkWorn(used.propID, 1))
        {
            int mine = GlobalClass.MyItemList.FindIndex(item => item.propID == used.propID);
            if (mine >= 0)
            {
                MessageStruct.EShopPropList prop = GlobalClass.MyItemList[mine];
                GlobalClass.MyItemList.RemoveAt(mine);
                MessageStruct.MyUsingItemList inUse = new MessageStruct.MyUsingItemList();
                inUse.propID = prop.propID;
                inUse.isEquip = 1;
                inUse.endTime = DateTime.Now.AddSeconds(prop.period).ToString("yyyy-MM-dd HH:mm:ss").ToCharArray();
                GlobalClass.MyUsingItemList.Add(inUse);
            }
        }
        Common.Log("道具已装备：" + used.propID);
        if (Shop != null && GlobalClass.IsShop)
        {
            Shop.LoadMyProps(used.propID);
        }
        RefreshShopPage();
    }

    /// <summary>Sets isEquip of the prop in use with that ID; false when no prop in use has it.</summary>
    private static bool MarkWorn(int propID, int isEquip)
    {
        int index = GlobalClass.MyUsingItemList.FindIndex(item => item.propID == propID);
        if (index < 0)
        {
            return false;
        }
        MessageStruct.MyUsingItemList inUse = GlobalClass.MyUsingItemList[index];
        inUse.isEquip = isEquip;
        GlobalClass.MyUsingItemList[index] = inUse;
        return true;
    }

    /// <summary>A prop was taken off (CancelItem: its ID): no longer worn, and off the shop's hand.</summary>
    public void CancelItemResult(object message)
    {
        MessageStruct.CancelItem cancelled = DataParse.AnalysisData<MessageStruct.CancelItem>((byte[])message);
        MarkWorn(cancelled.propID, 0);
        Common.Log("道具已解除：" + cancelled.propID);
        if (Shop != null && GlobalClass.IsShop)
        {
            Shop.DeleteMyItemProps();
        }
        RefreshShopPage();
    }

    private void ShopResult(byte[] body, int flag)
    {
        byte result = body != null && body.Length > 0 ? body[0] : (byte)0;
        Common.Log((flag == 0 ? "购买结果：" : "赠送结果：") + result);
        if (Shop == null)
        {
            return;
        }
        // The shop sends no further buy or present until the last one was answered.
        Shop.IsShopClick = false;
        Shop.BuySuccessUpdateUserinfo(result, flag);
    }

    private void RefreshShopPage()
    {
        if (Shop != null && GlobalClass.IsShop)
        {
            Shop.GetMatchPropsAndHand();
        }
    }
    #endregion

    #region 任务
    /// <summary>
    /// A finished task's reward notice (taskSystemTip, the text GameTask.ResponsePrizeType made for
    /// the player who finished it and the server passes on): shown in the hall's message box.
    /// </summary>
    public override void CompleatMisssionMessage(object message)
    {
        MessageStruct.taskSystemTip tip = DataParse.AnalysisData<MessageStruct.taskSystemTip>((byte[])message);
        string content = Common.CutAtNul(tip.Content).Trim();
        if (content.Length == 0)
        {
            return;
        }
        Common.Log(content);
        MessageBufferStruct msg = new MessageBufferStruct();
        msg.MsgType = MsgDialogType.Infomation;
        msg.Msg = content;
        GlobalClass.MsgBox.AddToBuffer(msg);
    }
    #endregion

    #region 游戏更新
    /// <summary>
    /// A game of the hall was chosen (the hall's game icon sends this): its update is checked by
    /// the GameUpdateEX on this object - enabled now, as its set-up is in OnEnable - and the room
    /// list shows once the game is up to date (GameUpdateEX calls ShowRoomListEX), or the hall
    /// goes back to the game list if the update is refused (CancelDownLoad).
    /// </summary>
    public void SelectGame(string gameID)
    {
        GameUpdateEX updater = GetComponent<GameUpdateEX>();
        if (updater == null)
        {
            updater = gameObject.AddComponent<GameUpdateEX>();
        }
        else if (!updater.enabled)
        {
            updater.enabled = true;
        }
        // The game's installed version is kept next to its update folder, one file a game.
        string verFile = GameUpdateEX.application_dataPath + "/update/" + gameID + ".ver";
        updater.CheckUpdate(verFile, gameID);
    }
    #endregion
}
