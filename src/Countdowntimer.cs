/*
 * Runs an on-screen countdown. BeginToCount starts it, and Update then recomputes the whole
 * seconds left from the start time on every frame and writes them to the "Count" sprite text. In
 * the last seconds Update also spawns a timeline effect and drives the shared timer sound on Main.
 * StopToCount ends the count early, and ShowOrHideTimeObject hides or restores the display without
 * stopping the clock. When counting stops, the next Update calls OnTimeStop once; BeginToCount
 * clears that delegate, so a handler must be assigned after BeginToCount.
 */
using UnityEngine;

public class Countdowntimer : MonoBehaviour
{
    bool begin;
    float _waitTime;
    /// <summary>
    /// Whole seconds still left, rounded up; the count ends once this drops below zero. It starts
    /// at 0, so before any count the idle branch of Update already clears the label and stops the
    /// sound each frame.
    /// </summary>
    int lefttime;
    float begin_time;
    GameObject CountTime;
    bool timeline;
    bool showTime;
    Vector3 TimeBeginPos;
    Vector3 TimeChangePos;
    GameObject timeline1;
    Main mainHand;
    /// <summary>
    /// Set once the final one-second clip has started, so it is not restarted on later frames;
    /// cleared whenever the timeline branch starts the sound.
    /// </summary>
    bool OnlyOneSecond;
    /// <summary>
    ///  倒计时时间线光
    /// </summary>
    public Vector3 timeVect;
    public float WaitTime
    {
        get
        {
            return _waitTime;
        }

        set
        {
            _waitTime = value;
        }
    }
    public delegate void TimeoutEvent();
    public TimeoutEvent OnTimeStop;

    public bool ShowTimeLine
    {
        set
        {
            timeline = value;
        }
    }

    public bool ShowTime
    {
        set
        {
            showTime = value;
        }
    }
    void Start()
    {
        // Start needs a main camera holding Main and an object named "Count"; Update and
        // BeginToCount use both without null checks.
        mainHand = Camera.mainCamera.GetComponent<Main>();
        CountTime = GameObject.Find("Count");
        mainHand.TimeSound.audio.clip = mainHand.Timer["daojishi1"] as AudioClip;
        mainHand.TimeSound.audio.loop = true;
        // This overwrites any timeVect set in the Inspector, so a different effect position has to
        // be assigned after Start.
        timeVect = new Vector3(5f, -3, 0);
        TimeBeginPos = new Vector3(8f, 3, -34.5f);
        TimeChangePos = Vector3.zero;
    }

    void Update()
    {
        if (begin)
        {
            if (lefttime >= 0)
            {
                // Example: with WaitTime 9 and begin_time 100, Time.time 100.2 gives ceil(8.8)=9,
                // 108.5 gives 1 and 109.3 gives 0; at 110.1 it gives -1, and the count ends on the
                // next frame.
                lefttime = (int)Mathf.Ceil(begin_time + WaitTime - Time.time);
                if (showTime && lefttime > 0)
                {
                    // With WaitTime set to 9 by BeginToCount every shown value is below 10, so the
                    // label sits 0.5 to the right of the position passed to BeginToCount.
                    if (lefttime < 10)
                    {
                        TimeChangePos.x = TimeBeginPos.x + 0.5f;
                        TimeChangePos.y = TimeBeginPos.y;
                        TimeChangePos.z = TimeBeginPos.z;
                        CountTime.transform.position = TimeChangePos;
                    }
                    CountTime.GetComponent<SpriteText>().Text = lefttime.ToString();
                }
            }
            else
            {
                begin = false;
            }

            if (lefttime <= 5)
            {
                if (timeline)
                {
                    if (timeline1 == null)
                    {
                        timeline1 = (GameObject)Instantiate(mainHand.Timeline1, timeVect, Quaternion.identity);
                    }
                    // Clearing timeline limits the effect and the sound start to once per count,
                    // also when the effect is still there from before.
                    timeline = false;
                    // Plays the looping clip chosen in BeginToCount. ShowOrHideTimeObject(true)
                    // sets timeline again, so showing the timer within the last five seconds
                    // restarts this sound and re-arms the one-second clip.
                    mainHand.TimeSound.audio.Play();
                    OnlyOneSecond = false;
                }
                if (lefttime <= 1)
                {
                    if (OnlyOneSecond == false)
                    {
                        // At one second left the looping clip is swapped for a single non-looping
                        // play of the other clip.
                        mainHand.TimeSound.audio.clip = mainHand.Timer["daojishi1"] as AudioClip;
                        mainHand.TimeSound.audio.Play();
                        mainHand.TimeSound.audio.loop = false;
                        OnlyOneSecond = true;
                    }
                    if (lefttime <= 0)
                    {
                        Destroy(timeline1);
                    }
                }
            }
        }
        else
        {
            // After the count ends, OnTimeStop is called once and then cleared.
            if (OnTimeStop != null)
            {
                TimeoutEvent handler = OnTimeStop;
                OnTimeStop = null;
                handler();
            }
            // Runs on every idle frame, not once, so while lefttime is 0 or below the label stays
            // empty and the sound stays stopped.
            if (lefttime <= 0)
            {
                CountTime.GetComponent<SpriteText>().Text = string.Empty;
                Destroy(timeline1);
                mainHand.TimeSound.audio.Stop();
                mainHand.TimeSound.audio.loop = false;
            }
        }
    }

    public void BeginToCount(Vector3 vect)
    {
        // Drops any handler left from a previous count so it cannot fire for this one.
        OnTimeStop = null;
        begin = true;
        // Any value of 0 or above works here, because Update replaces it on the first frame; it
        // only has to pass the lefttime >= 0 test.
        lefttime = 5;
        WaitTime = 9f;
        begin_time = Time.time;
        timeline = true;
        showTime = true;
        CountTime.transform.position = vect;
        // Saved so Update can shift the label from this base point once the count is under 10.
        TimeBeginPos = vect;
        mainHand.TimeSound.audio.clip = mainHand.Timer["daojishi4"] as AudioClip;
        mainHand.TimeSound.audio.loop = true;
        // An effect left from an earlier count is reactivated rather than recreated, since Update
        // only instantiates when the field is null.
        if (timeline1 != null)
        {
            timeline1.SetActiveRecursively(true);
        }
    }

    public void BeginToCount()
    {
        BeginToCount(new Vector3(8f, 3, -34.5f));
    }

    public void StopToCount()
    {
        // OnTimeStop fires on the next Update through the idle branch, and lefttime 0 makes that
        // branch also clear the label.
        begin = false;
        mainHand.TimeSound.audio.Stop();
        lefttime = 0;
        if (timeline1 != null)
        {
            Destroy(timeline1);
        }
    }
    //关闭或者显示倒计时
    public void ShowOrHideTimeObject(bool show)
    {
        if (show)
        {
            showTime = true;
            timeline = true;
            if (timeline1 != null)
            {
                timeline1.SetActiveRecursively(true);
            }
            if (CountTime != null)
            {
                CountTime.active = true;
            }
        }
        else
        {
            mainHand.TimeSound.audio.Stop();
            showTime = false;
            timeline = false;
            if (timeline1 != null)
            {
                timeline1.SetActiveRecursively(false);
            }
            if (CountTime != null)
            {
                CountTime.active = false;
            }
        }
    }
}
