/*
 * Draws an IMGUI chat panel and keeps its recent message history. Draw runs once per GUI pass and
 * opens three windows: window 10 holds the input row and mode buttons, window 11 holds the
 * scrolling message list, and window 13 lists friends while the picker is open. Typed text leaves
 * through SendBtn, which sends it to the form or to a SmartFox connection depending on the current
 * mode. The Add methods append timestamped ChatMessage entries to the shared messages list and
 * push the list's scroll offset to the bottom. Mode, popup flags, selected friend and input text
 * live in fields that persist across frames and are shared by the window callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YBHS_Chat
{
	/// <summary>
	/// Input mode that SendBtn branches on; the mode buttons in PublicChat switch between the
	/// values.
	/// </summary>
	private enum ChatEnum
	{
		PUBLIC_CHAT,
		PRIVATE_CHAT,
		LABA
	}

	/// <summary>
	/// Outer panel rectangle; Draw stores GUI.Window's return value back here, so a dragged panel
	/// keeps its new position.
	/// </summary>
	private Rect PubChatRect;

	public int posX;

	public int posY;

	/// <summary>
	/// Message history, oldest first. Every Add method removes index 0 once the count reaches 20
	/// before it appends, so the list holds at most 20 ChatMessage objects.
	/// </summary>
	private ArrayList messages = new ArrayList();

	private GUIStyle PublicChatStyle;

	private GUIStyle ImageStyle;

	private GUIStyle SystemStyle;

	private GUIStyle VIPNameStyle;

	private GUIStyle SystemNameStyle;

	private GUIStyle NormalNameStyle;

	private GUIStyle LabaStyle;

	private GUIStyle PrivateChatStyle;

	private GUIStyle UserEventStyle;

	private GUIStyle SystemJiesuanNameStyle;

	private GUIStyle SystemJiesuanStyle;

	/// <summary>
	/// Scroll offset of the message list. The Add methods set y far beyond the content height, and
	/// the scroll view clamps it to the bottom, so the newest entry is shown.
	/// </summary>
	private Vector2 TalkContentScrollPostion = new Vector2(0f, 0f);

	private string TalkContent = string.Empty;

	private CommonParent Form;

	private YBHS_Chat.ChatEnum GameChatEnum;

	/// <summary>
	/// True while the drop-up that offers the other chat mode is open.
	/// </summary>
	private bool ShowSelectChatEnum;

	/// <summary>
	/// True while window 13 with the friend list is shown.
	/// </summary>
	private bool ShowSelectFriends;

	/// <summary>
	/// Only the width of this rectangle is read later, because Draw recomputes its position from
	/// the panel every frame.
	/// </summary>
	private Rect SelectFriendsRect;

	/// <summary>
	/// Receives window 11's returned rect, but Draw always passes ChatScrollRect, so the list
	/// window does not move on its own.
	/// </summary>
	private Rect ChatRect;

	/// <summary>
	/// One-shot request; the next PublicChat pass focuses the input field and clears the flag.
	/// </summary>
	private bool SetFocusControl;

	/// <summary>
	/// Maximum width of a message's header row (icon, name, time).
	/// </summary>
	private float ScrollviewWidth1;

	/// <summary>
	/// Width of a message's body row.
	/// </summary>
	private float ScrollviewWidth2;

	public string SelectFriendName = string.Empty;

	private Vector2 SelectFriendScrollPostion = new Vector2(0f, 0f);

	/// <summary>
	/// Rebuilt each time the friend drop-down button is clicked and read by ShowFriends.
	/// </summary>
	private List<MessageStruct.FriendInfo> tempFriendList = new List<MessageStruct.FriendInfo>();

	public Rect ChatScrollRect;

	public Rect TalkContentRect;

	public Rect SentButtonRect;

	/// <summary>
	/// Derives every rectangle from the panel origin and size. For example, left 10, right 300,
	/// width 260 gives ChatRect (22, 326, 240, 100), ChatScrollRect (20, 326, 240, 100),
	/// ScrollviewWidth1 80 and ScrollviewWidth2 223. The second parameter is used as the top
	/// coordinate.
	/// </summary>
	public YBHS_Chat(int left, int right, int width, int height, CommonParent form)
	{
		this.Form = form;
		this.posX = left - 2;
		this.posY = right;
		this.SelectFriendsRect = new Rect((float)(left + 41), (float)(right + 41), 106f, 100f);
		this.PubChatRect = new Rect((float)left, (float)right, (float)width, (float)height);
		this.ChatRect = new Rect((float)(left + 12), (float)(right + 26), (float)(width - 20), 100f);
		// This rectangle and SentButtonRect use fixed coordinates that are local to window 10,
		// because they are drawn inside it.
		this.TalkContentRect = new Rect(43f, 140f, 190f, 25f);
		this.ChatScrollRect = new Rect(this.PubChatRect.x + 10f, this.PubChatRect.y + 26f, this.ChatRect.width, this.ChatRect.height);
		this.SentButtonRect = new Rect(232f, 142f, 20f, 20f);
		this.ScrollviewWidth1 = this.PubChatRect.width - 180f;
		this.ScrollviewWidth2 = this.PubChatRect.width - 37f;
		// All ten styles use the font stored under the same key in the loader's font table, at
		// size 12, with word wrap on. They differ mainly in colour, padding and alignment.
		this.PublicChatStyle = new GUIStyle();
		this.PublicChatStyle.normal.textColor = new Color(0.627451f, 0.6666667f, 1f);
		this.PublicChatStyle.wordWrap = true;
		this.PublicChatStyle.alignment = TextAnchor.LowerLeft;
		this.PublicChatStyle.imagePosition = ImagePosition.ImageAbove;
		this.PublicChatStyle.font = (AssetsLoader.LoadingRes.Fonts["msyh"] as Font);
		this.PublicChatStyle.fontSize = 12;
		this.PublicChatStyle.padding.top = 4;
		this.PublicChatStyle.padding.left = 5;
		this.VIPNameStyle = new GUIStyle();
		this.VIPNameStyle.normal.textColor = new Color(0.8666667f, 0.07058824f, 0.078431375f);
		this.VIPNameStyle.wordWrap = true;
		this.VIPNameStyle.alignment = TextAnchor.LowerLeft;
		this.VIPNameStyle.font = (AssetsLoader.LoadingRes.Fonts["msyh"] as Font);
		this.VIPNameStyle.fontSize = 12;
		this.VIPNameStyle.padding.top = 4;
		this.VIPNameStyle.padding.left = 2;
		this.NormalNameStyle = new GUIStyle();
		this.NormalNameStyle.normal.textColor = new Color(0.11764706f, 0.50980395f, 0.3529412f);
		this.NormalNameStyle.wordWrap = true;
		this.NormalNameStyle.alignment = TextAnchor.LowerLeft;
		this.NormalNameStyle.font = (AssetsLoader.LoadingRes.Fonts["msyh"] as Font);
		this.NormalNameStyle.fontSize = 12;
		this.NormalNameStyle.padding.top = 4;
		this.NormalNameStyle.padding.left = 2;
		this.LabaStyle = new GUIStyle();
		this.LabaStyle.normal.textColor = new Color(0.78431374f, 1f, 0f);
		this.LabaStyle.wordWrap = true;
		this.LabaStyle.alignment = TextAnchor.LowerLeft;
		this.LabaStyle.font = (AssetsLoader.LoadingRes.Fonts["msyh"] as Font);
		this.LabaStyle.fontSize = 12;
		this.LabaStyle.padding.left = 2;
		this.PrivateChatStyle = new GUIStyle();
		this.PrivateChatStyle.normal.textColor = new Color(0.078431375f, 0.54901963f, 0.9019608f);
		this.PrivateChatStyle.wordWrap = true;
		this.PrivateChatStyle.alignment = TextAnchor.LowerLeft;
		this.PrivateChatStyle.font = (AssetsLoader.LoadingRes.Fonts["msyh"] as Font);
		this.PrivateChatStyle.fontSize = 12;
		this.PrivateChatStyle.padding.top = 2;
		this.PrivateChatStyle.padding.left = 2;
		this.SystemNameStyle = new GUIStyle();
		this.SystemNameStyle.normal.textColor = new Color(0.85882354f, 0.07058824f, 0.68235296f);
		this.SystemNameStyle.wordWrap = true;
		this.SystemNameStyle.alignment = TextAnchor.LowerLeft;
		this.SystemNameStyle.font = (AssetsLoader.LoadingRes.Fonts["msyh"] as Font);
		this.SystemNameStyle.fontSize = 12;
		this.SystemNameStyle.padding.top = 4;
		this.SystemStyle = new GUIStyle();
		this.SystemStyle.normal.textColor = new Color(0.85882354f, 0.07058824f, 0.68235296f);
		this.SystemStyle.wordWrap = true;
		this.SystemStyle.alignment = TextAnchor.LowerLeft;
		this.SystemStyle.imagePosition = ImagePosition.ImageAbove;
		this.SystemStyle.font = (AssetsLoader.LoadingRes.Fonts["msyh"] as Font);
		this.SystemStyle.fontSize = 12;
		this.SystemStyle.padding.top = 4;
		this.SystemStyle.padding.left = 3;
		this.SystemJiesuanNameStyle = new GUIStyle();
		this.SystemJiesuanNameStyle.normal.textColor = new Color(0.29411766f, 0.9529412f, 0.9764706f);
		this.SystemJiesuanNameStyle.wordWrap = true;
		this.SystemJiesuanNameStyle.alignment = TextAnchor.LowerLeft;
		this.SystemJiesuanNameStyle.font = (AssetsLoader.LoadingRes.Fonts["msyh"] as Font);
		this.SystemJiesuanNameStyle.fontSize = 12;
		this.SystemJiesuanNameStyle.padding.top = 4;
		this.SystemJiesuanNameStyle.padding.left = 2;
		this.SystemJiesuanStyle = new GUIStyle();
		this.SystemJiesuanStyle.normal.textColor = new Color(0.29411766f, 0.9529412f, 0.9764706f);
		this.SystemJiesuanStyle.wordWrap = true;
		this.SystemJiesuanStyle.alignment = TextAnchor.LowerLeft;
		this.SystemJiesuanStyle.imagePosition = ImagePosition.ImageAbove;
		this.SystemJiesuanStyle.font = (AssetsLoader.LoadingRes.Fonts["msyh"] as Font);
		this.SystemJiesuanStyle.fontSize = 12;
		this.SystemJiesuanStyle.padding.top = 4;
		this.SystemJiesuanStyle.padding.left = 3;
		this.UserEventStyle = new GUIStyle();
		this.UserEventStyle.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
		this.UserEventStyle.wordWrap = true;
		this.UserEventStyle.alignment = TextAnchor.LowerLeft;
		this.UserEventStyle.font = (AssetsLoader.LoadingRes.Fonts["msyh"] as Font);
		this.UserEventStyle.fontSize = 12;
		this.ImageStyle = new GUIStyle();
		this.ImageStyle.normal.textColor = new Color(0f, 0.5882353f, 0.23529412f);
		this.ImageStyle.wordWrap = true;
		this.ImageStyle.alignment = TextAnchor.UpperLeft;
		this.ImageStyle.font = (AssetsLoader.LoadingRes.Fonts["msyh"] as Font);
		this.ImageStyle.fontSize = 12;
		this.ImageStyle.imagePosition = ImagePosition.ImageLeft;
	}

	public void Draw()
	{
		// Lets the shared helper adjust the panel rect by reference before the window is drawn.
		UICommon.WindowAbs(ref this.PubChatRect);
		this.PubChatRect = GUI.Window(10, this.PubChatRect, new GUI.WindowFunction(this.PublicChat), string.Empty, "chat_bg");
		// Keeps the panel behind the list window and any popups.
		GUI.BringWindowToBack(10);
		this.ChatRect = GUI.Window(11, this.ChatScrollRect, new GUI.WindowFunction(this.ChatDropDown), string.Empty, "NoneStyle");
		// The mode drop-up buttons in window 10 overlap the list area, so window 11 is pushed
		// behind window 10 while a popup is open so those buttons stay on top.
		if (this.ShowSelectChatEnum || this.ShowSelectFriends)
		{
			GUI.BringWindowToBack(11);
		}
		if (this.ShowSelectFriends)
		{
			// The picker is anchored at the panel position plus (41, 35) on every frame, so it
			// follows the panel when the panel is dragged.
			this.SelectFriendsRect = GUI.Window(13, new Rect(this.PubChatRect.x + 41f, this.PubChatRect.y + 35f, this.SelectFriendsRect.width, 100f), new GUI.WindowFunction(this.ShowFriends), string.Empty, "friends_box");
			GUI.BringWindowToFront(13);
		}
	}

	private void PublicChat(int id)
	{
		// In private mode the input field is drawn further down with a narrower rect, leaving room
		// for the friend-name box.
		if (this.GameChatEnum != YBHS_Chat.ChatEnum.PRIVATE_CHAT)
		{
			GUI.SetNextControlName("txtMessage");
			this.TalkContent = GUI.TextField(this.TalkContentRect, this.TalkContent, "NoneStyle");
			if (this.SetFocusControl)
			{
				this.SetFocusControl = false;
				GUI.FocusWindow(10);
				GUI.FocusControl("txtMessage");
			}
		}
		// The send button and the Return key both trigger sending. An empty input, or a match
		// room, returns from the whole window function, so the controls below are not drawn for
		// that event.
		if (GUI.Button(this.SentButtonRect, string.Empty, "chat_enter") || (Event.current.isKey && Event.current.keyCode == KeyCode.Return))
		{
			if (this.TalkContent.Length <= 0)
			{
				return;
			}
			// In match rooms nothing is sent. An information message is buffered for the message
			// box instead, and the input is left as it is.
			if (GlobalClass.CurrentRoomInfo.bMatchRoom)
			{
				MessageBufferStruct item = new MessageBufferStruct
				{
					MsgType = MsgDialogType.Infomation,
					Msg = "比赛场不允许聊天！"
				};
				GlobalClass.MsgBox.AddToBuffer(item);
				return;
			}
			this.SendBtn();
		}
		// These offsets place the mode buttons at x 6, with the drop-up at y 114 and the
		// current-mode button at y 138.
		int num = 3;
		int num2 = 6;
		if (this.GameChatEnum == YBHS_Chat.ChatEnum.PRIVATE_CHAT)
		{
			GUI.SetNextControlName("txtMessage");
			this.TalkContent = GUI.TextField(new Rect(153f, 141f, 85f, 25f), this.TalkContent, "NoneStyle");
			// The returned text is discarded, so the box only shows the selected name and cannot
			// be edited.
			GUI.TextField(new Rect(41f, 143f, 86f, 20f), this.SelectFriendName, "friends_box");
			if (GUI.Button(new Rect(128f, 143f, 20f, 20f), string.Empty, "selectFriend_xiala"))
			{
				// Builds the picker list from the online friends, minus any friend whose userId
				// matches a user at the current desk. If no friend remains, the method returns and
				// the picker does not open.
				this.tempFriendList.Clear();
				this.tempFriendList.AddRange(GlobalClass.OnlineFriends);
				foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
				{
					if (user != null && this.tempFriendList.Exists((MessageStruct.FriendInfo item) => item.userId == user.UserID))
					{
						this.tempFriendList.Remove(this.tempFriendList.Find((MessageStruct.FriendInfo item) => item.userId == user.UserID));
					}
				}
				if (this.tempFriendList.Count <= 0)
				{
					return;
				}
				this.ShowSelectFriends = ((!this.ShowSelectFriends) ? true : false);
			}
			// The upper button appears only while the drop-up is open and switches to the other
			// mode. Leaving private mode also closes the friend picker.
			if (this.ShowSelectChatEnum && GUI.Button(new Rect((float)(12 - num2), (float)(117 - num), 24f, 24f), string.Empty, "publicchat"))
			{
				this.GameChatEnum = YBHS_Chat.ChatEnum.PUBLIC_CHAT;
				this.ShowSelectChatEnum = false;
				this.ShowSelectFriends = false;
			}
			// The lower button shows the current mode; clicking it toggles the drop-up.
			if (GUI.Button(new Rect((float)(12 - num2), (float)(141 - num), 24f, 24f), string.Empty, "privatechat"))
			{
				this.GameChatEnum = YBHS_Chat.ChatEnum.PRIVATE_CHAT;
				this.ShowSelectChatEnum = ((!this.ShowSelectChatEnum) ? true : false);
			}
		}
		// Runs after the private block, so a switch to public mode made above takes effect in the
		// same pass.
		if (this.GameChatEnum == YBHS_Chat.ChatEnum.PUBLIC_CHAT)
		{
			if (this.ShowSelectChatEnum && GUI.Button(new Rect((float)(12 - num2), (float)(117 - num), 24f, 24f), string.Empty, "privatechat"))
			{
				this.GameChatEnum = YBHS_Chat.ChatEnum.PRIVATE_CHAT;
				this.ShowSelectChatEnum = false;
			}
			if (GUI.Button(new Rect((float)(12 - num2), (float)(141 - num), 24f, 24f), string.Empty, "publicchat"))
			{
				this.GameChatEnum = YBHS_Chat.ChatEnum.PUBLIC_CHAT;
				this.ShowSelectChatEnum = ((!this.ShowSelectChatEnum) ? true : false);
			}
		}
	}

	private void ChatDropDown(int id)
	{
		// Each message gets a vertical group whose rows depend on its type. A type with no case
		// here adds only an empty group.
		this.TalkContentScrollPostion = GUILayout.BeginScrollView(this.TalkContentScrollPostion, new GUILayoutOption[0]);
		for (int i = 0; i < this.messages.Count; i++)
		{
			ChatMessage chatMessage = (ChatMessage)this.messages[i];
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			switch (chatMessage.type)
			{
			// Header row: a 5x5 spacer, the name and the time, limited to ScrollviewWidth1. The
			// body is drawn as a button that opens the index URL from UrlConfig.
			case ChatMessage.ChatType.JIESUAN:
				GUILayout.BeginHorizontal(new GUILayoutOption[]
				{
					GUILayout.MaxWidth(this.ScrollviewWidth1)
				});
				GUILayout.Label(string.Empty, new GUILayoutOption[]
				{
					GUILayout.Width(5f),
					GUILayout.Height(5f)
				});
				GUILayout.Label(chatMessage.name, this.SystemJiesuanNameStyle, new GUILayoutOption[]
				{
					GUILayout.Width(100f)
				});
				GUILayout.Label(chatMessage.time, this.SystemJiesuanNameStyle, new GUILayoutOption[]
				{
					GUILayout.Width(100f)
				});
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[]
				{
					GUILayout.MaxWidth(this.ScrollviewWidth2)
				});
				GUILayout.Label(string.Empty, this.SystemJiesuanStyle, new GUILayoutOption[]
				{
					GUILayout.Width(14f)
				});
				if (GUILayout.Button(chatMessage.message, this.SystemJiesuanStyle, new GUILayoutOption[0]))
				{
					Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
				}
				GUILayout.EndHorizontal();
				break;
			case ChatMessage.ChatType.SYSTEM:
				GUILayout.BeginHorizontal(new GUILayoutOption[]
				{
					GUILayout.MaxWidth(this.ScrollviewWidth1)
				});
				GUILayout.Label(string.Empty, new GUILayoutOption[]
				{
					GUILayout.Width(5f),
					GUILayout.Height(5f)
				});
				GUILayout.Label(chatMessage.name, this.SystemNameStyle, new GUILayoutOption[]
				{
					GUILayout.Width(100f)
				});
				GUILayout.Label(chatMessage.time, this.SystemNameStyle, new GUILayoutOption[]
				{
					GUILayout.Width(100f)
				});
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[]
				{
					GUILayout.MaxWidth(this.ScrollviewWidth2)
				});
				GUILayout.Label(string.Empty, this.SystemStyle, new GUILayoutOption[]
				{
					GUILayout.Width(14f)
				});
				if (GUILayout.Button(chatMessage.message, this.SystemStyle, new GUILayoutOption[0]))
				{
					Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
				}
				GUILayout.EndHorizontal();
				break;
			case ChatMessage.ChatType.PUBLICCHAT:
				// Public rows show a person icon, and the name is drawn in red style when the
				// message was marked VIP. The body row has a fixed width of ScrollviewWidth2, so
				// long text wraps.
				GUILayout.BeginHorizontal(new GUILayoutOption[]
				{
					GUILayout.MaxWidth(this.ScrollviewWidth1)
				});
				GUILayout.Label(string.Empty, "chat_rentou", new GUILayoutOption[]
				{
					GUILayout.Width(16f),
					GUILayout.Height(16f)
				});
				if (chatMessage.IsVIP)
				{
					GUILayout.Label(chatMessage.name, this.VIPNameStyle, new GUILayoutOption[]
					{
						GUILayout.Width(100f)
					});
				}
				else
				{
					GUILayout.Label(chatMessage.name, this.NormalNameStyle, new GUILayoutOption[]
					{
						GUILayout.Width(100f)
					});
				}
				GUILayout.Label(chatMessage.time, this.PublicChatStyle, new GUILayoutOption[]
				{
					GUILayout.Width(100f)
				});
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[]
				{
					GUILayout.Width(this.ScrollviewWidth2)
				});
				GUILayout.Label(string.Empty, this.PublicChatStyle, new GUILayoutOption[]
				{
					GUILayout.Width(12f)
				});
				GUILayout.Label(chatMessage.message, this.PublicChatStyle, new GUILayoutOption[0]);
				GUILayout.EndHorizontal();
				break;
			// Private rows use PrivateChatStyle for the name whichever IsVIP branch runs.
			case ChatMessage.ChatType.PRIVATECHAT:
				GUILayout.BeginHorizontal(new GUILayoutOption[]
				{
					GUILayout.MaxWidth(this.ScrollviewWidth1)
				});
				GUILayout.Label(string.Empty, "privatechat_flag", new GUILayoutOption[]
				{
					GUILayout.Width(14f),
					GUILayout.Height(13f)
				});
				if (chatMessage.IsVIP)
				{
					GUILayout.Label(chatMessage.name, this.PrivateChatStyle, new GUILayoutOption[]
					{
						GUILayout.Width(100f)
					});
				}
				else
				{
					GUILayout.Label(chatMessage.name, this.PrivateChatStyle, new GUILayoutOption[]
					{
						GUILayout.Width(100f)
					});
				}
				GUILayout.Label(chatMessage.time, this.PrivateChatStyle, new GUILayoutOption[]
				{
					GUILayout.Width(100f)
				});
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[]
				{
					GUILayout.Width(this.ScrollviewWidth2)
				});
				GUILayout.Label(string.Empty, this.PrivateChatStyle, new GUILayoutOption[]
				{
					GUILayout.Width(14f)
				});
				GUILayout.Label(chatMessage.message, this.PrivateChatStyle, new GUILayoutOption[0]);
				GUILayout.EndHorizontal();
				break;
			case ChatMessage.ChatType.LABA:
				GUILayout.BeginHorizontal(new GUILayoutOption[]
				{
					GUILayout.MaxWidth(this.ScrollviewWidth1)
				});
				GUILayout.Label(string.Empty, "labalaba", new GUILayoutOption[]
				{
					GUILayout.Width(13f),
					GUILayout.Height(16f)
				});
				if (chatMessage.IsVIP)
				{
					GUILayout.Label(chatMessage.name, this.LabaStyle, new GUILayoutOption[]
					{
						GUILayout.Width(100f)
					});
				}
				else
				{
					GUILayout.Label(chatMessage.name, this.LabaStyle, new GUILayoutOption[]
					{
						GUILayout.Width(100f)
					});
				}
				GUILayout.Label(chatMessage.time, this.LabaStyle, new GUILayoutOption[]
				{
					GUILayout.Width(100f)
				});
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[]
				{
					GUILayout.Width(this.ScrollviewWidth2)
				});
				GUILayout.Label(string.Empty, this.LabaStyle, new GUILayoutOption[]
				{
					GUILayout.Width(14f)
				});
				GUILayout.Label(chatMessage.message, this.LabaStyle, new GUILayoutOption[0]);
				GUILayout.EndHorizontal();
				break;
			// Join and leave entries are a single grey line, 25 high, without a name or time.
			case ChatMessage.ChatType.JOIN:
			case ChatMessage.ChatType.LEAVE:
				GUILayout.Label(chatMessage.message, this.UserEventStyle, new GUILayoutOption[]
				{
					GUILayout.Height(25f)
				});
				break;
			}
			GUILayout.EndVertical();
		}
		GUILayout.EndScrollView();
	}

	private void SendBtn()
	{
		if (this.TalkContent.Length <= 0)
		{
			return;
		}
		// Text whose byte length, as measured by Common.GetByteLengthOfString, is 256 or more is
		// dropped without any notice, and it stays in the input box.
		if (Common.GetByteLengthOfString(this.TalkContent) >= 256)
		{
			return;
		}
		if (this.GameChatEnum == YBHS_Chat.ChatEnum.PRIVATE_CHAT)
		{
			MessageStruct.FriendInfo selectFriend = default(MessageStruct.FriendInfo);
			// Matches the friend whose nickname, with NUL characters trimmed from both ends,
			// equals the selected name. When nothing matches, List.Find yields the default value.
			selectFriend = GlobalClass.MyFriendList.Find((MessageStruct.FriendInfo item) => new string(item.userNick).Trim(new char[1]).Equals(this.SelectFriendName.ToString()));
			if (this.SelectFriendName.Length <= 0)
			{
				return;
			}
			// The sender's own line is added to the history locally before it goes out.
			this.AddPrivateChatMessage(GlobalClass.CurrentPlayer.NickName, this.TalkContent, 0);
			SmartFox smartFox = new SmartFox();
			// The message goes over the SmartFox connection when it is connected; otherwise it
			// goes through the form, addressed by the friend's loginName in both cases.
			if (smartFox.IsConnected)
			{
				smartFox.SendChatMessage(this.TalkContent, selectFriend.loginName);
			}
			else
			{
				this.Form.SendChatMessage(this.TalkContent, selectFriend.loginName);
			}
		}
		else if (this.GameChatEnum == YBHS_Chat.ChatEnum.PUBLIC_CHAT)
		{
			this.Form.SendGameChat(this.TalkContent, GlobalClass.CurrentPlayer.NickName);
		}
		else
		{
			if (this.GameChatEnum != YBHS_Chat.ChatEnum.LABA)
			{
				return;
			}
			// A LABA message goes to the room by account name, and the global LabaCount is
			// decremented after each one.
			this.Form.SendRoomSpeakerMsg(this.TalkContent, GlobalClass.CurrentPlayer.Account);
			GlobalClass.LabaCount--;
		}
		// Reached only when a message was handed off, so input is cleared only on that path.
		this.TalkContent = string.Empty;
	}

	private void ShowFriends(int id)
	{
		// Content height is 100 plus 20 for each friend beyond five, which matches 20-pixel rows
		// in a 100-pixel viewport. For example, 8 friends gives 160, so the view scrolls by 60.
		float num = (float)(100 + ((this.tempFriendList.Count == 0 || this.tempFriendList.Count <= 5) ? 0 : ((this.tempFriendList.Count - 5) * 20)));
		this.SelectFriendScrollPostion = GUI.BeginScrollView(new Rect(0f, 0f, 106f, 100f), this.SelectFriendScrollPostion, new Rect(0f, 0f, 90f, num), false, false);
		for (int i = 0; i < this.tempFriendList.Count; i++)
		{
			if (GUI.Button(new Rect(0f, (float)(i * 20), 90f, 20f), new string(this.tempFriendList[i].userNick).Trim(new char[1]), "FriendName"))
			{
				// Choosing a friend stores the trimmed nickname that SendBtn later matches
				// against, and closes the picker.
				this.SelectFriendName = new string(this.tempFriendList[i].userNick).Trim(new char[1]);
				this.ShowSelectFriends = false;
			}
		}
		GUI.EndScrollView();
	}

	public void AddSystemMessage(string message)
	{
		// The oldest entry is trimmed before the match-room check, so in a match room a call
		// shortens the history without adding anything.
		if (this.messages.Count >= 20)
		{
			this.messages.RemoveAt(0);
		}
		if (GlobalClass.CurrentRoomInfo.bMatchRoom)
		{
			return;
		}
		ChatMessage chatMessage = new ChatMessage();
		chatMessage.type = ChatMessage.ChatType.SYSTEM;
		chatMessage.name = "【系统消息】";
		// The time string is three spaces followed by zero-padded HH:MM:SS; for example 9:05:30
		// becomes "   09:05:30".
		string text = "   ";
		text += ((DateTime.Now.Hour <= 9) ? ("0" + DateTime.Now.Hour.ToString()) : DateTime.Now.Hour.ToString());
		text += ":";
		text += ((DateTime.Now.Minute <= 9) ? ("0" + DateTime.Now.Minute.ToString()) : DateTime.Now.Minute.ToString());
		text += ":";
		text += ((DateTime.Now.Second <= 9) ? ("0" + DateTime.Now.Second.ToString()) : DateTime.Now.Second.ToString());
		chatMessage.time = text;
		// new char[1] is a single NUL character, so Trim strips NULs from both ends. Replace then
		// removes every space from the message.
		chatMessage.message = message.ToString().Trim(new char[1]).Replace(" ", string.Empty);
		this.messages.Add(chatMessage);
		this.TalkContentScrollPostion.y = 100000f;
	}

	public void AddPublicChatMessage(string name, string message)
	{
		if (this.messages.Count >= 20)
		{
			this.messages.RemoveAt(0);
		}
		UserInfo user = new UserInfo();
		// VIP status comes from the room user whose NickName exactly equals the raw name, before
		// the trimming below.
		user = GlobalClass.RoomUsersList.Find((UserInfo item) => item.NickName.Equals(name));
		ChatMessage chatMessage = new ChatMessage();
		chatMessage.type = ChatMessage.ChatType.PUBLICCHAT;
		string text = "   ";
		text += ((DateTime.Now.Hour <= 9) ? ("0" + DateTime.Now.Hour.ToString()) : DateTime.Now.Hour.ToString());
		text += ":";
		text += ((DateTime.Now.Minute <= 9) ? ("0" + DateTime.Now.Minute.ToString()) : DateTime.Now.Minute.ToString());
		text += ":";
		text += ((DateTime.Now.Second <= 9) ? ("0" + DateTime.Now.Second.ToString()) : DateTime.Now.Second.ToString());
		chatMessage.time = text;
		chatMessage.name = name.ToString().Trim(new char[1]).Replace(" ", string.Empty);
		// GameFilter is a '|'-separated word list. Each non-empty word is replaced by the same
		// number of asterisks; for example, with filter "ab|cd" the text "xaby" becomes "x**y".
		// Empty entries, such as those from "||" or a trailing '|', are skipped.
		string[] array = GlobalClass.GameFilter.Split(new char[]
		{
			'|'
		});
		for (int i = 0; i < array.Length; i++)
		{
			message = message.ToString().Trim(new char[1]);
			if (array[i].Length > 0) message = message.Replace(array[i], new string('*', array[i].Length));
			chatMessage.message = message;
		}
		if (user != null && user.IsVIP > 0)
		{
			chatMessage.IsVIP = true;
		}
		this.messages.Add(chatMessage);
		this.TalkContentScrollPostion.y = 1000000f;
	}

	public void AddPrivateChatMessage(string name, string message, int flag)
	{
		if (this.messages.Count >= 20)
		{
			this.messages.RemoveAt(0);
		}
		ChatMessage chatMessage = new ChatMessage();
		chatMessage.type = ChatMessage.ChatType.PRIVATECHAT;
		// The name is stored as given, without the trimming that public names get.
		chatMessage.name = name;
		string text = "   ";
		text += ((DateTime.Now.Hour <= 9) ? ("0" + DateTime.Now.Hour.ToString()) : DateTime.Now.Hour.ToString());
		text += ":";
		text += ((DateTime.Now.Minute <= 9) ? ("0" + DateTime.Now.Minute.ToString()) : DateTime.Now.Minute.ToString());
		text += ":";
		text += ((DateTime.Now.Second <= 9) ? ("0" + DateTime.Now.Second.ToString()) : DateTime.Now.Second.ToString());
		chatMessage.time = text;
		string[] array = GlobalClass.GameFilter.Split(new char[]
		{
			'|'
		});
		for (int i = 0; i < array.Length; i++)
		{
			message = message.ToString().Trim(new char[1]);
			if (array[i].Length > 0) message = message.Replace(array[i], new string('*', array[i].Length));
			chatMessage.message = message;
		}
		this.messages.Add(chatMessage);
		this.TalkContentScrollPostion.y = 100000f;
	}

	public void AddLabaMessage(string name, string message)
	{
		if (this.messages.Count >= 20)
		{
			this.messages.RemoveAt(0);
		}
		ChatMessage chatMessage = new ChatMessage();
		chatMessage.type = ChatMessage.ChatType.LABA;
		chatMessage.name = name;
		string text = "   ";
		text += ((DateTime.Now.Hour <= 9) ? ("0" + DateTime.Now.Hour.ToString()) : DateTime.Now.Hour.ToString());
		text += ":";
		text += ((DateTime.Now.Minute <= 9) ? ("0" + DateTime.Now.Minute.ToString()) : DateTime.Now.Minute.ToString());
		text += ":";
		text += ((DateTime.Now.Second <= 9) ? ("0" + DateTime.Now.Second.ToString()) : DateTime.Now.Second.ToString());
		chatMessage.time = text;
		string[] array = GlobalClass.GameFilter.Split(new char[]
		{
			'|'
		});
		for (int i = 0; i < array.Length; i++)
		{
			message = message.ToString().Trim(new char[1]);
			if (array[i].Length > 0) message = message.Replace(array[i], new string('*', array[i].Length));
			chatMessage.message = message;
		}
		this.messages.Add(chatMessage);
		this.TalkContentScrollPostion.y = 1000000f;
	}

	public void AddPlayerJoinMessage(string message)
	{
		if (this.messages.Count >= 20)
		{
			this.messages.RemoveAt(0);
		}
		// Join and leave entries go through the two-argument constructor, which receives no time
		// value from these methods.
		ChatMessage value = new ChatMessage(ChatMessage.ChatType.JOIN, message);
		this.messages.Add(value);
		this.TalkContentScrollPostion.y = 1000000f;
	}

	public void AddPlayerLeftMessage(string message)
	{
		if (this.messages.Count >= 20)
		{
			this.messages.RemoveAt(0);
		}
		ChatMessage value = new ChatMessage(ChatMessage.ChatType.LEAVE, message);
		this.messages.Add(value);
		this.TalkContentScrollPostion.y = 1000000f;
	}

	public void AddPublicJiesuanMessage(string message)
	{
		if (this.messages.Count >= 20)
		{
			this.messages.RemoveAt(0);
		}
		ChatMessage chatMessage = new ChatMessage();
		chatMessage.type = ChatMessage.ChatType.JIESUAN;
		chatMessage.name = "【结算信息】";
		string text = "   ";
		text += ((DateTime.Now.Hour <= 9) ? ("0" + DateTime.Now.Hour.ToString()) : DateTime.Now.Hour.ToString());
		text += ":";
		text += ((DateTime.Now.Minute <= 9) ? ("0" + DateTime.Now.Minute.ToString()) : DateTime.Now.Minute.ToString());
		text += ":";
		text += ((DateTime.Now.Second <= 9) ? ("0" + DateTime.Now.Second.ToString()) : DateTime.Now.Second.ToString());
		chatMessage.time = text;
		// Settlement text is stored as given, without the word filter or trimming.
		chatMessage.message = message.ToString();
		this.messages.Add(chatMessage);
		this.TalkContentScrollPostion.y = 1000000f;
	}
}
