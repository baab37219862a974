/*
 * Counts down whole seconds on a background thread and calls OnTimeOut each time the count reaches
 * zero, either once or repeatedly. StartTimer creates the thread, TimeThead sleeps one second per
 * step and decrements TimeCount, and StopTimer aborts the thread; OnTimeOut runs on that worker
 * thread.
 */
using System.Threading;
using UnityEngine;

/// <summary>
/// 用线程做倒计时功能
/// </summary>
public class MyTimer
{
    public delegate void Delegate_TimeOut();
    public Delegate_TimeOut OnTimeOut;

    int TimeCount;//倒计时计数器
    int TimeCountHelp;//帮忙倒计时计数器
    bool bRepeat;

    Thread handle;//线程

    //构造函数
    public MyTimer(int seconds, bool repeat)
    {
        TimeCount = seconds;//直接取值
        bRepeat = repeat;//是否重复
        TimeCountHelp = seconds;
    }

    //开始倒计时
    public void StartTimer()
    {
        handle = new Thread(new ThreadStart(TimeThead));
        handle.Start();//线程循环开始
    }

    //时间线程
    void TimeThead()
    {
        while (true)
        {
            Thread.Sleep(1000);
            TimeCount--;
            // The test is for equality, so a start value of 0 or less goes below zero and never
            // fires; with 3 seconds it fires after three sleeps.
            if (TimeCount == 0)
            {
                OnTimeOut();//时间到

                if (!bRepeat)
                {
                    this.StopTimer();//关闭线程
                }
                else
                {
                    this.TimeCount = this.TimeCountHelp;//继续倒计时
                }
            }
        }//while end
    }

    //关闭时间线程
    public void StopTimer()
    {
        if (handle != null)
        {
            handle.Abort();//线程强制退出
            handle = null;
        }
    }
}
