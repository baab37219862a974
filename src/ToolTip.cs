/*
 * Shows a coloured text message at a fixed rectangle and clears it after a given number of
 * seconds. ShowMessage sets the text and colour and starts a one-shot System.Timers.Timer; showTip
 * has to be called on each GUI pass to draw the current text. HideTip runs when the timer fires,
 * on a thread-pool thread rather than the GUI thread, and empties the text.
 */
using System;
using System.Timers;
using UnityEngine;

/// <summary>
/// 悬浮消息类
/// </summary>
public class ToolTip
{
    private string lastToolTip;//消息文本
    private Rect position;//消息显示的位置
    private Timer timer;//定时器
    private Color fontColor;
    private Color oldColor;
   /// <summary>
   /// 构造方法
   /// </summary>
    public ToolTip(Rect position)
    {
        lastToolTip = string.Empty;//初始化当前消息为空
        this.position = position;
        timer = new Timer();//初始化定时器
        fontColor = Color.red;
        oldColor = GUI.color;
    }
    /// <summary>
    /// 显示消息
    /// </summary>
    /// <param name="Text">消息</param>
    /// <param name="Second">持续时间</param>
    /// <param name="FontColor">字体颜色</param>
    public void ShowMessage(string Text, int Second, Color FontColor)
    {
        try
        {
            fontColor = FontColor;
            lastToolTip = Text;
            // Seconds become milliseconds, so 3 gives 3000; 0 or less is rejected by
            // Timer.Interval with an exception that the catch only logs.
            timer.Interval = Second * 1000;
            timer.Elapsed += new ElapsedEventHandler(HideTip);
            timer.AutoReset = false;
            timer.Enabled = true;
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
    }
    /// <summary>
    /// 显示消息
    /// </summary>
    public void showTip()
    {
        try
        {  
            GUI.color = fontColor;
            GUI.Label(position, lastToolTip);
            // GUI.color goes back to the value captured in the constructor, not to whatever it was
            // just before this call.
            GUI.color = oldColor;
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
    }
    /// <summary>
    /// 隐藏文字
    /// </summary>
    private void HideTip(object source, ElapsedEventArgs e)
    {
        //移除消息
        lastToolTip = string.Empty;
        timer.Stop();//关闭定时器
    }
}
