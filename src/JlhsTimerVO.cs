/*
 * Controls the countdown display: a background, a number text and four seat arrows, each looked up
 * in the timer resource group. InitTimer must come first; it caches these objects, hides them and
 * fetches the SpriteText used by UpdateTimeCount. DisplayTimer shows the background and number,
 * while arrows are shown per seat through DisplayTimerPoint. The Move methods place the display at
 * fixed world positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// ui_timerCountdown prefab
/// </summary>
public class JlhsTimerVO : IDisposable
{
    private JlhsResource GameResource;

    private GameObject TimerCountVO;
    private GameObject TimerBackgroundVO;
    private List<GameObject> timerPoints;

    private SpriteText timeText;
    private bool isDisposed;

	public JlhsTimerVO(JlhsResource GameResource)
    {
        isDisposed = false;
        this.GameResource = GameResource;
        this.timerPoints = new List<GameObject>();
	}

    /// <summary>
    /// init timer prefab
    /// </summary>
    public void InitTimer() 
    {
        TimerCountVO = this.GameResource.ResourceInScenes.resTimeCountGroup["Timer_Count"];
        TimerBackgroundVO = this.GameResource.ResourceInScenes.resTimeCountGroup["Timer_Background"];

        // Makes repeated InitTimer calls leave exactly four arrows, so list index always equals
        // seat index 0 to 3.
        if (timerPoints == null)
            timerPoints = new List<GameObject>();
        if (timerPoints.Count > 0)
            timerPoints.Clear();

        for (int index = 0; index < 4; index++) 
        {
            timerPoints.Add(this.GameResource.ResourceInScenes.resTimeCountGroup[string.Format("Timer_Arrow{0}", index)]);
            timerPoints[index].active = false;
        }
        TimerBackgroundVO.active = false;
        TimerCountVO.active = false;
        // Fetched only on the first call; later calls keep the first component found.
        if (timeText == null)
            timeText = TimerCountVO.GetComponent<SpriteText>();
    }
    
    /// <summary>
    /// this method is export ,you can display timer by this method,at the game scenes .
    /// </summary>
    public void DisplayTimer() 
    {
        // Arrows are not shown here; use DisplayTimerPoint for the active seat.
        TimerBackgroundVO.active = true;
        TimerCountVO.active = true;
    }

    /// <summary>
    /// this method is export ,you can close timer
    /// </summary>
    public void HideTimer() 
    {
        this.TimerBackgroundVO.active = false;
        this.TimerCountVO.active = false;
        foreach (GameObject temp in timerPoints)
        {
            temp.active = false;
        }
    }

    public void UpdateTimeCount(int time) 
    {
        // Needs InitTimer first, otherwise timeText is null.
        this.timeText.Text = time.ToString();
    }

    public YbhsTimer TimerComponent 
    {
        // Looked up on every access; it is null when the object has no YbhsTimer component.
        get { return TimerCountVO.GetComponent<YbhsTimer>(); }
    }

    public void MoveDown() 
    {
        // All three placements keep the background at z -6.3 and the number at z -6.8, so their
        // depth order never changes.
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
        TimerBackgroundVO.transform.position = new Vector3(0.05f, 0f, -6.3f);
        TimerCountVO.transform.position = new Vector3(0.02f, 0f, -6.8f);
    }

    public void HideTimerPoint(int seatDirection) 
    {
        // Seats outside 0 to 3, such as -1 or 4, are ignored.
        if (seatDirection > -1 && seatDirection < 4)
        {
            this.timerPoints[seatDirection].active = false;
        }
    }

    public void DisplayTimerPoint(int seatDirection) 
    {
        if (seatDirection > -1 && seatDirection < 4)
        {
            this.timerPoints[seatDirection].active = true;
        }
    }

    #region dispose
    public bool IsDisposed 
    {
        get { return isDisposed; }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Drops references on either path, leaving the arrow list and the cached text in place.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            { }
            TimerCountVO = null;
            TimerBackgroundVO = null;
            GameResource = null;
        }

        isDisposed = true;
    }

    ~JlhsTimerVO() 
    {
        Dispose(false);
    }

    #endregion
}
