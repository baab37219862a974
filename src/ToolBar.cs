/*
 * Draws the in-game toolbar on each GUI pass: the logo, menu and screenshot buttons, then the
 * drop-down menu and settings form, which share one SettingForm created in the constructor. When
 * IsCircleBaoMing is set, the buttons are drawn as plain labels, so they look the same but cannot
 * be clicked.
 */
using UnityEngine;

public class ToolBar
{

    Rect logoPosition=new Rect(10, 0f, 48f, 48f);
    Rect menuBtnPosition=new Rect(914, 10f, 56f, 21f);
    Rect screenCaptorBtnPosition=new Rect(972, 10f, 23f, 21f);
    MenuList menuList;
    public SettingForm settingForm;
    private string screenCaptorPhotoFilePath = string.Empty;

    public ToolBar()
    {
        this.settingForm = new SettingForm(new Rect(267f, 199f, 491f, 371f), SettingFormState.HIDE_FORM);
        // The menu list gets the same settingForm that show also draws on every pass.
        this.menuList = new MenuList(MenuListState.HIDE_MENULIST, new Rect(914f,30f, 103f, 129f), this.settingForm);
    }

    /// <summary>
    /// 在界面上显示游戏工具栏信息
    /// </summary>
    public void show()
    {
        Logo.draw(GUI.skin.GetStyle("gameLogo").normal.background, this.logoPosition);
        //如果不是圈豆联盟报名赛则显示菜单功能，如果是则只显示Logo标志
        if (!GlobalClass.IsCircleBaoMing)
        {
            // 显示游戏管理菜单按钮。
            if (GUI.Button(menuBtnPosition, string.Empty, "bt_menu"))
                this.menuList.changState();
            //显示截图按钮
            if (GUI.Button(screenCaptorBtnPosition, string.Empty, "bt_captureScreen"))
                this.screenCaptorPhotoFilePath = ScreenCaptor.captureScreenShot();
        }
        else
        {
            GUI.Label(menuBtnPosition, string.Empty, "bt_menu");
            GUI.Label(screenCaptorBtnPosition, string.Empty, "bt_captureScreen");
        }
        // A mouse press outside both the menu area and the menu button hides the menu; presses on
        // the button are left to the button's toggle.
        if (Event.current.type == EventType.MouseDown)
        {
            if (!this.menuList.Position.Contains(Event.current.mousePosition) && !menuBtnPosition.Contains(Event.current.mousePosition))
            {
                this.menuList.DisplayState = MenuListState.HIDE_MENULIST;
            }
        }
        // Drawn after the buttons, so the menu and form appear above the toolbar in this GUI pass.
        this.menuList.show();
        settingForm.show();
    }
    

}
