/*
 * Drives the in-room task that rewards a player for reaching game-count thresholds.
 * ResponseMissionCount stores three thresholds. ResponseRoomConfig stores the room's reward
 * config, creates the task button and content panel for the current game ID, and wires their click
 * handlers. ResponseGameCount updates the played count, and UpdateTaskContent redraws the counters
 * against the next threshold. ResponsePrizeType broadcasts a congratulation text and records the
 * prize type, which TaskPrizeTip later consumes to show a reward popup. RoomConfig and
 * MissionDoneCount are read by every handler, so the threshold message needs to arrive before the
 * others.
 */
using UnityEngine;
using static MessageStruct;

public class GameTask  {
	private GameParent GameMain;
	/// <summary>
	/// Holds the reward amounts per tier, the VIP proportion and the current gameCount;
	/// ResponseGameCount overwrites gameCount in place.
	/// </summary>
	private MessageStruct.GameCountRoomConfig RoomConfig;
	/// <summary>
	/// Game-count thresholds for the three task tiers, compared against RoomConfig.gameCount
	/// throughout.
	/// </summary>
	private MessageStruct.TaskCount MissionDoneCount;
	public GameObject Mission_Button;//任务图标
	public GameObject Mission_Content;//任务内容
	/// <summary>
	/// Set from the first byte of a prize-type message and reset to 0 by TaskPrizeTip, so a nonzero
	/// value means a reward popup is still pending.
	/// </summary>
	public int Mission_Type;//礼品类型2,4,8 
	/// <summary>
	/// Reward popup created by TaskPrizeTip; in this class only DestroyMissionTip removes it.
	/// </summary>
	private GameObject Mission_Tip; 


