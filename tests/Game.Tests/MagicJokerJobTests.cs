using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The MagicJoker jobs, each run by the player from the hall's start on its script.</summary>
[Collection("Engine")]
public class MagicJokerJobTests
{
    [Fact]
    public void TheGameSceneJoinsTheDesksRoomAndShowsThePlayersAsTheyAreAdded()
    {
        var log = PlayerRun.Script("mjoker-join.txt");
        Assert.Contains("login zone=127.0.0.1:9461 name=tester", log);
        Assert.Contains("joinRoom id=1 name=Room0", log);
        Assert.Contains("xt ext=Room0 cmd=up type=xml", log);
    }

    [Fact]
    public void ARoundSendsThePlayersChoicesAndRefusesTheOnesThatAreNoPlay()
    {
        var log = PlayerRun.Script("mjoker-round.txt");
        Assert.Contains("cmd=urvc type=xml params={ucd=1:12@2:12}", log);
        // 12 + 11 (no pair) and 13 + 9 + 3 (neither bomb nor run) never reach the server
        Assert.DoesNotContain("cmd=urvc type=xml params={ucd=1:11@", log);
        Assert.DoesNotContain("params={ucd=4:3@1:9@3:13}", log);
    }

    [Fact]
    public void TheZeroKeySendsTheBankruptObjectToTheSeatsInTurnAndShakesTheirPanels()
    {
        PlayerRun.Script("mjoker-bankrupt.txt");
        // one each: the second press within the second was ignored; each flew to its seat's mark
        Assert.Equal(new[] { "bankruptObj(Clone)" }, PlayerRun.Children("PlayerThema0/CardPanel").Where(n => n.StartsWith("bankrupt")));
        Assert.Equal(new[] { "bankruptObj(Clone)" }, PlayerRun.Children("PlayerThema1/CardPanel").Where(n => n.StartsWith("bankrupt")));
        Assert.Equal(new Vector3(0, -160, 0), GameObject.Find("PlayerThema0/CardPanel/bankruptObj(Clone)").transform.localPosition);
        Assert.Equal(new Vector3(160, -32, 0), GameObject.Find("PlayerThema1/CardPanel/bankruptObj(Clone)").transform.localPosition);
        // the second seat's panel is shaking now; a seat the effect never reached is still
        Assert.NotEqual(Vector3.zero, GameObject.Find("PlayerThema1").transform.localPosition);
        Assert.Equal(Vector3.one, GameObject.Find("PlayerThema2").transform.localScale);
    }

    [Fact]
    public void TheResultWindowShowsTheWinningsThenChatContinueAndBackToTheRoom()
    {
        var log = PlayerRun.Script("mjoker-result.txt");
        Assert.Contains("MatchResultCount : 3", log);
        Assert.Contains("发送游戏公聊-------------：好牌！", log);
        Assert.Contains("cmd=lr type=xml params={uid=7}", log);
    }
}
