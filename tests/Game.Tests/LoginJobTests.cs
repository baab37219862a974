using Xunit;

[Collection("Engine")]
public class LoginJobTests
{
    [Fact]
    public void TheHallStartsOnTheLoginWindowAndLoggingInShowsThePlayersNameAndMoneyFromTheServer()
    {
        var run = PlayerRun.Script("login.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("login zone=GameHall name=tester pwd=" + DataParse.Encrypt("secret"), run.Output);
        Assert.Contains("进入大厅：测试者 金币：12345", run.Output);
    }

    [Fact]
    public void AnEmptyNameOrPasswordSendsNothingAndNoServerShowsTheConnectionTip()
    {
        var run = PlayerRun.Script("login-mistakes.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.DoesNotContain("login zone=", run.Output);
    }

    [Fact]
    public void ARememberedLoginFillsTheFieldsAtTheNextStart()
    {
        string prefs = System.IO.Path.GetTempFileName();
        var first = PlayerRun.Script("login-remember.txt", prefs);
        Assert.True(first.Code == 0, first.Output);
        var next = PlayerRun.Script("login-remembered.txt", prefs);
        Assert.True(next.Code == 0, next.Output);
    }
}