	public GameTask(GameParent gameMain)
	{
		GameMain = gameMain;
	}
	public void ResponseMissionCount(object message)
	{
		// Replaces the thresholds wholesale but redraws nothing, so the displayed target changes
		// only on the next UpdateTaskContent.
		MissionDoneCount = DataParse.AnalysisData<MessageStruct.TaskCount>((byte[])message);
		Debug.Log ("===========================================MissionDoneCount:" + MissionDoneCount.taskOneCount+"====="+MissionDoneCount.taskTwoCount+"======" + MissionDoneCount.taskThreeCount);
	}
	public void ResponseRoomConfig(object message)
	{
		RoomConfig = DataParse.AnalysisData<MessageStruct.GameCountRoomConfig>((byte[])message);

		// The button and panel are created once; later room-config messages reuse them. For a game
		// ID other than the two handled cases, nothing is created and the field stays null.
		if (Mission_Button == null) {
			switch (GlobalClass.CurrentRoomInfo.GameID)
			{
			case (int)varGameType.YanBianMaJiang:
				Mission_Button = Object.Instantiate((GameObject)AssetsLoader.MaJiangRes.spare1["mision_btn"]) as GameObject;
				break;
			case (int)varGameType.YanBianHongShi:
				Mission_Button = Object.Instantiate((GameObject)YbhsResourceInAssetsBundle.Spare1["mision_btn"]) as GameObject;
				break;
			}

		}
		if (Mission_Content == null) {
			switch (GlobalClass.CurrentRoomInfo.GameID)
			{
			case (int)varGameType.YanBianMaJiang:
				Mission_Content = Object.Instantiate((GameObject)AssetsLoader.MaJiangRes.spare1["mision_content"]) as GameObject;
				break;
			case (int)varGameType.YanBianHongShi:
				Mission_Content = Object.Instantiate((GameObject)YbhsResourceInAssetsBundle.Spare1["mision_content"]) as GameObject;
				break;
			}
	
		}

		// An instantiated object takes the prefab's active state, so the first call normally
		// enters this setup. Later calls find the panel hidden by the last line of this method and
		// keep the handlers set earlier.
		if (Mission_Content.active) {
			GameObject VIP_percent = Common.FindChild (Mission_Content, "VIP_percent");
			GameObject mision_jump = Common.FindChild (Mission_Content, "mision_jump");
			GameObject mision_bluedaiament_jump = Common.FindChild (Mission_Content, "mision_bluedaiament_jump");
			GameObject mision_bluediament_jumpURL = Common.FindChild (Mission_Content, "mision_bluediament_jumpURL");
			VIP_percent.GetComponent<SpriteText> ().Text = RoomConfig.vipProPor.ToString (); 
			// This button opens the mission URL from Config directly. The next two buttons both
			// pass the index URL joined with the same member path to LoginSite.JumpUrl.
			mision_jump.GetComponent<ButtonAction> ().OnClicked = (() => {
				Application.OpenURL (Config.GetInstance ().GetNodeValue ("Config/Hall/MissionUrl"));
			});
			mision_bluedaiament_jump.GetComponent<ButtonAction> ().OnClicked = (() => {
				LoginSite.JumpUrl (UrlConfig.Instance.GetNode ("URlConfig/IndexUrl") + Config.GetInstance ().GetNodeValue ("Config/Hall/BlueDiamondMemberUrl"));
			});	
			mision_bluediament_jumpURL.GetComponent<ButtonAction> ().OnClicked = (() => {
				LoginSite.JumpUrl (UrlConfig.Instance.GetNode ("URlConfig/IndexUrl") + Config.GetInstance ().GetNodeValue ("Config/Hall/BlueDiamondMemberUrl"));
			});	
		}

		// Runs before the panel is hidden, so both the panel counters and the button counters are
		// filled.
		UpdateTaskContent ();
		Debug.Log ("RoomConfig.gameCount:" +RoomConfig.gameCount+ "_____" + MissionDoneCount.taskThreeCount);
		// Below the last threshold, the completed mark is hidden and the button toggles the panel.
		// Example: gameCount 5 with taskThreeCount 8 takes this branch. At gameCount 8 the else
		// branch shows the mark and removes the ButtonAction, so the button stops responding.
		if (RoomConfig.gameCount < MissionDoneCount.taskThreeCount) {
			Common.FindChild (Mission_Button, "mision_compleat").GetComponent<MeshRenderer> ().enabled = false;

			ButtonAction ba = Mission_Button.GetComponent<ButtonAction> ();
			// The component may be missing because the else branch here or ResponseGameCount
			// destroyed it; the handler is then assigned on whatever GetComponent returns.
			if (ba == null) {
				Mission_Button.AddComponent<ButtonAction>();
			}
			Mission_Button.GetComponent<ButtonAction> ().OnClicked = (() => {
				if (Mission_Content.active) {
					Mission_Content.SetActiveRecursively (false);
				} else { 
					Mission_Content.SetActiveRecursively (true);
					// Only opening refreshes the panel, so it shows the gameCount current at that
					// moment.
					UpdateTaskContent ();
				}
			});

		} else {
			Common.FindChild (Mission_Button, "mision_compleat").GetComponent<MeshRenderer> ().enabled = true;
			ButtonAction ba = Mission_Button.GetComponent<ButtonAction> ();
			if (ba != null) {
				MonoBehaviour.Destroy (ba);
			}

		}
		// The panel always ends hidden; the player reveals it through the button.
		Mission_Content.SetActiveRecursively(false);


	}
	public void  ResponsePrizeType(object message)
	{
		byte[] tempArray = (byte[])message;
		// Only the first byte is read. Values other than 2, 4 and 8 leave money, jaingquan and
		// taskCount at 0.
		Mission_Type = tempArray [0];
		Debug.Log ("==============+++++++++++++++++++++mission_type:" + Mission_Type);
		MessageStruct.taskSystemTip msg;
		msg = new taskSystemTip ();
		string nickName = GlobalClass.CurrentPlayer.NickName;
		string gameName = string.Empty;
		string level;
		int taskCount;
		int money = 0;
		int jaingquan = 0;
		int gameID = GlobalClass.CurrentRoomInfo.GameID;
		switch (gameID) {
		case (int)varGameType.YanBianMaJiang:
			gameName = "延边麻将";
			break;
		case (int)varGameType.YanBianHongShi:
			gameName = "延边红十";
			break;
		}
		// The room's Coin value becomes the level text inserted into the message.
		int i = GlobalClass.CurrentRoomInfo.Coin ;
		level = i.ToString();
		taskCount = 0;
		money = 0;
		jaingquan = 0;
		// Each prize type selects one tier: 2 uses the first threshold with the _20 rewards, 4 the
		// second with _40, and 8 the third with _80.
		switch (Mission_Type)
		{
		case 2:
			money = RoomConfig.money_20;
			jaingquan =  RoomConfig.jiangquan_20;
			taskCount = MissionDoneCount.taskOneCount;
			break;
		case 4:
			money = RoomConfig.money_40;
			jaingquan = RoomConfig.jiangquan_40;
			taskCount = MissionDoneCount.taskTwoCount;
			break;
		case 8:
			money = RoomConfig.money_80;
			jaingquan = RoomConfig.jiangquan_80;
			taskCount = MissionDoneCount.taskThreeCount;
			break;
		default:
			break;
		}
		string tipString = string.Empty;
		// taskCount is always one of the three thresholds or 0 (unknown type), so this returns
		// only for an unknown type, unless a threshold is itself 0; a valid type reaches the
		// broadcast below.
		if (taskCount != MissionDoneCount.taskOneCount && taskCount != MissionDoneCount.taskTwoCount && taskCount != MissionDoneCount.taskThreeCount) {
			return;
		}

		// The wording depends on which reward is zero: coins only, tickets only, or both. If both
		// are 0, the first form is used and reports 0 coins.
		if (jaingquan == 0) {
			tipString = "【任务】恭喜【" + nickName + "】在" + gameName + level + "金币场完成" + taskCount + "局,奖励:" + money + "金币.";
		} else if (money == 0) {
			tipString = "【任务】恭喜【" + nickName + "】在" + gameName + level + "金币场完成" + taskCount + "局,奖励:" + jaingquan + "张奖券.";
		} else {
			tipString = "【任务】恭喜【" + nickName + "】在" + gameName + level + "金币场完成" + taskCount + "局,奖励:" + money + "金币 + " + jaingquan + "张奖券.";
		}

		// InitCharArray builds the fixed-length Content array from the trimmed text, with length
		// 512 and ' ' as fill. The message is then sent with codes 200 and 600 through a newly
		// created SmartFox instance.
		msg.Content = DataParse.InitCharArray(tipString.Trim().ToCharArray(), 512, ' ');
		SmartFox sfs = new SmartFox();
		sfs.SendData<MessageStruct.taskSystemTip>(msg, 200, 600);
	}

