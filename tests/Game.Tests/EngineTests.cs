using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// What the jobs rest on in the engine stand-in: coroutine timing through WaitForSeconds and LoadLevel switching
// scenes at the end of a frame, both driven by EngineHost.Frame() as the player drives them.
[Collection("Engine")]
public class EngineTests
{
    public static readonly List<string> Events = new List<string>();

    public class WaitingScript : MonoBehaviour
    {
        IEnumerator Start()
        {
            Events.Add("start " + Time.time.ToString("0.00"));
            yield return new WaitForSeconds(0.5f);
            Events.Add("resumed " + Time.time.ToString("0.00"));
        }
    }

    public class LoadingScript : MonoBehaviour
    {
        void Update()
        {
            Events.Add("update " + Application.loadedLevelName);
            Application.LoadLevel("Second");
        }
    }

    public class SecondScript : MonoBehaviour
    {
        void Start() => Events.Add("second start");
    }

    [Fact]
    public void WaitForSecondsResumesOnceThatMuchGameTimeHasPassed()
    {
        EngineHost.Reset();
        Events.Clear();
        EngineHost.DeltaTime = 0.1f;
        try
        {
            EngineHost.Scenes["First"] = () => new GameObject("w").AddComponent<WaitingScript>();
            EngineHost.LoadScene("First");

            for (int i = 0; i < 4; i++) EngineHost.Frame();
            Assert.Equal(new[] { "start 0.10" }, Events);      // 0.4 s: still waiting

            for (int i = 0; i < 3; i++) EngineHost.Frame();
            Assert.Equal(new[] { "start 0.10", "resumed 0.60" }, Events);
        }
        finally { EngineHost.DeltaTime = 0.05f; }
    }

    [Fact]
    public void LoadLevelSwitchesSceneAtTheEndOfTheFrame()
    {
        EngineHost.Reset();
        Events.Clear();
        EngineHost.Scenes["First"] = () => new GameObject("l").AddComponent<LoadingScript>();
        EngineHost.Scenes["Second"] = () => new GameObject("s").AddComponent<SecondScript>();
        EngineHost.LoadScene("First");

        EngineHost.Frame();
        Assert.Equal("Second", EngineHost.CurrentScene);
        Assert.Null(GameObject.Find("l"));                  // the first scene's objects are gone
        Assert.NotNull(GameObject.Find("s"));
        Assert.Equal(new[] { "update First" }, Events);

        EngineHost.Frame();
        Assert.Equal(new[] { "update First", "second start" }, Events);
    }
}
