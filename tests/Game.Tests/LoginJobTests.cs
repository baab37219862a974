/*
 * Runs the player's login scripts from a fresh start and checks the printed log for the encrypted
 * login request, the hall's greeting, no request on empty fields, and a retry after a refusal.
 */
using Xunit;

[Collection("Engine")]
public class LoginJobTests
{
    [Fact]
    public void TheHallStartsOnTheLoginWindowAndLoggingInShowsThePlayersNameAndMoneyFromTheServer()
    {
        var log = PlayerRun.Script("login.txt");
        // The expected request is built with the same Encrypt call, so the password is only ever
        // matched in its encrypted form.
        Assert.Contains("login zone=GameHall name=tester pwd=" + DataParse.Encrypt("secret"), log);
        Assert.Contains("进入大厅：测试者 金币：12345", log);
    }

    [Fact]
    public void AnEmptyNameOrPasswordSendsNothingAndNoServerShowsTheConnectionTip()
    {
        var log = PlayerRun.Script("login-mistakes.txt");
        Assert.DoesNotContain("login zone=", log);
    }

    [Fact]
    public void ALoginTheServerRefusesCanBeTriedAgain()
    {
        var log = PlayerRun.Script("login-retry.txt");
        Assert.Equal(2, PlayerRun.Count(log, "login zone=GameHall name=wanderer"));
    }

    [Fact]
    public void ARememberedLoginFillsTheFieldsAtTheNextStart()
    {
        string prefs = System.IO.Path.GetTempFileName();
        // Both runs share one prefs file, so the second script's expect lines check what the first
        // run remembered.
        PlayerRun.Script("login-remember.txt", prefs);
        PlayerRun.Script("login-remembered.txt", prefs);
    }
}
