using UnityEngine;
using Xunit;
using static PlayerRun;

/// <summary>The 延边红十 (YbhsMain) jobs, each run from the hall on its player script.</summary>
[Collection("Engine")]
public class YbhsJobTests
{
    [Fact]
    public void SeatedTheRolesAreShownARoleIsChosenAndTheHandIsDealt()
    {
        var log = Script("ybhs-deal.txt");
        Assert.Contains("玩家手牌：103,203,105,206,309,108,208,409,310,111,412,113,214;", log);
        // refused: the head of a role another player holds takes no click - only role 2 is asked for
        Assert.Equal(1, Sent(log, 302, 130));
    }

    [Fact]
    public void BidPassLiangShownThenDing()
    {
        var log = Script("ybhs-bid.txt");
        Assert.Equal(1, Sent(log, 302, 125));
        Assert.Equal(1, Sent(log, 302, 114));
        // refused: no liang out of turn, no surrender for a player who is not on the liang side
        Assert.Equal(0, Sent(log, 302, 106));
        Assert.Equal(0, Sent(log, 302, 112));
    }

    [Fact]
    public void ChatFromAStrangerShownAndAPassBeforeTheTimeoutIsSentOnce()
    {
        var log = Script("ybhs-stranger-pass.txt");
        // the bid's pass and the ding phase's pass; the countdown running out after it sends no third
        Assert.Equal(2, Sent(log, 302, 125));
    }

    [Fact]
    public void JiuSentWithACannonAndTheLiangSideSurrenders()
    {
        var log = Script("ybhs-jiu-surrender.txt");
        // refused: the pair of fives is no jiu - only the cannon is sent
        Assert.Equal(1, Sent(log, 302, 108));
        Assert.Contains("body=16 bytes: 31 30 35 2C 32 30 35 2C 33 30 35 2C 20 20 20 20", log);
        Assert.Equal(2, Count(log, "OnResponseGetQiuCardResult"));
        // the second round: a pass in the bid, then the surrender
        Assert.Equal(1, Sent(log, 302, 125));
        Assert.Equal(1, Sent(log, 302, 112));
        Assert.Equal(0, Sent(log, 302, 114));
    }

    [Fact]
    public void PlayRoundsAnIllegalPlayIsRefusedAndTrusteeTakesOver()
    {
        var log = Script("ybhs-play.txt");
        // the two pairs, the timed-out single, the cha and the gou; the three-and-eight is refused on the client,
        // and the cha button of a player holding one six only is not there to send anything
        Assert.Equal(5, Sent(log, 302, 117));
        Assert.Contains("客户端请求出牌---309,409,", log);
        Assert.Contains("客户端请求出牌---206,", log);
    }

    [Fact]
    public void ADisabledButtonShowsItsGreyCell()
    {
        var log = Script("ybhs-grey-button.txt");
        Vector2 cell = GameObject.Find("Button_Buchu_Gray").renderer.material.GetTextureOffset("_MainTex");
        Assert.Equal(0.75f, cell.x);
        Assert.Equal(0.875f, cell.y);
        Assert.Equal(0, Count(log, "main=302 assistant=135 "));
    }

    [Fact]
    public void CheckOutFrameScoresThenReadyForTheNextRoundAndLeave()
    {
        var log = Script("ybhs-settle.txt");
        Assert.Contains("OnResponseGetSquare", log);
        Assert.Equal(1, Sent(log, 301, 54));
        Assert.Equal(1, Sent(log, 301, 53));
        Assert.Contains("桌子消息：LeaveDeskResult", log);
    }
}
