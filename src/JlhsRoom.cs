/*
 * Room screen for one game type, built on RoomParent. A successful seat join creates the game's
 * resource loader and runs its Load coroutine, or goes straight to the game level if
 * GlobalClass.LoadYanBianHongShiRes is already set. While loading, ShowLoading draws a loading
 * image, and it switches the level once the flag turns on. A failed join queues a message box
 * explaining the result.
 */
using System.Collections;
using System.Diagnostics;

using UnityEngine;

using Debug = UnityEngine.Debug;

/// <summary>
/// 吉林红十房间模块
/// </summary>
public class JlhsRoom : RoomParent {

    /// <summary>
    /// 游戏资源模块
    /// </summary>
    private YbhsResourceInAssetsBundle GameRes=null;

    public override void Awake()
    {
        base.Awake();
    }

    public override void OnRoomList(Hashtable roomList)
    {
        base.OnRoomList(roomList);
    }

    protected override void ShowDesktopsList()
    {
        base.ShowDesktopsList();
    }

    /// <summary>
    /// Called repeatedly while loading; the GameRes check keeps it from doing anything before a
    /// seat has been taken.
    /// </summary>
    public override void ShowLoading()
    {
        if (GameRes!= null)
        {
            if (!GlobalClass.LoadYanBianHongShiRes)
            {
                int percent = (int)(GameRes.LoadingProgress * 1f);
                GUI.contentColor = Color.white;
                // index comes from RoomParent and picks which loading_0N image is shown.
                GUI.DrawTexture(new Rect(0, 0, 1024, 768), AssetsLoader.LoadingRes.images["loading_0"+index] as Texture);
            }
            else
            {
                // Once the resources report as loaded, this call moves to the game level.
                LoadGameLevel();
            }
       }
    }

    public void JoinDeskResult(object message)
	{
        MessageStruct.JoinGameDeskResult recData = DataParse.AnalysisData<MessageStruct.JoinGameDeskResult>((byte[])message);
		
		Common.Log("加入桌子结果：" + recData.result + "__桌子ID:" + recData.deskId);
		
		RoomDeskID.JoinDeskError joinError = (RoomDeskID.JoinDeskError)recData.result;
        // Only a successful seat creates GameRes, which is what enables ShowLoading.
        if (joinError == RoomDeskID.JoinDeskError.成功坐下)
        {
            GameRes = new YbhsResourceInAssetsBundle();
            if (!GlobalClass.LoadYanBianHongShiRes)
            {
                flag = false;
                // The load runs as a coroutine on this component, and ShowLoading waits for it.
                StartCoroutine(GameRes.Load());
            }
            else
            {
                LoadGameLevel();
            }
        }
        else
		{
            // A failed join clears the joining flag before the reason is shown.
            IsJoinDeskIng = false;
			MessageBufferStruct bufferData = new MessageBufferStruct();
			bufferData.MsgType = MsgDialogType.Infomation;
			// Two result codes have their own messages; any other code shows the JoinDeskError
			// name, or the bare number if it has none.
			if(recData.result==65)
				bufferData.Msg = "对不起，本桌有玩家将您加入了黑名单，请选择其它桌就座。";
			else if(recData.result==53)
				bufferData.Msg = "此桌已有相同IP玩家，请选择其他游戏桌！";
			else
				bufferData.Msg = joinError.ToString();
			GlobalClass.MsgBox.AddToBuffer(bufferData);
		}
	}

    /// <summary>
    /// Turns on heartbeat sending and stores the target level name in GlobalClass, then loads the
    /// MJ_Loading scene.
    /// </summary>
    private void LoadGameLevel()
    {
        GlobalClass.IsStartHeartSend = true;
        GlobalClass.LoadLevelName = "JiLinHongShiMain";
        Application.LoadLevel("MJ_Loading");
    }
}
