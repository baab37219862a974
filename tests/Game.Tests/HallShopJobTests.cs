using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;
using static PlayerRun;

// The shop, tasks and ranks, the update check - each run from the player's
// start on its script - and the rules they rest on: how the hall files the shop's props and the player's props, the
// money checks of a purchase, wearing and taking off, the task notice, and the match-rank window.
[Collection("Engine")]
public class HallShopJobTests
{
    #region jobs
    [Fact]
    public void ShopListsTheServersPropsBuysPresentsCountsWearsAndRefusesWhatTheMoneyCannotPay()
    {
        var log = Script("hall-shop.txt");
        Assert.Contains("购买结果：2", log);
        Assert.Contains("main=200 assistant=511", log);
        Assert.Contains("道具已解除：18", log);
    }

    [Fact]
    public void AGirlWearsAndTakesOffARingAndABraceletButNotASecondBraceletInUse()
    {
        var log = Script("hall-shop-girl.txt");
        // worn: the ring, the bracelet again (the spare bracelet was refused); taken off: the bracelet twice, the ring
        Assert.Equal(2, Count(log, "main=200 assistant=507"));
        Assert.Equal(3, Count(log, "main=200 assistant=513"));
        Assert.Empty(Children("ShopHand_hand_woman/ZuanJie_Woman"));
        Assert.Empty(Children("ShopHand_hand_woman/ShouLian_Woman"));
    }

    [Fact]
    public void OkOnATipBoxClosesThePayWindowAndQuitsWhenKicked()
    {
        var log = Script("hall-tip-ok.txt");
        Assert.Equal(1, Count(log, "main=200 assistant=503 "));
        Assert.Contains("Application.Quit", log);
    }

    [Fact]
    public void TheMoneyRankComesFromTheServerAndAFinishedTasksRewardIsAnnounced()
    {
        var log = Script("hall-tasks-ranks.txt");
        Assert.Contains("main=200 assistant=202", log);
        Assert.Contains("奖励:2000金币 + 1张奖券", log);
    }

    [Fact]
    public void AtTheTableTheMatchRankWindowListsTheRanksAndTheTaskButtonCountsToItsReward()
    {
        var log = Script("hall-tasks-game.txt");
        Assert.Contains("RoomConfig.gameCount:19", log);
        Assert.Contains("奖励提示", log);
        // the finished task is broadcast to the hall once
        Assert.Equal(1, Sent(log, 200, 600));
    }

    [Fact]
    public void ChoosingAGameFetchesItsUpdatesShowsTheProgressAndReportsAMissingFile()
    {
        var log = Script("hall-update.txt");
        Assert.Contains("check.xml?YBMJ=", log);
        Assert.Contains("UpdateVer3", log);
    }

    [Fact]
    public void AnUpdateOfSixLargePackagesInstallsAllSixInOrder()
    {
        // the packages (about 600 KB each, stored: they don't shrink) are made here, not kept in the repository
        string root = RepoRoot, site = Path.Combine(root, "player", "scripts", "update-large", "files");
        string installed = Path.Combine(root, "update", "large");
        Directory.CreateDirectory(site);
        var random = new System.Random(16);
        for (int ver = 2; ver <= 7; ver++)
            using (var zip = new ZipArchive(File.Create(Path.Combine(site, "big" + ver + ".zip")), ZipArchiveMode.Create))
            using (var entry = zip.CreateEntry("update/large/big" + ver + ".dat", CompressionLevel.NoCompression).Open())
            {
                var bytes = new byte[600 * 1024];
                random.NextBytes(bytes);
                entry.Write(bytes, 0, bytes.Length);
            }
        try
        {
            var log = Script("hall-update-large.txt");
            int[] saved = Enumerable.Range(2, 6).Select(v => log.IndexOf("[log] UpdateVer" + v)).ToArray();
            Assert.Equal(saved.OrderBy(i => i), saved);
            Assert.DoesNotContain(-1, saved);
            Assert.All(Enumerable.Range(2, 6), v => Assert.Equal(600 * 1024, new FileInfo(Path.Combine(installed, "big" + v + ".dat")).Length));
        }
        finally
        {
            Directory.Delete(site, true);
            if (Directory.Exists(installed)) Directory.Delete(installed, true);
        }
    }
    #endregion

