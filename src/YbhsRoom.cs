/*
 * Handles the server's reply to a request to sit at a game desk. On success it starts loading this
 * game's asset bundle. On failure it queues an explanatory dialog. While the bundle loads,
 * ShowLoading draws a full-screen loading image on each GUI pass. Once
 * GlobalClass.LoadYanBianHongShiRes is true, it switches scenes through LoadGameLevel.
 */
using UnityEngine;
using System.Collections;
public class YbhsRoom : RoomParent
{
    /// <summary>
    /// Stays null until a seat is granted, so ShowLoading draws nothing before then.
    /// </summary>
    private YbhsResourceInAssetsBundle GameRes = null;

    public override void Awake()
    {
        base.Awake();

    }
    public override void OnRoomList(System.Collections.Hashtable roomList)
    {
        base.OnRoomList(roomList);

    }

    /// <summary>
    /// 显示游戏桌列表
    /// </summary>
    protected override void ShowDesktopsList()
    {
        base.ShowDesktopsList();
    }

    public override void ShowLoading()
    {
        if (GameRes != null)
        {
            if (!GlobalClass.LoadYanBianHongShiRes)
            {
                // The progress value is computed but never read here.
                int progress = (int)(GameRes.LoadingProgress * 1f);

                GUI.contentColor = Color.white;
                GUI.DrawTexture(new Rect(0, 0, 1024, 768), AssetsLoader.LoadingRes.images["loading_0" + index.ToString()] as Texture);
            }
            else
            {
                LoadGameLevel();
            }
        }
    }
       public void JoinDeskResult(object message)
    {

        // The message must be a byte array, or this cast throws.
        MessageStruct.JoinGameDeskResult resultMessage = DataParse.AnalysisData<MessageStruct.JoinGameDeskResult>((byte[])message);
        Common.Log("加入桌子结果：" + resultMessage.result + "__桌子ID:" + resultMessage.deskId);
        RoomDeskID.JoinDeskError result = (RoomDeskID.JoinDeskError)resultMessage.result;
        // This is null if the desk is not in the local list, and the coin-limit case then falls
        // through to the generic message.
        ClientDeskInfo deskInfo = GlobalClass.RoomDeskList.Find((item) => { return item.DeskID == resultMessage.deskId; });

        if (result == RoomDeskID.JoinDeskError.成功坐下)
        {
            GameRes = new YbhsResourceInAssetsBundle();
            // If the resources are already loaded, the coroutine is skipped and the scene loads at
            // once.
            if (!GlobalClass.LoadYanBianHongShiRes)
            {
                flag = false;
                StartCoroutine(GameRes.Load());
            }
            else
            {
                LoadGameLevel();
            }

        }
        else
        {
            IsJoinDeskIng = false;

            MessageBufferStruct MBSresult = new MessageBufferStruct();
            MBSresult.MsgType = MsgDialogType.Infomation;
            if (resultMessage.result == (int)RoomDeskID.JoinDeskError.黑名单)
                MBSresult.Msg = "对不起，本桌有玩家将您加入了黑名单，请选择其它桌就座。";
            else if (resultMessage.result == (int)RoomDeskID.JoinDeskError.您的金币不足房主设置的金币限制 && deskInfo != null)
                MBSresult.Msg = "您的金币少于" + deskInfo.moneylimi + "金币,无法参与游戏！";
            else if (resultMessage.result == (int)RoomDeskID.JoinDeskError.IP相同)
                MBSresult.Msg = "此桌已有相同IP玩家，请选择其他游戏桌！";
            else
                MBSresult.Msg = result.ToString();

            GlobalClass.MsgBox.AddToBuffer(MBSresult);
        }
    }
    /// <summary>
    /// 加载游戏场景
    /// </summary>
    private void LoadGameLevel()
    {
        GlobalClass.IsStartHeartSend = true;
        // This is set before loading the intermediate loading scene, which appears to read it as
        // the destination.
        GlobalClass.LoadLevelName = "HongShiYanBianMain";
        Application.LoadLevel("MJ_Loading");
    }
}
