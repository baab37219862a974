using Xunit;

/// <summary>The MagicJoker jobs (issue 12), each run by the player from the hall's start on its script.</summary>
[Collection("Engine")]
public class MagicJokerJobTests
{
    [Fact]
    public void TheGameSceneJoinsTheDesksRoomAndShowsThePlayersAsTheyAreAdded()
    {
        var run = PlayerRun.Script("mjoker-join.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("login zone=127.0.0.1:9461 name=tester", run.Output);
        Assert.Contains("joinRoom id=1 name=Room0", run.Output);
        Assert.Contains("xt ext=Room0 cmd=up type=xml", run.Output);
    }

    [Fact]
    public void ARoundSendsThePlayersChoicesAndRefusesTheOnesThatAreNoPlay()
    {
        var run = PlayerRun.Script("mjoker-round.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("cmd=urvc type=xml params={ucd=1:12@2:12}", run.Output);
        // 12 + 11 (no pair) and 13 + 9 + 3 (neither bomb nor run) never reach the server
        Assert.DoesNotContain("cmd=urvc type=xml params={ucd=1:11@", run.Output);
        Assert.DoesNotContain("params={ucd=4:3@1:9@3:13}", run.Output);
    }

    [Fact]
    public void TheResultWindowShowsTheWinningsThenChatContinueAndBackToTheRoom()
    {
        var run = PlayerRun.Script("mjoker-result.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("MatchResultCount : 3", run.Output);
        Assert.Contains("发送游戏公聊-------------：好牌！", run.Output);
        Assert.Contains("cmd=lr type=xml params={uid=7}", run.Output);
    }
}
