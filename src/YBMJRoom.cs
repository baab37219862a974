/*
 * A mahjong room that handles the server's reply to a desk-join request. On success it records the
 * joined desk and either starts loading mahjong assets or moves straight to the game scene; on
 * failure it queues an information dialog. ShowLoading draws a loading frame until
 * GlobalClass.LoadMaJiangRes is set, then moves to the game scene. GameRes links the two paths: it
 * stays null until a successful join, so ShowLoading draws nothing before then.
 */
using UnityEngine;
using System.Collections;
public class YBMJRoom : RoomParent
{
	private AssetsLoader.MaJiangRes GameRes;
	private Hall ParentObject;
    public MaJiangType MJType = MaJiangType.YanBianMaJiang;

	public YBMJRoom()
	{ 
	}

    public override void Awake()
    {
        base.Awake();
    }

	public override void OnRoomList (Hashtable roomList)
	{
		base.OnRoomList (roomList);
	}

    protected override void ShowDesktopsList()
    {
        base.ShowDesktopsList();

    }

	public override void ShowLoading ()
	{
		if (GameRes != null)
		{
			if (!GlobalClass.LoadMaJiangRes)
			{
				// Maps progress to one of eight frames, e.g. 0.4 gives 3.2, so frame 3; 1.0 wraps
				// to frame 0.
				int index = (int)(GameRes.LoadingProgress * 8) % 8;

				GUI.contentColor = Color.white;
				GUI.DrawTexture(new Rect(0, 0, 1024, 768), AssetsLoader.LoadingRes.images["loading_0" + index] as Texture);
			}
			else
			{
				LoadGameLevel ();
			}
		}
	}
	public void JoinDeskResult (object message)
	{
		// The message must be a byte array, or the cast throws.
		MessageStruct.JoinGameDeskResult join = DataParse.AnalysisData<MessageStruct.JoinGameDeskResult> ((byte[])message);
		Common.Log("加入桌子结果：" + join.result + "__桌子ID:" + join.deskId);
		RoomDeskID.JoinDeskError result = (RoomDeskID.JoinDeskError)join.result;
		if (result == RoomDeskID.JoinDeskError.成功坐下)
		{
			ClientDeskInfo clientdesk = GlobalClass.RoomDeskList.Find(delegate(ClientDeskInfo item)
			{
				return item.DeskID == join.deskId;
			});
			Debug.Log ("=================-----------========" + clientdesk.moneylimi+ "clientdesk.DeskID:::" + clientdesk.DeskID);
			GlobalClass.CurrenDeskInfo = clientdesk;
			
			// Each successful join creates a fresh resource loader, which ShowLoading then polls.
			GameRes = new AssetsLoader.MaJiangRes();
			if (!GlobalClass.LoadMaJiangRes)
			{
				StartCoroutine(GameRes.Load());
			}
			else
			{
				LoadGameLevel();
			}
		}
		else
		{
			
			ClientDeskInfo clientdesk = GlobalClass.RoomDeskList.Find(delegate(ClientDeskInfo item)
			{
				return item.DeskID == join.deskId;
			});
			if (clientdesk != null)
			{
				Debug.Log ("=================-----------========" + clientdesk.moneylimi+ "clientdesk.DeskID:::" + clientdesk.DeskID);
			}
			
			// Clearing the joining flag on failure lets the player try another desk.
			IsJoinDeskIng = false;
			MessageBufferStruct mbs = new MessageBufferStruct();
			mbs.MsgType = MsgDialogType.Infomation;
			if (join.result == 65)
			{
						mbs.Msg = "对不起，本桌有玩家将您加入了黑名单，请选择其它桌就座。";
			}
			else if (join.result == 53)
			{
						mbs.Msg = "此桌已有相同IP玩家，请选择其他游戏桌！";
			}
            else if (join.result == 68 && clientdesk != null)
            {
                // Shows the desk's money limit in units of 10000.
                mbs.Msg = "您的金币少于" + clientdesk.moneylimi / 10000 + "万,无法参与游戏！";
            }
			else
			{
				// Other codes fall back to the enum member's name, or the bare number if the value
				// is undefined.
				mbs.Msg = result.ToString();
			}
			
			GlobalClass.MsgBox.AddToBuffer(mbs);
			
		}
		
	}
	
	private void LoadGameLevel()
	{
		GlobalClass.IsStartHeartSend = true;
		// Either way the player passes through MJ_Loading; MJType only decides which level name is
		// stored for it.
		if (MJType == MaJiangType.YanBianMaJiang) {
			GlobalClass.LoadLevelName = "YBMJMain";
			Application.LoadLevel("MJ_Loading");
		} else {
			GlobalClass.LoadLevelName = "DzmjMain";
			Application.LoadLevel("MJ_Loading");
		}
		Debug.Log ("=======majiang ===跳转游戏场景====");
	}

    public enum MaJiangType
    {
        YanBianMaJiang,
        DaZhongMaJiang,
    }
}
