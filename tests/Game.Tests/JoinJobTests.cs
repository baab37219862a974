using UnityEngine;
using Xunit;

/// <summary>The jobs of issue 15 (joins left open), each run from the hall on its player script.</summary>
[Collection("Engine")]
public class JoinJobTests
{
    [Fact]
    public void ALoginTheServerRefusesCanBeTriedAgain()
    {
        var run = PlayerRun.Script("login-retry.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Equal(2, PlayerRun.Count(run.Output, "login zone=GameHall name=wanderer"));
    }

    [Fact]
    public void HeartbeatsGoOutAndASilentRoomServerIsDropped()
    {
        var run = PlayerRun.Script("hall-heartbeat.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.True(PlayerRun.Count(run.Output, "main=200 assistant=227 ") >= 3, run.Output);
        Assert.Contains("[sent] disconnect", run.Output);
    }

    [Fact]
    public void OkOnATipBoxClosesThePayWindowAndQuitsWhenKicked()
    {
        var run = PlayerRun.Script("hall-tip-ok.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Equal(1, PlayerRun.Count(run.Output, "main=200 assistant=503 "));
        Assert.Contains("Application.Quit", run.Output);
    }

    [Fact]
    public void TheHallAndRoomPagesShowTheLinksAndTheToolBar()
    {
        var run = PlayerRun.Script("hall-header-toolbar.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("Application.OpenURL http://127.0.0.1/User/Login.aspx?uid=52&", run.Output);
        Assert.DoesNotContain("connect 127.0.0.1:9545", run.Output);
    }

    [Fact]
    public void QuickChatListsThePhrasesOfTheSettingsAndSendsOne()
    {
        var ybmj = PlayerRun.Script("ybmj-quickchat.txt");
        Assert.True(ybmj.Code == 0, ybmj.Output);
        Assert.Equal(1, PlayerRun.Count(ybmj.Output, "main=301 assistant=41 "));
        var dzmj = PlayerRun.Script("dzmj-quickchat.txt");
        Assert.True(dzmj.Code == 0, dzmj.Output);
        Assert.DoesNotContain("[exception]", ybmj.Output + dzmj.Output);
    }

    [Fact]
    public void ADisabledButtonShowsItsGreyCell()
    {
        var run = PlayerRun.Script("ybhs-grey-button.txt");
        Assert.True(run.Code == 0, run.Output);
        Vector2 cell = GameObject.Find("Button_Buchu_Gray").renderer.material.GetTextureOffset("_MainTex");
        Assert.Equal(0.75f, cell.x);
        Assert.Equal(0.875f, cell.y);
        Assert.Equal(0, PlayerRun.Count(run.Output, "main=302 assistant=135 "));
    }
}