	///游戏局数任务
	public void ResponseGameCount(object message)
	{
		// Only gameCount changes here; thresholds and rewards stay as loaded, and no counters are
		// redrawn.
		PlayCount msg = DataParse.AnalysisData<PlayCount> ((byte[])message);
		Debug.Log ("======================update game count:" + msg.playCount);
		RoomConfig.gameCount = msg.playCount;
		// Reaching exactly the last threshold shows the completed mark and removes the click
		// component, like the else branch of ResponseRoomConfig. Counts that match neither branch
		// leave the button as it is.
		if (RoomConfig.gameCount == MissionDoneCount.taskThreeCount) {
			Common.FindChild (Mission_Button, "mision_compleat").GetComponent<MeshRenderer> ().enabled = true;
			ButtonAction ba = Mission_Button.GetComponent<ButtonAction> ();
			if (ba != null) {
				MonoBehaviour.Destroy (ba);

			}

		} else if (RoomConfig.gameCount == 1) {
			Common.FindChild (Mission_Button, "mision_compleat").GetComponent<MeshRenderer> ().enabled = false;

			ButtonAction ba=Mission_Button.GetComponent<ButtonAction>();
			if(ba==null){
				Mission_Button.AddComponent<ButtonAction>();
				Mission_Button.GetComponent<ButtonAction> ().OnClicked = (() => {
					if (Mission_Content.active) {
						Mission_Content.SetActiveRecursively (false);
					} else { 
						Mission_Content.SetActiveRecursively (true);
						UpdateTaskContent ();
					}
				});
			}





		}



	}

	///刷新任务界面
	public void UpdateTaskContent()
	{
		// Returns before any lookup when ResponseRoomConfig has not yet created the button, so
		// earlier calls do nothing.
		if (Mission_Button == null) {
			return;
		}
 	
		// Panel texts are refreshed only while the panel is visible; the toggle handler calls this
		// method again on opening.
		if (Mission_Content.active) {
			GameObject duiju1 = Common.FindChild (Mission_Content, "duiju1");
			GameObject duiju1_ = Common.FindChild (Mission_Content, "duiju1_");
			GameObject prizent_money = Common.FindChild (Mission_Content, "prizent_money");
			GameObject prizent_lottery = Common.FindChild (Mission_Content, "prizent_lottery");
			duiju1.GetComponent<SpriteText> ().Text = RoomConfig.gameCount.ToString ();
			// Shows the first threshold the count has not reached, along with that tier's rewards.
			// Example: with thresholds 2, 4, 8 and gameCount 3, the target shown is 4 with the _40
			// rewards. At 8 or more, the last tier is shown.
			if (RoomConfig.gameCount < MissionDoneCount.taskOneCount) {
				duiju1_.GetComponent<SpriteText> ().Text = MissionDoneCount.taskOneCount.ToString ();
				prizent_money.GetComponent<SpriteText> ().Text = RoomConfig.money_20.ToString ();
				prizent_lottery.GetComponent<SpriteText> ().Text = RoomConfig.jiangquan_20.ToString (); 
			} else if (RoomConfig.gameCount < MissionDoneCount.taskTwoCount) {
				duiju1_.GetComponent<SpriteText> ().Text = MissionDoneCount.taskTwoCount.ToString ();
				prizent_money.GetComponent<SpriteText> ().Text = RoomConfig.money_40.ToString ();
				prizent_lottery.GetComponent<SpriteText> ().Text = RoomConfig.jiangquan_40.ToString (); 
			} else {
				duiju1_.GetComponent<SpriteText> ().Text = MissionDoneCount.taskThreeCount.ToString ();
				prizent_money.GetComponent<SpriteText> ().Text = RoomConfig.money_80.ToString ();
				prizent_lottery.GetComponent<SpriteText> ().Text = RoomConfig.jiangquan_80.ToString (); 
			}
		}
		// The button's own counter uses the same threshold choice without rewards and is updated
		// whether or not the panel is open.
		GameObject duiju = Common.FindChild (Mission_Button, "duiju");
		GameObject duiju_ = Common.FindChild (Mission_Button, "duiju_");
		duiju.GetComponent<SpriteText> ().Text = RoomConfig.gameCount.ToString ();
		if (RoomConfig.gameCount < MissionDoneCount.taskOneCount) {
			duiju_.GetComponent<SpriteText> ().Text = MissionDoneCount.taskOneCount.ToString ();
		} else if (RoomConfig.gameCount < MissionDoneCount.taskTwoCount) {
			duiju_.GetComponent<SpriteText> ().Text = MissionDoneCount.taskTwoCount.ToString ();
		} else {
			duiju_.GetComponent<SpriteText> ().Text = MissionDoneCount.taskThreeCount.ToString ();
		}
	}

