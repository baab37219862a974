/*
 * Counts down nine seconds for one seat with a ticking sound. BeginToCount stamps the start time;
 * Update turns the time left into whole seconds on the Count text and changes the sound in the
 * last five. Once the value goes negative, or after StopToCount, the next idle frame fires
 * OnTimeStop once and clears text and sound. Start must run first, as it finds Count and the
 * YBHT_Main holding the sound.
 */
using UnityEngine;

public class HTCountdowntimer : MonoBehaviour
{
    private bool begin;
    private float _waitTime;
    /// <summary>
    /// Whole seconds left, the ceiling of the time remaining; only a negative value makes Update
    /// end the count.
    /// </summary>
    private int lefttime = 0;
    private float begin_time;
    private GameObject CountTime;
    private bool timeline = false;
    private bool showTime = false;
    private Vector3 TimeBeginPos;
    private Vector3 TimeChangePos;
    private GameObject timeline1;
    private YBHT_Main mainHand;
    private bool OnlyOneSecond;
    public Vector3 timeVect;
    public int index = -1;
    public float WaitTime
    {
        set { _waitTime = value; }
        get { return _waitTime; }
    }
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
    public delegate void TimeoutEvent();
    /// <summary>
    /// Fired by the first idle Update after a count ends; BeginToCount clears it, so assign it
    /// after starting the count.
    /// </summary>
    public TimeoutEvent OnTimeStop;
    void Start()
    {
        mainHand = GameObject.Find("Camera").GetComponent<YBHT_Main>();
        CountTime = GameObject.Find("Count");
        mainHand.Sound_daojishi.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["daojishi1"] as AudioClip;
        mainHand.Sound_daojishi.audio.loop = true;
        timeVect = new Vector3(5, -3, 0);
        TimeBeginPos = new Vector3(8.0f, 3.0f, -34.5f);
        TimeChangePos = Vector3.zero;
    }

    void Update()
    {
        if (begin)
        {
            if (lefttime >= 0)
            {
                // With WaitTime 9 started at t=100, t=104.5 gives ceil(4.5)=5, t=108.3 gives 1,
                // and from t=110 the value is negative, so the next frame ends the count.
                lefttime = (int)Mathf.Ceil(begin_time + WaitTime - Time.time);
                if(showTime&&lefttime>0)
                    CountTime.GetComponent<SpriteText>().Text = lefttime.ToString();
            }
            else
            {
                begin = false;
            }
            if (lefttime <= 5)
            {
                if (timeline)
                {
                    // While timeline1 is null this clears timeline on the first frame here, so
                    // Play is called on that frame only.
                    if (timeline1 == null)
                    {
                        timeline = false;
                    }
                    mainHand.Sound_daojishi.audio.Play();
                    OnlyOneSecond = false;
                }
                if (lefttime <= 1)
                {
                    if (!OnlyOneSecond)
                    {
                        mainHand.Sound_daojishi.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["daojishi1"] as AudioClip;
                        mainHand.Sound_daojishi.audio.Play();
                        mainHand.Sound_daojishi.audio.loop = false;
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
                // Clearing before the call keeps any new OnTimeStop the handler assigns instead of
                // wiping it.
                TimeoutEvent handler = OnTimeStop;
                OnTimeStop = null;
                handler();
            }
            // Runs on every idle frame with lefttime at or below zero, including before any count,
            // so the sound is stopped on each such frame.
            if (lefttime <= 0)
            {
                CountTime.GetComponent<SpriteText>().Text = string.Empty;
                Destroy(timeline1);
                mainHand.Sound_daojishi.audio.Stop();
                mainHand.Sound_daojishi.audio.loop = false;
            }
        }
    }
    public void BeginToCount(Vector3 vect)
    {
        OnTimeStop = null;
        begin = true;
        // Any non-negative start works: it only lets the first Update take the recompute branch,
        // which overwrites it.
        lefttime = 5;
        WaitTime = 9;
        begin_time = Time.time;
        timeline = true;
        showTime = true;
        if(index==0)
        {
            CountTime.transform.localPosition = new Vector3(164.14f, -108.4f, -15f);
        }
        if (index == 1)
        {
            CountTime.transform.localPosition = new Vector3(164.14f, 191.35f, -15f);
        }
        if (index == 2)
        {
            CountTime.transform.localPosition = new Vector3(67.8f, 17.1f, -15f);
        }
        mainHand.Sound_daojishi.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["daojishi4"] as AudioClip;
        mainHand.Sound_daojishi.audio.loop = true;
    }

    public void BeginToCount()
    {
        BeginToCount(new Vector3(8.0f, 3.0f, -34.5f));
    }
    /// <summary>
    /// lefttime 0 sends the next Update down the idle cleanup path, firing OnTimeStop if one was
    /// assigned.
    /// </summary>
    public void StopToCount()
    {
        begin = false;
        mainHand.Sound_daojishi.audio.Stop();
        lefttime = 0;
    }
    public void ShowOrHideTimeObject(bool show)
    {
        if (show)
        {
            showTime = true;
            timeline = true;
            if (timeline1 != null) timeline1.SetActiveRecursively(true);
            if (CountTime != null) CountTime.active = true;
        }
        else
        {
            mainHand.Sound_daojishi.audio.Stop();
            showTime = false;
            timeline = false;
            if (timeline1 != null) timeline1.SetActiveRecursively(false);
            if (CountTime != null) CountTime.active = false;
        }
    }
}
