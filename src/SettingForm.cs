using UnityEngine;

/// <summary>
/// 设置窗口：工具栏菜单的“设置”项打开它，关闭按钮把它藏起来。
/// </summary>
public class SettingForm
{
    /// <summary>Shown or hidden.</summary>
    public SettingFormState State;

    /// <summary>Where the window is drawn; it can be dragged by its title strip.</summary>
    public Rect Position;

    public SettingForm(Rect position, SettingFormState state)
    {
        Position = position;
        State = state;
    }

    /// <summary>Draws the window while it is shown.</summary>
    public void show()
    {
        if (State != SettingFormState.SHOW_FORM)
        {
            return;
        }
        Position = GUI.Window(40, Position, DrawWindow, "设置");
    }

    private void DrawWindow(int id)
    {
        GUI.DragWindow(new Rect(0, 0, Position.width - 30, 25));
        if (GUI.Button(new Rect(Position.width - 25, 5, 16, 16), string.Empty, "bt_close"))
        {
            State = SettingFormState.HIDE_FORM;
        }
    }
}