    #region rules
    /// <summary>The login window's resources (the message box's skin and font), loaded as after logging in.</summary>
    static void LoadLoginResources()
    {
        var load = new AssetsLoader.LoadingRes().Load();
        while (load.MoveNext()) { }
    }

    /// <summary>The hall's script, asleep (no login window), with its shop.</summary>
    static Hall NewHall()
    {
        EngineHost.Reset();
        LoadLoginResources();
        foreach (var list in new[] { GlobalClass.EShopPropList, GlobalClass.XingxiangList, GlobalClass.XiaohaoList, GlobalClass.MjzyList, GlobalClass.MyItemList })
            list.Clear();
        GlobalClass.MyUsingItemList.Clear();
        GlobalClass.IsShop = false;
        GlobalClass.MsgBox = new MessageDialog(100);
        var go = new GameObject("Hall");
        go.SetActive(false);
        var hall = go.AddComponent<Hall>();
        hall.Shop = new HallShop(null, hall.HallClient);
        return hall;
    }

    static MessageStruct.EShopPropList Prop(int id, int category, int isShow = 1, int moneyProp = 1) => new MessageStruct.EShopPropList
    {
        propID = id, categoryID = category, isShow = isShow, isMoneyProp = moneyProp, propName = Chars("道具" + id, 32),
        Intro = new char[128], price = 1000, sex = 3,
    };

    /// <summary>What the message box shows now (its label texts).</summary>
    static string[] MessageBoxTexts()
    {
        GuiRecorder.BeginPass();
        GlobalClass.MsgBox.Show();
        GuiRecorder.EndPass();
        return GuiRecorder.LastPass.Select(item => item.Text ?? string.Empty).ToArray();
    }

    [Fact]
    public void ShopPropsGoToTheirPageByCategoryAndHiddenOnesAreOnlyKeptForLookUps()
    {
        var hall = NewHall();
        hall.ReceiveShopPropList(Pack(Prop(30, 1), Prop(14, 8), Prop(18, 7), Prop(40, 1, isShow: 0)));
        Assert.Equal(4, GlobalClass.EShopPropList.Count);
        Assert.Equal(new[] { 30 }, GlobalClass.XingxiangList.Select(p => p.propID));
        Assert.Equal(new[] { 14 }, GlobalClass.XiaohaoList.Select(p => p.propID));
        Assert.Equal(new[] { 18 }, GlobalClass.MjzyList.Select(p => p.propID));

        // A new list replaces the old one.
        hall.ReceiveShopPropList(Pack(Prop(31, 1)));
        Assert.Equal(new[] { 31 }, GlobalClass.EShopPropList.Select(p => p.propID));
        Assert.Empty(GlobalClass.XiaohaoList);
    }

    [Fact]
    public void PiecesOfOnePropAreTheShopsEntrySoTheMyPropsPageCountsThem()
    {
        var hall = NewHall();
        hall.ReceiveShopPropList(Pack(Prop(14, 8)));
        hall.ReceiveMyProps(Pack(Prop(14, 8), Prop(14, 8), Prop(99, 8)));
        Assert.Equal(3, GlobalClass.MyItemList.Count);
        // Equal entries (the page merges them with Contains and shows the count); a prop the shop doesn't list stays as sent.
        Assert.Equal(2, GlobalClass.MyItemList.Count(p => p.Equals(GlobalClass.EShopPropList[0])));
        Assert.Equal(99, GlobalClass.MyItemList[2].propID);
    }

