using Xunit;

[Collection("Engine")]
public class LoginJobTests
{
    [Fact]
    public void LoggingInShowsThePlayersNameAndMoneyFromTheServer()
    {
        var run = PlayerRun.Script("login.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("login zone=GameHall name=tester", run.Output);
        Assert.Contains("进入大厅：测试者 金币：12345", run.Output);
    }
}
