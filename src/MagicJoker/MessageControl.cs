/*
 * Handles the game scene's button callbacks for pop-up windows, window mode, screenshots, volume,
 * table background and speaker broadcasts. Each pop-up has a toggle method that flips a flag in
 * GlobalEngin, plus a worker ending in 1 that sets the panel, button sprites and button colliders
 * to a given state. The worker finds each object by path through GameObject.Find. Opening the exit
 * window closes the broadcast and invite windows, and opening either of those two closes the
 * other. Minimizing uses Win32: EnumWindows walks the top-level windows until the callback finds
 * one owned by this process, and ShowWindow is then called on that handle.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;


namespace MagicJoker
{
    public class MessageControl : MonoBehaviour
    {
        /// <summary>
        /// Win32 call that writes the id of the process owning a window into processId. Its return
        /// value is the owning thread id.
        /// </summary>
        [
        DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto,EntryPoint = "GetWindowThreadProcessId") ]
        private static extern int GetWindowThreadProcessId(
        HandleRef handle,
        out int processId);  // 进程ID

        /// <summary>
        /// Win32 enumeration of top-level windows. The callback runs once per window, and returning
        /// false stops the walk.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "EnumWindows")]
        private static extern bool EnumWindows(EnumWindowsProc callback,
                IntPtr extraData);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        public static extern int ShowWindow(IntPtr hwnd, int nCmdShow);

        //4.设置HandleRef对象的线程
        private bool bUnityHandleSet;//处理对象
        /// <summary>
        /// Must match the Win32 callback signature: a window handle plus the extraData value passed
        /// to EnumWindows.
        /// </summary>
        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);
        /// <summary>
        /// Holds the window found by EnumWindowsCallBack and stays at its default zero handle until
        /// a match is found.
        /// </summary>
        HandleRef unityWindowHandle;
        public  bool EnumWindowsCallBack(IntPtr hWnd, IntPtr lParam)
        {
            //获取进程ID
            int WindowProcId;
            //获取HandleRef对象的进程ID下的线程
            int Result = GetWindowThreadProcessId(new HandleRef(this, hWnd), out WindowProcId);
            //判断是否为Unity的进程
            int ID = System.Diagnostics.Process.GetCurrentProcess().Id;
            HandleRef m_Window = new HandleRef(this, System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
            Debug.Log("ID : " + ID + "HandleRef" + WindowProcId);
            // A match stores the handle and returns false, so EnumWindows stops at this process's
            // first window in enumeration order. Every other window returns true to keep walking.
            if (WindowProcId == ID)
            {
                //绑定到Unity窗口对象
                unityWindowHandle = new HandleRef(this, hWnd);
                //设置完成
                bUnityHandleSet = true;
                return false;
            }
            return true;

        }



        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        
        /// <summary>
        /// The panel's state is read before toggling. A disabled exit panel means this call will
        /// open it, so the broadcast and invite windows are closed first.
        /// </summary>
        public void ShowHideExitGameWindow()
        {
            UIPanel exitPanel = GameObject.Find("UIExitWindowPanel").GetComponent<UIPanel>();
            if(!exitPanel.enabled)
            {
                ShowHideBroadCastWindow1(false);
                ShowHideInviteWindow1(false);
            }
            // The flag, not the panel, decides the new state, so the two stay in step only while
            // the panel is changed through these methods.
            GlobalEngin.exitWindowShow = !GlobalEngin.exitWindowShow;
            ShowHideExitGameWindow1(GlobalEngin.exitWindowShow);
        }


        /// <summary>
        /// Each button gets both its sprite and its collider switched. A hidden button then neither
        /// shows nor receives NGUI clicks, which are raycast against colliders.
        /// </summary>
        public void ShowHideExitGameWindow1(bool isActive)
        {
            UIPanel exitGameWindowPanel = GameObject.Find("UIExitWindowPanel").GetComponent<UIPanel>();
            exitGameWindowPanel.enabled = isActive;

            UISprite btnCancel = GameObject.Find("UIExitWindowPanel/Btn_Cancel").GetComponent<UISprite>();
            btnCancel.enabled = isActive;
            GameObject.Find("UIExitWindowPanel/Btn_Cancel").collider.enabled = isActive;

            UISprite btnCancel1 = GameObject.Find("UIExitWindowPanel/Btn_Cancel1").GetComponent<UISprite>();
            btnCancel1.enabled = isActive;
            GameObject.Find("UIExitWindowPanel/Btn_Cancel1").collider.enabled = isActive;

            UISprite btnOK = GameObject.Find("UIExitWindowPanel/Btn_Ok").GetComponent<UISprite>();
            btnOK.enabled = isActive;
            GameObject.Find("UIExitWindowPanel/Btn_Ok").collider.enabled = isActive;
        }
        /// <summary>
        /// Unlike the exit window, opening the settings window leaves the other windows as they
        /// are.
        /// </summary>
        public void ShowHideSettingWindow()
        {
            GlobalEngin.settingWindowShow = !GlobalEngin.settingWindowShow;
            ShowHideSettingWindow1(GlobalEngin.settingWindowShow);
        }
        public void ShowHideSettingWindow1(bool isActive)
        {
            UIPanel settingPanel = GameObject.Find("UISettingWindowPanel").GetComponent<UIPanel>();
            settingPanel.enabled = isActive;
            UISprite btnOk = GameObject.Find("UISettingWindowPanel/Btn_Ok").GetComponent<UISprite>();
            btnOk.enabled = isActive;
            GameObject.Find("UISettingWindowPanel/Btn_Ok").collider.enabled = isActive;
            UISprite btnCancel1 = GameObject.Find("UISettingWindowPanel/Btn_Cancel1").GetComponent<UISprite>();
            btnCancel1.enabled = isActive;
            GameObject.Find("UISettingWindowPanel/Btn_Cancel1").collider.enabled = isActive;
            UISprite btnCancel = GameObject.Find("UISettingWindowPanel/Btn_Cancel").GetComponent<UISprite>();
            btnCancel.enabled = isActive;
            GameObject.Find("UISettingWindowPanel/Btn_Cancel").collider.enabled = isActive;
        }
        public void WindowRestore()
        {
            Screen.fullScreen = !Screen.fullScreen;
        }
        public void WindowMinize()
        {
            // The handle is looked up again on every call. The value 6 passed to ShowWindow is the
            // Win32 SW_MINIMIZE command.
            EnumWindows(new EnumWindowsProc(EnumWindowsCallBack), IntPtr.Zero);
            MessageControl.ShowWindow(unityWindowHandle.Handle, 6);
        }
        public void CaptureScreen()
        {
            // Saves a PNG to the desktop, named from the local time to the second, so two captures
            // within the same second get the same path.
            Application.CaptureScreenshot(DesktopFile);
        }




        #region 切换音效和背景音乐音量大小

        public void ChangeVolume()
        {
            // UIProgressBar.current is the NGUI bar whose change fired this callback. Its 0 to 1
            // value is written to both the background and effect audio sources, so one slider
            // drives both volumes.
            GameObject.Find("Music/BG_Music").audio.volume = (UIProgressBar.current).value;
            GameObject.Find("Music/Effect_Music").audio.volume = (UIProgressBar.current).value;
        }
        #endregion

        #region 切换背景颜色
        public void ChangeDeskColor()
        {
            // Cycles through five desk textures. Index 4 increments to 5 and wraps to 0, so
            // deskTex needs at least five entries.
            GlobalGameStateScript.currentdeskcolorIdx++;
            if (GlobalGameStateScript.currentdeskcolorIdx == 5)
            {
                GlobalGameStateScript.currentdeskcolorIdx = 0;
            }
            GameObject.Find("BG-Texture").GetComponent<UITexture>().mainTexture = GlobalGameStateScript.deskTex[(GlobalGameStateScript.currentdeskcolorIdx)];
        }
        #endregion
        #region 邀请按钮点击处理

        /// <summary>
        /// 显示邀请窗口或隐藏
        /// </summary>
        public void ShowHideInviteWindow()
        {
            //先隐藏broadcast窗体
            ShowHideBroadCastWindow1(false);
            // The broadcast window is closed before the flag flips, so the invite window never
            // opens over it.
            GlobalEngin.broadCastInviteShow = !GlobalEngin.broadCastInviteShow;
            ShowHideInviteWindow1(GlobalEngin.broadCastInviteShow);
        }
        void ShowHideInviteWindow1(bool isActive)
        {

            // Showing needs no extra setup. Hiding clears the flag, so it ends up false even when
            // this is called directly, as ShowHideExitGameWindow and ShowHideBroadCastWindow1 do.
            if (isActive)
            {
            }
            else
            {
                GlobalEngin.broadCastInviteShow = false;
                // GetComponentsInChildren includes the Grid transform itself, hence the name
                // check. Every row object under it is destroyed, with Unity carrying out the
                // Destroy at the end of the frame.
                Transform[] grids = GameObject.Find("UIInviteWindowPanel/PlayersInfoPanel/Grid").GetComponentsInChildren<Transform>();
                foreach (Transform trans in grids)
                {
                    if (trans.gameObject.name != "Grid")
                        Destroy(trans.gameObject);
                }

            }
            UIPanel broadCastPanel = GameObject.Find("UIInviteWindowPanel").GetComponent<UIPanel>();
            broadCastPanel.enabled = isActive;

            UISprite btnOK = GameObject.Find("UIInviteWindowPanel/Btn_OK").GetComponent<UISprite>();
            btnOK.enabled = isActive;
            GameObject.Find("UIInviteWindowPanel/Btn_OK").collider.enabled = isActive;

            UISprite btnCancel = GameObject.Find("UIInviteWindowPanel/Btn_Cancel").GetComponent<UISprite>();
            btnCancel.enabled = isActive;
            GameObject.Find("UIInviteWindowPanel/Btn_Cancel").collider.enabled = isActive;
        }
        void HideInviteWindow()
        {
        }
        public void SendInviteMessage()
        {
            
        }
        #endregion

        #region 广播按钮处理
        /// <summary>
        /// 显示广播输入窗真或隐藏
        /// </summary>
        public void ShowHideBroadCastWindow()
        {
            GlobalEngin.broadCastMessageShow = !GlobalEngin.broadCastMessageShow;
            ShowHideBroadCastWindow1(GlobalEngin.broadCastMessageShow);
        }
        void ShowHideBroadCastWindow1(bool isActive)
        {

            // Opening closes the invite window and refreshes the counter label from
            // GlobalClass.LabaCount, prefixed with an NGUI colour tag. Closing empties the input
            // and its label, so the next opening starts blank.
            if (isActive)
            {
                //先隐藏invite窗体
                ShowHideInviteWindow1(false);
                UILabel lblBroadcastCounts = GameObject.Find("UIBroadCastWindowPanel/Lbl_BroadcastCounts").GetComponent<UILabel>();
                lblBroadcastCounts.text = "[00ff00]" + GlobalClass.LabaCount.ToString();
                UILabel lblRemainStr = GameObject.Find("UIBroadCastWindowPanel/Lbl_RemainStr").GetComponent<UILabel>();
                lblRemainStr.text = "[00ff00]90";
            }
            else
            {
                GameObject.Find("UIBroadCastWindowPanel/Container").GetComponent<UIInput>().value = string.Empty;
                GameObject.Find("UIBroadCastWindowPanel/Container/Label").GetComponent<UILabel>().text = string.Empty;
                // Reset here too, because the exit, invite and send paths close this window
                // without going through the toggle.
                GlobalEngin.broadCastMessageShow = false;
            }
            UIPanel broadCastPanel = GameObject.Find("UIBroadCastWindowPanel").GetComponent<UIPanel>();
            broadCastPanel.enabled = isActive;

            UISprite btnCancel = GameObject.Find("UIBroadCastWindowPanel/Btn_Cancel").GetComponent<UISprite>();
            btnCancel.enabled = isActive;
            GameObject.Find("UIBroadCastWindowPanel/Btn_Cancel").collider.enabled = isActive;
            UISprite btnCancel1 = GameObject.Find("UIBroadCastWindowPanel/Btn_Cancel1").GetComponent<UISprite>();
            btnCancel1.enabled = isActive;
            GameObject.Find("UIBroadCastWindowPanel/Btn_Cancel1").collider.enabled = isActive;
            UISprite btnOK = GameObject.Find("UIBroadCastWindowPanel/Btn_OK").GetComponent<UISprite>();
            btnOK.enabled = isActive;
            GameObject.Find("UIBroadCastWindowPanel/Btn_OK").collider.enabled = isActive;

        }
        /// <summary>
        /// 广播OK按钮的处理程序，发送广播到服务器端，根据剩余条数限制广播
        /// </summary>
        public void SendBroadCastMessage(string broadmessage)
        {
            // Sending stops silently when no broadcasts remain, when the text is null or empty, or
            // when it is only whitespace. IsNullOrEmpty runs first, so a null message never
            // reaches Trim.
            if (GlobalClass.LabaCount <= 0)
            {
                return;
            }
            if (string.IsNullOrEmpty(broadmessage))
            {
                return;
            }

            if ((broadmessage.Trim()).Length == 0)
            {
                return;
            }

            SmartFox sm = new SmartFox();
            sm.SendRoomSpeakerMsg(broadmessage, GlobalClass.CurrentPlayer.Account);

            // The count is lowered locally after the send call. The window then closes through
            // ShowHideBroadCastWindow1(false), which also clears the typed text.
            GlobalClass.LabaCount--;

            ShowHideBroadCastWindow1(false);

        }
        #endregion


        /// <summary>
        /// Computed on each read: the desktop folder, the separator, then a yyyyMMddHHmmss
        /// timestamp plus .png.
        /// </summary>
        private string DesktopFile
        {
            get
            {
                string currentTime = System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
                string strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                return strPath + System.IO.Path.DirectorySeparatorChar + currentTime;
            }
        }
    }


}
