/*
 * Wraps GUI.Window so that a caller's window function runs inside a dialog that takes mouse input
 * and stays focused and in front. Each ShowModalDialog overload stores the caller's delegate in
 * the static winFun, gets a window id from GUIUtility.GetControlID and opens the window with
 * ShowWin as its function. ShowWin clears a hot control belonging to GUI drawn before the window,
 * invokes the stored delegate, then focuses the window and brings it to the front. Because winFun
 * is static, ShowWin runs the delegate from the latest ShowModalDialog call.
 */
using System;
using UnityEngine;

/// <summary>
/// 功能描述：写模式对话框的类
/// </summary>
public class ModalDialog
{
    /// <summary>
    /// Control id taken at the start of ShowWin; a hot control below it belongs to GUI created
    /// earlier in the pass.
    /// </summary>
    private static int min;

    private static int max;

    private static bool isOpen;

    public ModalDialog()
    {
    }

    /// <summary>
    /// Shared by every overload and by ShowWin; each ShowModalDialog call replaces it.
    /// </summary>
    private static GUI.WindowFunction winFun = null;//申明私有有用于存储自定义方法的委托方法

    /// <summary>
    //将窗口设置为模式对话框
    //为了使用，一定要有自己的委托方法和调用他人的委托方法，以及返回值可以写显示的位置，大小等
    /// </summary>
    /// <returns></returns>
    public static Rect ShowModalDialog(Rect rects, GUIContent guiContent,GUI.WindowFunction windowFun)
	{   //调用本类的窗口功能函数（显示窗口的函数）写WindowFun(int id)
		winFun = windowFun;
		// The id comes from the caller's control sequence, so it stays the same across frames only
		// while the controls created before this call stay the same.
		int window_id=GUIUtility.GetControlID(FocusType.Passive);
		// Returns the rect GUI.Window reports; callers such as MessageDialog store it and pass it
		// back on the next call.
		return GUI.Window(window_id,rects,ShowWin,guiContent);//申明GUI.WindowFunction是一个有int类型参数的方法，去委托调用这个方法本类中的方法
	}
    /// <summary>
    //将窗口设置为模式对话框
    //为了使用，一定要有自己的委托方法和调用他人的委托方法，以及返回值可以写显示的位置，大小等
    /// </summary>
    /// <returns></returns>
    public static Rect ShowModalDialog(Rect rects, string text, GUI.WindowFunction windowFun)
    {   //调用本类的窗口功能函数（显示窗口的函数）写WindowFun(int id)
        winFun = windowFun;
        int window_id = GUIUtility.GetControlID(FocusType.Passive);
        return GUI.Window(window_id, rects, ShowWin, text);//申明GUI.WindowFunction是一个有int类型参数的方法，去委托调用这个方法本类中的方法
    }

    /// <summary>
    //将窗口设置为模式对话框
    //为了使用，一定要有自己的委托方法和调用他人的委托方法，以及返回值可以写显示的位置，大小等
    /// </summary>
    /// <returns></returns>
    public static Rect ShowModalDialog(Rect rects, Texture image , GUI.WindowFunction windowFun)
    {   //调用本类的窗口功能函数（显示窗口的函数）写WindowFun(int id)
        winFun = windowFun;
        int window_id = GUIUtility.GetControlID(FocusType.Passive);
        return GUI.Window(window_id, rects, ShowWin, image);//申明GUI.WindowFunction是一个有int类型参数的方法，去委托调用这个方法本类中的方法
    }

    /// <summary>
    //将窗口设置为模式对话框
    //为了使用，一定要有自己的委托方法和调用他人的委托方法，以及返回值可以写显示的位置，大小等
    /// </summary>
    /// <returns></returns>
    public static Rect ShowModalDialog(Rect rects, GUIContent guiContent, GUIStyle guiStyle, GUI.WindowFunction windowFun)
    {   //调用本类的窗口功能函数（显示窗口的函数）写WindowFun(int id)
        winFun = windowFun;
        int window_id = GUIUtility.GetControlID(FocusType.Passive);
        return GUI.Window(window_id, rects, ShowWin, guiContent,guiStyle);//申明GUI.WindowFunction是一个有int类型参数的方法，去委托调用这个方法本类中的方法
    }

    public static Rect ShowModalDialog(Rect rects, string text, GUIStyle guiStyle, GUI.WindowFunction windowFun)
    {   //调用本类的窗口功能函数（显示窗口的函数）写WindowFun(int id)
        winFun = windowFun;
        int window_id = GUIUtility.GetControlID(FocusType.Passive);
        return GUI.Window(window_id, rects, ShowWin, text,guiStyle);//申明GUI.WindowFunction是一个有int类型参数的方法，去委托调用这个方法本类中的方法
    }

    /// <summary>
    //将窗口设置为模式对话框
    //为了使用，一定要有自己的委托方法和调用他人的委托方法，以及返回值可以写显示的位置，大小等
    /// </summary>
    /// <returns></returns>
    public static Rect ShowModalDialog(Rect rects, Texture image, GUIStyle guiStyle, GUI.WindowFunction windowFun)
    {   //调用本类的窗口功能函数（显示窗口的函数）写WindowFun(int id)
        winFun = windowFun;
        int window_id = GUIUtility.GetControlID(FocusType.Passive);
        return GUI.Window(window_id, rects, ShowWin, image, guiStyle);//申明GUI.WindowFunction是一个有int类型参数的方法，去委托调用这个方法本类中的方法
    }

    
    private static void ShowWin(int id)
	{
		GUI.depth = 0;
        min=GUIUtility.GetControlID(FocusType.Native);
		// If the active control was created before this window, such as a held button underneath
		// the dialog, hot control is reset to 0 so that press does not continue under the modal
		// window.
		if (GUIUtility.hotControl < min)
		{
			SetHotControl(0);
		}
        //调用由外传进来的委托方法
        winFun(id);
        max = GUIUtility.GetControlID(FocusType.Native);
		// Focusing and raising the window on every call keeps it above other windows while it is
		// shown.
		GUI.FocusWindow(id);
        GUI.BringWindowToFront(id);
	}

	private static void SetHotControl(int id)//id的值是传过来的
	{
		// Hot control is cleared only when the mouse position, converted to screen coordinates,
		// lies inside the screen; otherwise it is left unchanged.
		if (new Rect (0f, 0f, (float)Screen.width, (float)Screen.height).Contains (GUIUtility.GUIToScreenPoint(Event.current.mousePosition)))
		{
			
			GUIUtility.hotControl = id;
		}
	}

    /// <summary>
    /// Backed by the static isOpen, so every ModalDialog instance reads and writes the same flag.
    /// </summary>
    public bool IsOpen
    {
        get
        {
            return isOpen;
        }
        set
        {
            isOpen = value;
        }
    }
}
