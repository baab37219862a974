/*
 * Manages the turn timer display: a background, a counter whose SpriteText shows the time, and
 * four arrows for seat directions 0 to 3. InitTimer looks these up in resTimeCountGroup and hides
 * them. DisplayTimer and HideTimer toggle the background and counter, and HideTimer also hides
 * every arrow. The Move methods place the pair at fixed world positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器对象
/// </summary>
public class YbhsTimerVO : IDisposable
{
    private YbhsResource GameResource;
    private GameObject TimerCountVO;
    private GameObject TimerBackgroundVO;
    private List<GameObject> timerPoints;
    private SpriteText timeText;
    private bool isDisposed;

    public YbhsTimerVO(YbhsResource GameResource)
    {
        isDisposed = false;
        this.GameResource = GameResource;
        this.timerPoints = new List<GameObject>();
    }

    /// <summary>
    /// 初始化计时器的对象
    /// </summary>
    public void InitTimer()
    {
        TimerCountVO = GameResource.ResourceInScenes.resTimeCountGroup["Timer_Count"];
        TimerBackgroundVO = GameResource.ResourceInScenes.resTimeCountGroup["Timer_Background"];

        // Re-running InitTimer rebuilds the arrow list instead of appending, so index i is always
        // Timer_Arrow{i}.
        if (timerPoints == null)
        {
            timerPoints = new List<GameObject>();
        }
        if (timerPoints.Count > 0)
        {
            timerPoints.Clear();
        }

        for (int i = 0; i < 4; i++)
        {
            timerPoints.Add(GameResource.ResourceInScenes.resTimeCountGroup[string.Format("Timer_Arrow{0}", i)]);
            timerPoints[i].active = false;
        }

        TimerBackgroundVO.active = false;
        TimerCountVO.active = false;

        // The SpriteText is cached on the first call; later calls keep the component found then.
        if (timeText == null)
        {
            timeText = TimerCountVO.GetComponent<SpriteText>();
        }
    }

    public void DisplayTimer()
    {
        TimerBackgroundVO.active = true;
        TimerCountVO.active = true;
    }

    public void HideTimer()
    {
        TimerBackgroundVO.active = false;
        TimerCountVO.active = false;
        foreach (GameObject timerPoint in timerPoints)
        {
            timerPoint.active = false;
        }
    }

    /// <summary>
    /// Writes through the cached SpriteText, so InitTimer must have run first.
    /// </summary>
    public void UpdateTimeCount(int time)
    {
        timeText.Text = time.ToString();
    }


    /// <summary>
    /// Looks up the YbhsTimer component on every access rather than caching it.
    /// </summary>
    public YbhsTimer TimerComponent
    {
        get
        {
            return TimerCountVO.GetComponent<YbhsTimer>();
        }
    }

    /// <summary>
    /// In all three layouts the counter sits 0.5 lower in z than the background (-6.8 against
    /// -6.3).
    /// </summary>
    public void MoveDown()
    {
        TimerBackgroundVO.transform.position = new Vector3(0.1f, -0.52f, -6.3f);
        TimerCountVO.transform.position = new Vector3(0.05f, -0.452f, -6.8f);
    }

    public void MoveRightDown()
    {
        TimerBackgroundVO.transform.position = new Vector3(0.68f, -1.05f, -6.3f);
        TimerCountVO.transform.position = new Vector3(0.565f, -0.905f, -6.8f);
    }

    public void MoveToCenter()
    {
        TimerBackgroundVO.transform.position = new Vector3(0.05f, 0, -6.3f);
        TimerCountVO.transform.position = new Vector3(0.02f, 0, -6.8f);
    }

    /// <summary>
    /// Seat directions outside 0 to 3 are ignored rather than indexing the list.
    /// </summary>
    public void HideTimerPoint(Int32 seatDirection)
    {
        if ((seatDirection > -1) && (seatDirection < 4))
        {
            timerPoints[seatDirection].active = false;
        }
    }

    public void HideAllTimerPoint()
    {
        for (int i = 0; i < 4; i++)
        {
            timerPoints[i].active = false;
        }
    }

    public void DisplayTimerPoint(Int32 seatDirection)
    {
        if ((seatDirection > -1) && (seatDirection < 4))
        {
            timerPoints[seatDirection].active = true;
        }
    }

    #region IDisposable 成员
    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Diposing)
    {
        // Clears only the counter, background and resource references; both disposal paths do the
        // same.
        if (!isDisposed)
        {
            TimerCountVO = null;
            TimerBackgroundVO = null;
            GameResource = null;
        }
        isDisposed = true;
    }

    ~YbhsTimerVO()
    {
        Dispose(false);
    }
    #endregion
}
