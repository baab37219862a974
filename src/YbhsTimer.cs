/*
 * Runs a countdown started by StartTiming. While isStart is set, Update recomputes the whole
 * seconds left from Time.time each frame and raises OnTimerUpEvent every frame before expiry. On
 * reaching zero it clears isStart and raises OnAutoStopTimerEvent. StopTiming ends the countdown
 * early and raises OnStopTimerEvent instead.
 */
using UnityEngine;

public class YbhsTimer : MonoBehaviour
{
	//开始时间
	private float startTime;
	//间隔
	private float interval;
	//总时间
	private float totalTime;
	//剩余时间
	private int leftTime;
	//判断是否开始计时
	private bool isStart;

//	开始计时的事件
	public event EventHandler OnStartTimerEvent;

	//计时进行中的事件
	public event EventHandler OnTimerUpEvent;

	//自动调用提示方法的事件
	public event EventHandler OnAutoStopTimerEvent;

	//停止计时的事件
	public event EventHandler OnStopTimerEvent;
	//计时器初始化
	void Awake()
	{
		startTime = 0;
		interval = 1;
		totalTime = 10;
		// -1 marks that no countdown has run yet; totalTime defaults to 10 seconds.
		leftTime = -1;
	}
	
	void Update ()
	{
		if(isStart)
		{
			// Ceil rounds up, so LeftTime reaches 0 only once the time is fully used. For example,
			// start 2.0, total 10 and now 5.3 give ceil(6.7) = 7.
			leftTime = (int)Mathf.Ceil(startTime + totalTime - Time.time);	
			
			if(startTime + totalTime - Time.time > 0 && OnTimerUpEvent != null)
			{
				OnTimerUpEvent();
			}

			if(leftTime <= 0)
			{
				isStart = false;
				if(OnAutoStopTimerEvent != null)
				{
					OnAutoStopTimerEvent();
				}
			}
		}
	}
	//开始计时
	public void StartTiming()
	{
		isStart = true;
		startTime = Time.time;

		if(OnStartTimerEvent != null)
		{
			OnStartTimerEvent();
		}
	}

	//停止计时
	public void StopTiming()
	{
		isStart = false;

		if(OnStopTimerEvent != null)
		{
			OnStopTimerEvent();
		}
	}

	//移除所有事件
	public void RemoveEvent()
	{
		if(OnStartTimerEvent != null)
		{
			OnStartTimerEvent = null;
		}

		if (OnStopTimerEvent != null) 
		{
			OnStopTimerEvent = null;
		}

		if(OnTimerUpEvent != null)
		{
			OnTimerUpEvent = null;
		}

		if(OnAutoStopTimerEvent != null)
		{
			OnAutoStopTimerEvent = null;
		}

	}

	public float TotalTime
	{
		get{ return totalTime; }
		set{ totalTime = value; }
	}
	
	public float Interval
	{
		get{ return interval; }
		set{ interval = value; }
	}
	
	public int LeftTime
	{
		get{ return leftTime; }
	}
	
	public bool IsStart
	{
		get{ return isStart; }
		set{ isStart = value; }
	}
	
	public delegate void EventHandler();
}