	public void DestroyMissionTip()
	{
		if (this.Mission_Tip != null) {
			GameObject.Destroy (Mission_Tip);
		}
	}

	public void TaskPrizeTip()
	{
		Debug.Log ("奖励提示——————————————-");
		// Mission_Type is cleared before the popup is built, so each prize message yields one
		// popup and a repeat call does nothing.
		if (Mission_Type != 0) 
		{
			Mission_Type = 0;

			switch (GlobalClass.CurrentRoomInfo.GameID)
			{
			case (int)varGameType.YanBianMaJiang:
				Mission_Tip = Object.Instantiate((GameObject)AssetsLoader.MaJiangRes.spare1["MIssionTip"]) as GameObject;
				// For this game type only, an object named Effect found in the scene is also
				// scheduled for destruction after 4 seconds.
				Object.Destroy(GameObject.Find("Effect"), 4);
				break;
			case (int)varGameType.YanBianHongShi:
				Mission_Tip = Object.Instantiate((GameObject)YbhsResourceInAssetsBundle.Prefabs["MIssionTip"]) as GameObject;
				break;
			}

			GameObject mision_money = Common.FindChild (Mission_Tip, "mision_money");
			GameObject mision_prizent = Common.FindChild (Mission_Tip, "mision_prizent");
			GameObject mision_persent = Common.FindChild (Mission_Tip, "mision_persent");
			GameObject mision_persent_ = Common.FindChild (Mission_Tip, "mision_persent_");
			// Non-VIP players see 0 in both percentage labels; VIP players see the room's
			// vipProPor.
			if (GlobalClass.CurrentPlayer.IsVIP > 0) {
				mision_persent.GetComponent<SpriteText> ().Text = RoomConfig.vipProPor.ToString ();
				mision_persent_.GetComponent<SpriteText> ().Text = RoomConfig.vipProPor.ToString ();
			} else {
				mision_persent.GetComponent<SpriteText> ().Text = "0";
				mision_persent_.GetComponent<SpriteText> ().Text = "0";
			}

			// The tier comes from an exact match of gameCount with a threshold. The three checks
			// are independent, so if thresholds are equal the later tier wins. A count matching
			// none leaves the prefab's texts unchanged.
			if (RoomConfig.gameCount == MissionDoneCount.taskOneCount) {
				mision_money.GetComponent<SpriteText> ().Text = RoomConfig.money_20.ToString ();
				mision_prizent.GetComponent<SpriteText> ().Text = RoomConfig.jiangquan_20.ToString ();
			}
			if (RoomConfig.gameCount == MissionDoneCount.taskTwoCount) {
				mision_money.GetComponent<SpriteText> ().Text = RoomConfig.money_40.ToString ();
				mision_prizent.GetComponent<SpriteText> ().Text = RoomConfig.jiangquan_40.ToString ();
			}
			if (RoomConfig.gameCount == MissionDoneCount.taskThreeCount) {
				mision_money.GetComponent<SpriteText> ().Text = RoomConfig.money_80.ToString ();
				mision_prizent.GetComponent<SpriteText> ().Text = RoomConfig.jiangquan_80.ToString ();
			}
		}
	}
}
