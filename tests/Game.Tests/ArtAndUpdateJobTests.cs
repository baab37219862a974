using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 16's jobs, each run by the player from the hall's start on its script: a Doudizhu bomb and rocket with their
/// cards (the effects' placeholder prefabs), a girl's hand props, an update of six large packages, the bankrupt effect.
/// </summary>
[Collection("Engine")]
public class ArtAndUpdateJobTests
{
    static string[] Children(string path) => GameObject.Find(path).transform.Cast<Transform>().Select(t => t.name).ToArray();

    [Fact]
    public void ABombAndARocketShowTheirCardsAndLeaveThemOnTheirSides()
    {
        var run = PlayerRun.Script("ddz-bomb.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.DoesNotContain("Exception", run.Output);
        // the three 5s and the rocket: the pair that can't beat the bomb sent nothing
        Assert.Equal(2, PlayerRun.Count(run.Output, "main=302 assistant=152"));
        Assert.Equal(new[] { "KingCarder1", "KingCarder2", "KingCarder3", "KingCarder4" }, Children("PaiParent/RightOutCardsParent").Where(n => n.StartsWith("King")));
        Assert.Equal(new[] { "RocketCarder1", "RocketCarder2" }, Children("PaiParent/SelfOutCardsParent").Where(n => n.StartsWith("Rocket")));
    }

    [Fact]
    public void AGirlWearsAndTakesOffARingAndABraceletButNotASecondBraceletInUse()
    {
        var run = PlayerRun.Script("hall-shop-girl.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.DoesNotContain("Exception", run.Output);
        // worn: the ring, the bracelet again (the spare bracelet was refused); taken off: the bracelet twice, the ring
        Assert.Equal(2, PlayerRun.Count(run.Output, "main=200 assistant=507"));
        Assert.Equal(3, PlayerRun.Count(run.Output, "main=200 assistant=513"));
        Assert.Empty(Children("ShopHand_hand_woman/ZuanJie_Woman"));
        Assert.Empty(Children("ShopHand_hand_woman/ShouLian_Woman"));
    }

    [Fact]
    public void AnUpdateOfSixLargePackagesInstallsAllSixInOrder()
    {
        // the packages (about 600 KB each, stored: they don't shrink) are made here, not kept in the repository
        string root = PlayerRun.RepoRoot, site = Path.Combine(root, "player", "scripts", "update-large", "files");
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
            var run = PlayerRun.Script("hall-update-large.txt");
            Assert.True(run.Code == 0, run.Output);
            Assert.DoesNotContain("Exception", run.Output);
            int[] saved = Enumerable.Range(2, 6).Select(v => run.Output.IndexOf("[log] UpdateVer" + v)).ToArray();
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

    [Fact]
    public void TheZeroKeySendsTheBankruptObjectToTheSeatsInTurnAndShakesTheirPanels()
    {
        var run = PlayerRun.Script("mjoker-bankrupt.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.DoesNotContain("Exception", run.Output);
        // one each: the second press within the second was ignored; each flew to its seat's mark
        Assert.Equal(new[] { "bankruptObj(Clone)" }, Children("PlayerThema0/CardPanel").Where(n => n.StartsWith("bankrupt")));
        Assert.Equal(new[] { "bankruptObj(Clone)" }, Children("PlayerThema1/CardPanel").Where(n => n.StartsWith("bankrupt")));
        Assert.Equal(new Vector3(0, -160, 0), GameObject.Find("PlayerThema0/CardPanel/bankruptObj(Clone)").transform.localPosition);
        Assert.Equal(new Vector3(160, -32, 0), GameObject.Find("PlayerThema1/CardPanel/bankruptObj(Clone)").transform.localPosition);
        // the second seat's panel is shaking now; a seat the effect never reached is still
        Assert.NotEqual(Vector3.zero, GameObject.Find("PlayerThema1").transform.localPosition);
        Assert.Equal(Vector3.one, GameObject.Find("PlayerThema2").transform.localScale);
    }
}