    [Fact]
    public void WearingMovesAPropToThoseInUseAndTakingItOffKeepsItThereUnworn()
    {
        var hall = NewHall();
        hall.ReceiveShopPropList(Pack(Prop(18, 7)));
        hall.ReceiveMyProps(Pack(Prop(18, 7)));

        hall.UseItemResult(Pack(new MessageStruct.UseItem { propID = 18 }));
        Assert.Empty(GlobalClass.MyItemList);
        var worn = Assert.Single(GlobalClass.MyUsingItemList);
        Assert.Equal(1, worn.isEquip);
        Assert.NotEmpty(new string(worn.endTime).Trim('\0'));

        hall.CancelItemResult(Pack(new MessageStruct.CancelItem { propID = 18 }));
        Assert.Equal(0, Assert.Single(GlobalClass.MyUsingItemList).isEquip);

        // Wearing it again marks the entry in use as worn instead of adding another.
        hall.UseItemResult(Pack(new MessageStruct.UseItem { propID = 18 }));
        Assert.Equal(1, Assert.Single(GlobalClass.MyUsingItemList).isEquip);
    }

    [Fact]
    public void RefusedPurchasesAndPresentsSayWhyAndLetTheNextGo()
    {
        var hall = NewHall();
        hall.ReceiveShopPropList(Pack(Prop(31, 1, moneyProp: 0)));
        hall.Shop.IsShopClick = true;   // a purchase was sent

        hall.BuyItemResult(Pack(new MessageStruct.ShopResult { result = 2 }));
        Assert.False(hall.Shop.IsShopClick);
        // No prop chosen in the pay window: the 神奇币 text (a coin prop would name 游戏币).
        Assert.Contains(MessageBoxTexts(), t => t.Contains("对不起，您的账户余额不足，点击此处可以获得更多神奇币"));

        GlobalClass.MsgBox = new MessageDialog(100);
        hall.PresentItemResult(Pack(new MessageStruct.ShopResult { result = 4 }));
        Assert.Contains(MessageBoxTexts(), t => t == "赠送的账号不存在！");
    }

    [Fact]
    public void AFinishedTasksNoticeIsShownAndAnEmptyOneIsNot()
    {
        var hall = NewHall();
        hall.CompleatMisssionMessage(Pack(new MessageStruct.taskSystemTip { Content = DataParse.InitCharArray("【任务】完成20局".ToCharArray(), 512, ' ') }));
        Assert.Equal(1, GlobalClass.MsgBox.MessageCount);
        Assert.Contains(MessageBoxTexts(), t => t == "【任务】完成20局");

        GlobalClass.MsgBox = new MessageDialog(100);
        hall.CompleatMisssionMessage(Pack(new MessageStruct.taskSystemTip { Content = DataParse.InitCharArray(new char[0], 512, ' ') }));
        Assert.Equal(0, GlobalClass.MsgBox.MessageCount);
    }

    [Fact]
    public void TheMatchRankWindowListsTheRanksInOrderOnlyOnceThereAreAny()
    {
        EngineHost.Reset();
        LoadLoginResources();
        GlobalClass.RoomMatchRank.Clear();
        var go = new GameObject("game");
        go.SetActive(false);
        var game = go.AddComponent<GameParent>();
        var rank = new GameRank(game, (GUISkin)EngineHost.Blank(typeof(GUISkin), "skin"));

        GuiRecorder.BeginPass(); rank.ShowRank(); GuiRecorder.EndPass();
        Assert.DoesNotContain(GuiRecorder.LastPass, item => item.Kind == "Button");

        GlobalClass.RoomMatchRank.Add(new MessageStruct.MatchRank { nickName = Chars("甲", 32), WinMoney = 15000 });
        GlobalClass.RoomMatchRank.Add(new MessageStruct.MatchRank { nickName = Chars("乙", 32), WinMoney = 900 });
        GuiRecorder.BeginPass(); rank.ShowRank(); GuiRecorder.EndPass();
        // The rank button opens the window.
        GuiRecorder.Click("rank_button");
        GuiRecorder.BeginPass(); rank.ShowRank(); GuiRecorder.EndPass();
        GuiRecorder.BeginPass(); rank.ShowRank(); GuiRecorder.EndPass();
        var texts = GuiRecorder.LastPass.Select(item => item.Text ?? string.Empty).ToList();
        Assert.Contains("甲", texts);
        Assert.True(texts.IndexOf("甲") < texts.IndexOf("乙"));
        Assert.Contains("15,000", texts);
        Assert.Contains("1", texts);
        Assert.Contains("2", texts);
    }
    #endregion
}
