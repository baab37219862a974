using UnityEngine;

/// <summary>
/// 工具栏的下拉菜单：菜单按钮切换它的显示；菜单项“设置”打开设置窗口。
/// ToolBar closes it (DisplayState = HIDE_MENULIST) on a mouse press outside Position.
/// </summary>
public class MenuList
{
    /// <summary>Shown or hidden.</summary>
    public MenuListState DisplayState;

    /// <summary>Where the list is drawn (screen coordinates).</summary>
    public Rect Position;

    private readonly SettingForm settingForm;

    public MenuList(MenuListState state, Rect position, SettingForm settingForm)
    {
        DisplayState = state;
        Position = position;
        this.settingForm = settingForm;
    }

    /// <summary>The menu button was clicked: shown becomes hidden and the other way round.</summary>
    public void changState()
    {
        DisplayState = DisplayState == MenuListState.SHOW_MENULIST ? MenuListState.HIDE_MENULIST : MenuListState.SHOW_MENULIST;
    }

    /// <summary>Draws the list while it is shown; choosing an item hides it.</summary>
    public void show()
    {
        if (DisplayState != MenuListState.SHOW_MENULIST)
        {
            return;
        }
        GUI.Box(Position, string.Empty, "menu_bg");
        if (GUI.Button(new Rect(Position.x + 5, Position.y + 5, Position.width - 10, 24), "设置"))
        {
            if (settingForm != null)
            {
                settingForm.State = SettingFormState.SHOW_FORM;
            }
            DisplayState = MenuListState.HIDE_MENULIST;
        }
    }
}
