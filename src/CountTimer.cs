/*
 * Runs a countdown label. BeginToCount stamps the start time and starts the TimeMusic tick sounds.
 * Update turns WaitTime into whole seconds left for this object's SpriteText. Once counting stops,
 * Update fires OnTimeStop once and clears the label; this also happens after StopToCount, or when
 * a handler is set while no count runs.
 */
using UnityEngine;
using System.Collections;

public class CountTimer : MonoBehaviour
{
    public delegate void TimeoutEvent();    // 时间倒数到0触发
    public TimeoutEvent OnTimeStop;

    private byte state = 2;
    private bool begin;
    private float _waitTime;    // 等待时间
    private int lefttime; // 剩余秒数
    private float begin_time; //秒表计时
    public float WaitTime
    {
        set { _waitTime = value; }
        get { return _waitTime; }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (begin)
        {
            if (lefttime >= 0)
            {
                // Rounded up, so with WaitTime 15 the label reads 15 down to 1; lefttime hits 0
                // after 15 s and -1 only after 16 s, and that -1 is what ends the count.
                lefttime = (int)(Mathf.Ceil(begin_time + WaitTime - Time.time));


                // Zero is never written, so 1 stays shown until the idle branch clears it.
                if (lefttime > 0)
                {
                    gameObject.GetComponent<SpriteText>().Text = lefttime.ToString();
                }

            }
            else
            {
                begin = false;
            }
        }
        else
        {
            if (OnTimeStop != null)
            {
                OnTimeStop();
                // Cleared so each assignment fires only once.
                OnTimeStop = null;
            }

            if (lefttime <= 0)
                gameObject.GetComponent<SpriteText>().Text = string.Empty;
        }
    }


    // 开始倒数时间
    public void BeginToCount(DeskDircetion dir)
    {
        begin = true;
        lefttime = 5;
        begin_time = Time.time;
        StartCoroutine(TimeMusic());

    }
    // 停止倒数时间
    public void StopToCount()
    {
        begin = false;
        lefttime = 0;
    }

    // 倒计时
    public IEnumerator TimeMusic()
    {
        while (lefttime >= 0.0f)
        {
            yield return new WaitForSeconds(1.0f);
            if (lefttime == 10)
            {
                if (gameObject.name == "SelfTimerObject")
                    GameObject.Find("Others_Music").audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Sec10"] as AudioClip);
            }
            else if (lefttime >= 1 && lefttime <= 5)
            {
                GameObject.Find("Others_Music").audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Sec4_2"] as AudioClip);
            }
            else if (lefttime == 0 && begin)
            {
                GameObject.Find("Others_Music").audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Sec1"] as AudioClip);
            }

            if (!begin || lefttime == 0)
            {
                break;
            }
        }

    }

}
