/*
 * Counts down a short alarm on the table for the Dzmj_Main found on the main camera. BeginToCount
 * records the start time and a 9-second wait. Update then recomputes the whole seconds left on
 * each frame and shows them on the "Count" SpriteText. At 5 or fewer it spawns the Timeline1 ring
 * and starts the alarm, and at 1 it swaps to a single play of daojishi1. When the count runs out
 * or StopToCount runs, a later Update fires OnTimeStop and clears the text, ring and sound.
 */
using UnityEngine;
public class DZMJ_Countdowntimer : MonoBehaviour {

    private bool begin;
    private float _waitTime;
	private int lefttime;	
	private float begin_time;
    GameObject CountTime;
	bool timeline;//时钟光圈
	bool showTime;//显示剩余时间数字
	Vector3 TimeBeginPos;
	Vector3 TimeChangePos;
	GameObject timeline1;
	Dzmj_Main mainHand;
	bool OnlyOneSecond;
    public Vector3 timeVect;
    void Start()
    {
		mainHand = Camera.mainCamera.GetComponent< Dzmj_Main >();
        CountTime=GameObject.Find("Count");
		mainHand.TimeSound.audio.clip =mainHand.Timer["daojishi1"];
		mainHand.TimeSound.audio.loop = true;
        timeVect = new Vector3(5f, -3f, 0);
        TimeBeginPos=new Vector3(8f,3,-34.5f);
		TimeChangePos=Vector3.zero;
    }
	
    public float WaitTime
    {
        get { return _waitTime; }
        set { _waitTime = value; }
    }

	public bool ShowTimeLine
	{
		set{timeline = value;}
	}
	
	public bool ShowTime
	{
		set{showTime=value;}
	}
	
    public delegate void TimeoutEvent();

    public TimeoutEvent OnTimeStop = null;

    void Update()
    {
        if (begin)
        {
            // This test sees the value from the previous frame, so lefttime must go negative
            // before begin turns false. With WaitTime 9 and begin_time 100, Ceil gives 0 up to
            // 109.99 and -1 from 110, so counting stops about one second after zero.
            if (lefttime >= 0)
            {
                lefttime = (int)Mathf.Ceil(begin_time + WaitTime - Time.time );
				if(showTime && lefttime> 0)
				{
					if(lefttime<10)
					{
				    TimeChangePos.x=TimeBeginPos.x+0.5f;
				    TimeChangePos.y=TimeBeginPos.y;
				    TimeChangePos.z=TimeBeginPos.z;
				    CountTime.transform.position=TimeChangePos;
					}
					CountTime.GetComponent< SpriteText >().Text =lefttime.ToString();
				}
            }
            else
                begin = false;
			if(lefttime<=5)
			{
				if(timeline)
				{
						if (timeline1 ==null)
						{
				           timeline1=(GameObject)Instantiate(mainHand.Timeline1,timeVect,Quaternion.identity);
						}
			            timeline=false;
				    mainHand.TimeSound.audio.Play();
					OnlyOneSecond=false;
				}
            if (lefttime <= 1 )//倒数的后2秒放更换声音
            {
				if(!OnlyOneSecond)
				{
					mainHand.TimeSound.audio.clip=mainHand.Timer["daojishi1"];
					mainHand.TimeSound.audio.Play();
					mainHand.TimeSound.audio.loop = false;
					OnlyOneSecond= true;
				}
                if (lefttime <= 0 )
                {
					Destroy(timeline1);
                }
				
            }

			}
        }
        else
        {
			// After the count ends, OnTimeStop is called once and then cleared.
			if(OnTimeStop != null)
			{
				// Copying and clearing before the call means a callback the handler assigns is
				// kept and is not run twice.
				TimeoutEvent handler = OnTimeStop;
				OnTimeStop = null;
				handler();
			}
            if (lefttime <= 0)
            {
            CountTime.GetComponent< SpriteText >().Text =string.Empty;
				Destroy(timeline1);
				mainHand.TimeSound.audio.Stop();
				mainHand.TimeSound.audio.loop = false;
            }
        }
    }

	//开始倒计时报警
    public void BeginToCount(Vector3 vect)
    {
        // Any callback is cleared here, so OnTimeStop must be assigned after this call; the 5
        // below is replaced by 9 on the first Update.
        OnTimeStop = null;
		begin = true;
		lefttime = 5;
		WaitTime = 9;
		begin_time = Time.time;
		timeline = true;
		showTime = true;
		CountTime.transform.position=vect;
		TimeBeginPos =vect;
		mainHand.TimeSound.audio.clip =mainHand.Timer["daojishi4"];
		mainHand.TimeSound.audio.loop = true;
		if(timeline1!=null)
		{
		  timeline1.SetActiveRecursively(true);
		}
	}
	
    public void BeginToCount()
	{
		BeginToCount(new Vector3(8f,3,-34.5f));
	}
	//去除倒计时
    public void StopToCount()
    {
	    // Setting lefttime to 0 makes the next Update's stopped branch clear the text and ring,
	    // and that branch also invokes OnTimeStop if one is still set.
	    begin = false;
	    mainHand.TimeSound.audio.Stop();
		lefttime =0;
		if(timeline1!=null)
		{
			Destroy(timeline1);
		}
    }

	//显示或者隐藏时钟光标俺
	public void ShowOrHideTimeObject(bool show)
	{
	    if(show)
        {
        showTime= true;
		timeline = true;
		if(timeline1!=null)
		{
		  timeline1.SetActiveRecursively(true);
		}
		if(CountTime!=null)
		{
		CountTime.active =true;
		}
        }
	    else
        {
	    mainHand.TimeSound.audio.Stop();
		showTime= false;
		timeline = false;
		if(timeline1!=null)
		{
		timeline1.SetActiveRecursively(false);
		}
		if(CountTime!=null)
		{
		CountTime.active =false;
		}           
        }
	}
}
