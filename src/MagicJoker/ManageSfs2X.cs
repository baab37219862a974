/*
 * Runs the client side of one card table. Start joins the selected room, FixedUpdate pumps the
 * SmartFox event queue and sends pings, and OnExtensionResponse sends each JSON server message, by
 * its "_cmd" field, to a handler that redraws NGUI sprites for seats, hands and thrown cards.
 * UV_UPDATE_USERS fills players, myPlayer and sortedPlayerSite, which maps a server seat to a
 * screen slot (slot 0 is the local player), and most later handlers need that mapping. A local
 * throw goes CardThrowFunction, RequestValidation, UV_ALLOW_THROW, ThrowCards, UpdateMyCards, with
 * GlobalEngin.requestFlag gating each turn. The Determine coroutines fill
 * GlobalEngin.autoDeterminedCards, which Update plays when the auto button is pressed or a turn
 * times out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using SmartFoxClientAPI.Data;
using LitJson;

namespace MagicJoker
{
    /// <summary>
    /// Derives from GameParent, so names used here but not declared here (SmartClient,
    /// PublicMJoker_Chat, ChatSkin, PublicSkin, GameInvateShow, LaBaInvateShow, LostConnectType,
    /// BackToHall, IsFullScrren) are base-class members. The overrides below are the SmartFox
    /// callbacks through which every server event reaches this table.
    /// </summary>
    public class ManageSfs2X : GameParent
    {
        const string NPC_NAME = "";

        /// <summary>
        /// Command names passed to SendXtMessage. prepareGame sends SET_READY, FixedUpdate sends
        /// UV_PING, ThrowCards sends UV_THROW_CARDS and RequestValidation sends
        /// UV_REQUEST_VAILDATE_CARDS, each to the room named by GlobalEngin.curRoom.
        /// </summary>
        const string SET_READY = "rd";
        const string UV_PING = "up";
        const string UV_THROW_CARDS = "utc";
        const string UV_REQUEST_VAILDATE_CARDS = "urvc";
        /// <summary>
        /// Seconds of accumulated FixedUpdate time between two pings; pingTime goes back to zero
        /// after each send.
        /// </summary>
        const float UV_PING_INTERVAL = 3.0f;

        /// <summary>
        /// Payload keys. A card list travels under UV_CARDS as '@'-joined records of the form
        /// kind:value, with a third :virtual field when the kind number is above 4.
        /// </summary>
        const string UV_CARDS = "ucd";
        const string UV_COINS = "ucn";
        /// <summary>
        /// Literal sent for an empty card list (a pass) and mapped back to zero cards by
        /// ConvertToCardList, so it must match on both sides of the wire.
        /// </summary>
        const string EMPTY_CARDS = "empty";

        /// <summary>
        /// Values OnExtensionResponse compares against "_cmd", mixed with the keys it reads from
        /// the same JsonData object (UV_USER_ID, UV_FIRST_MOVE, UV_USERS_LIST, UV_ZZZ_COUNT,
        /// UV_GAME_RESULT, UV_SERVER_TIME, UV_CARDS_COUNT).
        /// </summary>
        const string UV_GAME_OVER = "gov";
        const string UV_GAME_START = "gst";
        const string UV_DEAL = "dl";
        const string UV_USER_JOIN = "uj";
        const string UV_USER_READY = "urd";
        const string UV_USER_ID = "uid";
        const string UV_NPC_FLAG = "unf";
        const string UV_LEAVE_REQUEST = "lr";
        const string UV_THROW_REQUEST = "utr";
        const string UV_FIRST_MOVE = "fm";
        const string UV_BROACAST_THROW = "ubt";
        const string UV_UPDATE_USERS = "uuu";
        const string UV_USERS_LIST = "uul";
        const string UV_BROAD_USER_CARDS = "ubuc";
        const string UV_ALLOW_THROW = "uat";
        const string UV_GAME_WARNING = "ugw";
        const string UV_IGNORE_THROW = "uit";
        const string UV_SET_USER_ID = "usui";
        const string UV_PREDEAL_START = "ups";
        const string UV_PREDEAL_OVER = "upo";
        const string UV_ZZZ_COUNT = "uzc";
        const string UV_GAME_RESULT = "ugr";
        const string UV_LEAVE_RESPONSE = "ulres";
        const string UV_NOTIFY_TIME = "unt";
        const string UV_SERVER_TIME = "ust";
        const string UV_KICK_USER = "uku";
        const string UV_CARDS_COUNT = "ucc";

        /// <summary>
        /// Cards of the latest broadcast throw by another player, parsed and possibly re-sorted in
        /// UpdateAllPlayersCardInfo before they are drawn in that player's slot.
        /// </summary>
        List<CardClass> animCard;
        Vector2 animTargetPos;
        Texture2D animTexture;

        /// <summary>
        /// Running total of Time.deltaTime since the last ping. It only grows while
        /// GlobalEngin.logged is true.
        /// </summary>
        float pingTime = 0.0f;

        Vector2 sp = Vector2.zero;
        Vector2 spNil = Vector2.zero;

        /// <summary>
        /// Every seated player except the local one. The local player is kept apart in myPlayer and
        /// is never added here, so loops over players never touch slot 0.
        /// </summary>
        List<PlayerClass> players = new List<PlayerClass>();

        /// <summary>
        /// Rebuilt on every UV_UPDATE_USERS. GetSiteNum, GetUserName, GetCardCount and the
        /// UV_NOTIFY_TIME handler dereference it, so they need a user list that has already named
        /// GlobalEngin.myUserId.
        /// </summary>
        PlayerClass myPlayer;
        /// <summary>
        /// playerPos is indexed by screen slot. sortedPlayerPos and sortedPlayerSite are indexed by
        /// server seat (0..4), and sortedPlayerSite holds the screen slot used in every
        /// PlayerThemaN and PlayersPutCardPanel/PlayerN object path.
        /// </summary>
        Vector2[] playerPos = new Vector2[5];
        Vector2[] sortedPlayerPos = new Vector2[5];
        int[] sortedPlayerSite = new int[5];
        /// <summary>
        /// True when the current UV_THROW_REQUEST opens a trick. UV_IGNORE_THROW reads it to choose
        /// between an automatic throw (through ignoreThrowTimeFlag) and a local pass, and
        /// UV_ALLOW_THROW clears it.
        /// </summary>
        bool firstMoveFlag = false;
        /// <summary>
        /// Set while the SelNilPanel chooser is open. While it is true, CardThrowFunction and
        /// AutoCardThrowFunction skip rebuilding determinedCards, so the pending choice is not
        /// overwritten. SelectandThrowNil, prepareGame and the timeout paths clear it.
        /// </summary>
        bool nilSelFlag = false;
        PlayerClass firstMovePlayer;
        /// <summary>
        /// Clones of the most recent nonempty throw by another player. A pass leaves it unchanged,
        /// so it stays the set to beat. DetermineThrowCardInactively receives this list when the
        /// local player must answer.
        /// </summary>
        List<CardClass> lastThrownCards = new List<CardClass>();

        /// <summary>
        /// Both set from UV_GAME_OVER. zzzCount is copied into every MatchResultClass built for
        /// that result.
        /// </summary>
        int winnerId = -1;
        int zzzCount = 0;
        float prepareTime = 0.0f;
        bool isPrepared = false;
        /// <summary>
        /// Set by CardAutoFunction and consumed by Update once GlobalEngin.determinedFlag is true,
        /// so the auto choice is played on a later frame.
        /// </summary>
        bool isAutoCardBtn = false;

        /// <summary>
        /// Indexed by ShowCards: 52 and 53 for card values 18 and 19, and (kind - 1) * 13 +
        /// original value - 1 for every other card.
        /// </summary>
        Texture2D[] cardTexture = new Texture2D[55];

        int firstMoveUserId = -1;

        AnnouncementView MJoker_announcementView;
        bool ShowExitDiag;
        bool ShowSetup;
        /// <summary>
        /// While true, OnGUI draws the vertical master-volume slider near the top right corner.
        /// </summary>
        public bool ShowSoundslider;
        Rect SuonaBtn;
        /// <summary>
        /// Centered using the screen size at construction time. GUI.Window returns the dragged
        /// rectangle, and OnGUI stores it back here.
        /// </summary>
        Rect ExitRect = new Rect(Screen.width / 2 - 163, Screen.height / 2 - 80, 327, 160);
        Rect SetupRect = new Rect(Screen.width / 2 - 158, Screen.height / 2 - 155, 288, 229);
        /// <summary>
        /// Slider position for the combined volume. The slider is inverted: both DDZMemory volumes
        /// become 1 - AllSoundvolume, and MJoker_Setup and GetGameSetting derive it back as 1 minus
        /// their average. Example: Bgvolume 0.6 and Effectvolume 0.8 give 1 - 0.7 = 0.3.
        /// </summary>
        float AllSoundvolume = 0.3f;

        public ManageSfs2X()
        {

        }

        // Use this for initialization
        void Start()
        {
            // init runs before the join so OnGUI finds its chat, invite and announcement objects
            // on the first frame. The room name is "Room" plus the selected index, e.g. index 3
            // gives "Room3", and GetRoomByName must find a room of that name for the later GetName
            // calls to work.
            Application.targetFrameRate = 60;
            init();
            string RoomName = "Room" + GlobalEngin.selectedRoomIndex.ToString();
            Debug.Log("=====roomName=======" + RoomName);
            GlobalEngin.curRoom = SmartClient.GetRoomByName(RoomName);
            Debug.Log("=====curRoom=======" + GlobalEngin.curRoom.GetName());
            SmartClient.JoinRoom(GlobalEngin.curRoom.GetName());
        }

        /// <summary>
        /// Creates the chat window, invite helpers and announcement view that OnGUI draws every
        /// frame, and loads the stored volumes. OnGUI dereferences all of these, so init must run
        /// before the first OnGUI.
        /// </summary>
        void init()
        {
            PublicMJoker_Chat = new MJokerGameChat(Screen.width - 258, 570, 258, 162, this);
            PublicMJoker_Chat.ShowChatWindow = true;
            ChatSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
            PublicSkin = AssetsLoader.LoadingRes.GUIskin["HallSkin"] as GUISkin;
            PublicSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
            GameInvateShow = new GameInvate(this, ChatSkin);
            // Laba button anchored 76 px from the right edge and 186 px from the bottom, using the
            // screen size at this moment.
            SuonaBtn = new Rect(Screen.width - 76, Screen.height - 186, 66, 25);
            LaBaInvateShow = new LaBaInvate(this, ChatSkin);
            // The window rect is placed on screen; the other laba rects are offsets inside that
            // window, used by LaBaInvate when it draws.
            LaBaInvateShow.LaBaRect = new Rect(Screen.width / 2 - 158, Screen.height / 2 - 155, 255, 244);
            LaBaInvateShow.LabaBtnRect = new Rect(100, 210, 54, 23);
            LaBaInvateShow.MessageRect = new Rect(20, 86, 220, 58);
            LaBaInvateShow.NumRect = new Rect(98, 37, 40, 20);
            LaBaInvateShow.MesRect = new Rect(91, 57, 40, 20);
            LaBaInvateShow.LabaCloseRect = new Rect(229, 13, 12, 11);
            LaBaInvateShow.NullTipRect = new Rect(30, 185, 200, 35);
            // Fills DDZMemory.Effectvolume, DDZMemory.Bgvolume and AllSoundvolume from PlayerPrefs
            // before OnGUI first shows a slider.
            GetGameSetting();
            MJoker_announcementView = new AnnouncementView(PublicSkin);
        }

        public override void OnApplicationQuit()
        {
            base.OnApplicationQuit();
            Debug.Log("Disconnected");
        }

        public override void OnConnectionLost()
        {
            // Only disconnects the client. This class does not change scene here.
            SmartClient.Disconnect();
        }

        public override void OnJoinRoom(Room room)
        {
            // logged turns on the pings in FixedUpdate. isPlaying is false until UV_GAME_START
            // arrives.
            GlobalEngin.logged = true;
            GlobalEngin.isPlaying = false;

            // The Ready button becomes usable only when its sprite, collider and UIButton are all
            // enabled. ReadyButtonPressedMessage and UV_GAME_OVER toggle the same three together.
            GameObject.Find("UIButtonContainer/Btn_Ready").GetComponent<UISprite>().enabled = true;
            GameObject.Find("UIButtonContainer/Btn_Ready").collider.enabled = true;
            GameObject.Find("UIButtonContainer/Btn_Ready").GetComponent<UIButton>().enabled = true;
        }

        public override void OnUserExitRoom(int roomId, int userId, string userName)
        {
            // Only the local user's exit reloads the room-list scene; exits of other users change
            // nothing here.
            if (userId == GlobalEngin.myUserId)
            {
                Application.LoadLevel("MagicJokerRoom");
            }
        }

        /// <summary>
        /// Clears the thrown-card area of every seat when a trick opens. For each other player and
        /// then for slot 0 it hides the six card slots, their value overlays and the pass message,
        /// and it hides the firstPlayerMark1 badges only in the slot equal to
        /// GlobalEngin.firstThrowSite.
        /// </summary>
        private void RefreshAllPlayersCardInfo(int uid)
        {
            int sortedSite;
            for(int i=0;i<players.Count;i++)
            {
                // GetSiteNum returns a server seat, and sortedPlayerSite turns it into the screen
                // slot used in the object paths.
                sortedSite = players[i].GetSiteNum();
                // Each slot has six thrown-card children named 0..5, each with a NumK overlay and
                // a firstPlayerMark1 badge.
                for (int k=0;k<6;k++)
                {
                    GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[sortedSite] + "/" + k + "/Num" + k).gameObject.GetComponent<UISprite>().enabled = false;
                    GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[sortedSite] + "/" + k).gameObject.GetComponent<UISprite>().enabled = false;
                    if(sortedPlayerSite[sortedSite] == GlobalEngin.firstThrowSite)
                    {
                        GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[sortedSite] + "/" + k + "/firstPlayerMark1").gameObject.GetComponent<UISprite>().enabled = false;
                    }
                }
                GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[sortedSite] + "/Message").GetComponent<UISprite>().enabled = false;
            }
            // Slot 0 is handled separately because the local player is not in players.
            for (int k = 0; k < 6; k++)
            {
                GameObject.Find("PlayersPutCardPanel/Player0/" + k + "/Num" + k).gameObject.GetComponent<UISprite>().enabled = false;
                GameObject.Find("PlayersPutCardPanel/Player0/" + k).gameObject.GetComponent<UISprite>().enabled = false;
                if (GlobalEngin.firstThrowSite == 0)
                {
                    GameObject.Find("PlayersPutCardPanel/Player0/" + k + "/firstPlayerMark1").gameObject.GetComponent<UISprite>().enabled = false;
                }
            }
            GameObject.Find("PlayersPutCardPanel/Player0/Message").GetComponent<UISprite>().enabled = false;
        }

        /// <summary>
        /// Shows the first remainCardsCount card backs of a screen slot and hides the rest. A shown
        /// card gets the firstPlayerMark0 badge only when this slot is GlobalEngin.firstThrowSite.
        /// Example: a count of 4 shows Card0..Card3 and hides Card4 and Card5 with their badges.
        /// siteNum is a screen slot, not a server seat.
        /// </summary>
        private void InitPlayersCards(int siteNum, int remainCardsCount)
        {
            for (int i = 0; i < 6; i++)
            {
                if (i < remainCardsCount)
                {
                    GameObject.Find("PlayerThema" + siteNum.ToString() + "/CardPanel/Card" + i.ToString()).GetComponent<UISprite>().enabled = true;
                    if(GlobalEngin.firstThrowSite == siteNum)
                    {
                        GameObject.Find("PlayerThema" + siteNum.ToString() + "/CardPanel/Card" + i.ToString()+"/firstPlayerMark0").GetComponent<UISprite>().enabled = true;
                    }
                    else
                    {
                        GameObject.Find("PlayerThema" + siteNum.ToString() + "/CardPanel/Card" + i.ToString() + "/firstPlayerMark0").GetComponent<UISprite>().enabled = false;
                    }
                }
                else
                {
                    GameObject.Find("PlayerThema" + siteNum.ToString() + "/CardPanel/Card" + i.ToString()).GetComponent<UISprite>().enabled = false;
                    GameObject.Find("PlayerThema" + siteNum.ToString() + "/CardPanel/Card" + i.ToString() + "/firstPlayerMark0").GetComponent<UISprite>().enabled = false;
                }
            }
        }

        /// <summary>
        /// Handles another player's broadcast throw. It lowers that player's remaining count,
        /// redraws their card backs, applies the bomb multiplier, records the throw in
        /// lastThrownCards and draws it in that slot's thrown area. Nothing happens for the local
        /// user id, because the local throw is drawn by UpdateMyCards. The string "empty" parses to
        /// no cards and counts as a pass.
        /// </summary>
        public void UpdateAllPlayersCardInfo(int uId, string card)
        {
            // Both stay -1 unless uId is found in players; the drawing block runs only after a
            // match.
            int siteInFirstMove = -1;
            int remainCardCount = -1;
            if (uId != GlobalEngin.myUserId)
            {
                for (int j = 0; j < players.Count; j++)
                {
                    if (players[j].GetUserId() == uId)
                    {
                        // The remaining count drops by the number of thrown cards. Example: 5
                        // cards left and a throw of "1:7@2:7" leave 3, so InitPlayersCards shows
                        // three backs.
                        players[j].SetRemainCardNum(players[j].GetRemainCardNum() - ConvertToCardList(card).Count);
                        siteInFirstMove = players[j].GetSiteNum();
                        remainCardCount = players[j].GetRemainCardNum();
                        InitPlayersCards(sortedPlayerSite[siteInFirstMove], remainCardCount);
                        break;
                    }
                }

                if (siteInFirstMove != -1 && remainCardCount != -1)
                {
                    // A second scan finds the same player again and draws the throw.
                    for (int k = 0; k < players.Count; k++)
                    {
                        if (players[k].GetUserId() == uId)
                        {
                            // The card string is parsed again, so animCard holds fresh CardClass
                            // objects that the sort below can reorder freely.
                            animCard = ConvertToCardList(card);
                            // A bomb, as isBang judges it, multiplies GlobalEngin.currentMultiple
                            // by 2, 4, 8 or 16 for 3, 4, 5 or 6+ cards, sends StartMultipleAnim
                            // with that factor, and spawns the bomb particle at the slot's
                            // bombInitPos. Four or more cards also shake the camera. Example: a
                            // multiple of 2 and a four-card bomb give 8.
                            if (animCard.Count > 2 && isBang(animCard))
                            {
                                if (animCard.Count == 3)
                                {
                                    Debug.Log("ThreeCards");
                                    GlobalEngin.currentMultiple *= 2;
                                    GameObject.Find("DoubleCenter").SendMessage("StartMultipleAnim", 2);
                                    Instantiate(GlobalGameStateScript.bombParticle, GlobalGameStateScript.bombInitPos[sortedPlayerSite[siteInFirstMove]], Quaternion.identity);


                                }
                                else if (animCard.Count == 4)
                                {
                                    Debug.Log("FourCards");
                                    GlobalEngin.currentMultiple *= 4;
                                    GameObject.Find("DoubleCenter").SendMessage("StartMultipleAnim", 4);
                                    Instantiate(GlobalGameStateScript.bombParticle, GlobalGameStateScript.bombInitPos[sortedPlayerSite[siteInFirstMove]], Quaternion.identity);
                                    GameObject.Find("UI Root/Camera").SendMessage("Shake");
                                }
                                else if (animCard.Count == 5)
                                {
                                    GlobalEngin.currentMultiple *= 8;
                                    GameObject.Find("DoubleCenter").SendMessage("StartMultipleAnim", 8);
                                    Instantiate(GlobalGameStateScript.bombParticle, GlobalGameStateScript.bombInitPos[sortedPlayerSite[siteInFirstMove]], Quaternion.identity);
                                    GameObject.Find("UI Root/Camera").SendMessage("Shake");
                                    Debug.Log("Five Cards");
                                }
                                else
                                {
                                    GlobalEngin.currentMultiple *= 16;
                                    GameObject.Find("DoubleCenter").SendMessage("StartMultipleAnim", 16);
                                    Instantiate(GlobalGameStateScript.bombParticle, GlobalGameStateScript.bombInitPos[sortedPlayerSite[siteInFirstMove]], Quaternion.identity);
                                    GameObject.Find("UI Root/Camera").SendMessage("Shake");
                                    Debug.Log("Six Cards");

                                }
                            }
                            // Only slots 3 and 4 get their cards re-sorted with DeCompareCard_J
                            // before drawing; other slots keep the order the server sent.
                            if (sortedPlayerSite[siteInFirstMove] == 3 || sortedPlayerSite[siteInFirstMove] == 4)
                            {
                                animCard.Sort(GlobalEngin.DeCompareCard_J);
                            }

                            // The list is cleared only for a nonempty throw, so after a pass the
                            // previous throw stays the one to beat. The copies are clones, so
                            // later changes to animCard do not reach them.
                            if (animCard.Count != 0)
                            {
                                lastThrownCards.Clear();
                            }

                            foreach (CardClass card1 in animCard)
                            {
                                lastThrownCards.Add(card1.Clone());
                            }
                            // Zero cards is a pass: the slot's Message sprite switches to M_buchu
                            // and is shown.
                            if (animCard.Count == 0)
                            {
                                GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[siteInFirstMove] + "/Message").GetComponent<UISprite>().spriteName = "M_buchu";
                                GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[siteInFirstMove] + "/Message").GetComponent<UISprite>().enabled = true;
                            }
                            else
                            {
                                for (int m = 0; m < 6; m++)
                                {
                                    if (m < animCard.Count)
                                    {
                                        // GetHashCode on the CardKind enum yields its integer
                                        // value. Kinds above 4 are drawn as the face named by card
                                        // value minus 4, and the Num overlay shows the virtual
                                        // value (16 shown as "2", 14 as "1") with suffix _1 for
                                        // card value 18 and _0 otherwise.
                                        if (animCard[m].GetCardKind().GetHashCode() > 4)
                                        {
                                            GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[siteInFirstMove] + "/" + m).GetComponent<UISprite>().spriteName = Convert.ToString(animCard[m].GetCardValue() - 4);
                                            GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[siteInFirstMove] + "/" + m).GetComponent<UISprite>().enabled = true;
                                            string strNum;
                                            if (animCard[m].GetVirtualValue() == 16)
                                            {
                                                strNum = "2";
                                            }
                                            else if (animCard[m].GetVirtualValue() == 14)
                                            {
                                                strNum = "1";
                                            }
                                            else
                                            {
                                                strNum = Convert.ToString(animCard[m].GetVirtualValue());
                                            }
                                            string strNum1;
                                            if (animCard[m].GetCardValue() == 18)
                                            {
                                                strNum1 = "1";
                                            }
                                            else
                                            {
                                                strNum1 = "0";
                                            }
                                            GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[siteInFirstMove] + "/" + m + "/Num" + m).gameObject.GetComponent<UISprite>().spriteName = strNum + "_" + strNum1;
                                            GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[siteInFirstMove] + "/" + m + "/Num" + m).gameObject.GetComponent<UISprite>().enabled = true;

                                        }
                                        else
                                        {
                                            // Other kinds use the sprite name "(kind * 16)_digit"
                                            // with the same 16 and 14 mapping. Example: kind 2
                                            // with value 9 gives "32_9", and kind 1 with value 16
                                            // gives "16_2".
                                            string strNum;
                                            if (animCard[m].GetCardValue() == 16)
                                            {
                                                strNum = "2";
                                            }
                                            else if (animCard[m].GetCardValue() == 14)
                                            {
                                                strNum = "1";
                                            }
                                            else
                                            {
                                                strNum = Convert.ToString(animCard[m].GetCardValue());
                                            }
                                            GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[siteInFirstMove] + "/" + m).GetComponent<UISprite>().spriteName = Convert.ToString(animCard[m].GetCardKind().GetHashCode() * 16) + "_" + strNum;
                                            GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[siteInFirstMove] + "/" + m).GetComponent<UISprite>().enabled = true;

                                        }
                                        // Cards thrown from the first thrower's slot carry the
                                        // firstPlayerMark1 badge. Slots past the thrown count are
                                        // hidden together with their badge.
                                        if(GlobalEngin.firstThrowSite == sortedPlayerSite[siteInFirstMove])
                                        {
                                            GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[siteInFirstMove] + "/" + m + "/firstPlayerMark1").GetComponent<UISprite>().enabled = true;
                                        }
                                        else
                                        {
                                            GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[siteInFirstMove] + "/" + m + "/firstPlayerMark1").GetComponent<UISprite>().enabled = false;
                                        }
                                    }
                                    else
                                    {
                                        GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[siteInFirstMove] + "/" + m).GetComponent<UISprite>().enabled = false;
                                        GameObject.Find("PlayersPutCardPanel/Player" + sortedPlayerSite[siteInFirstMove] + "/" + m + "/firstPlayerMark1").GetComponent<UISprite>().enabled = false;
                                    }
                                }
                            }

                            // Only one player per broadcast, so the scan ends after drawing.
                            break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Hides every card back, badge, thrown card, overlay and message on all five screen slots.
        /// It resets firstThrowSite to -1, so badge checks match no slot until UV_PREDEAL_START
        /// sets it again.
        /// </summary>
        public void RemoveAllCards()
        {
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    GameObject.Find("PlayerThema" + i + "/CardPanel/Card" + j).GetComponent<UISprite>().enabled = false;
                    GameObject.Find("PlayerThema" + i + "/CardPanel/Card" + j+"/firstPlayerMark0").GetComponent<UISprite>().enabled = false;
                    GameObject.Find("PlayersPutCardPanel/Player" + i + "/" + j + "/Num" + j).gameObject.GetComponent<UISprite>().enabled = false;
                    GameObject.Find("PlayersPutCardPanel/Player" + i + "/" + j).gameObject.GetComponent<UISprite>().enabled = false;
                    GameObject.Find("PlayersPutCardPanel/Player" + i + "/" + j+ "/firstPlayerMark1").gameObject.GetComponent<UISprite>().enabled = false;
                }
                GameObject.Find("PlayersPutCardPanel/Player" + i + "/Message").GetComponent<UISprite>().enabled = false;
            }
            GlobalEngin.firstThrowSite = -1;
        }

        /// <summary>
        /// Redraws the local hand face up from remainCardList and, when isThrow is true, draws
        /// putCardList in slot 0's thrown area with the same bomb multiplier rules as for other
        /// players. putCardList is sorted in place. The final ResetCards means every call also
        /// clears the card selection.
        /// </summary>
        public void UpdateMyCards(List<CardClass> remainCardList, List<CardClass> putCardList, bool isThrow)
        {
            int myRemainCardsCount = 0;
            myRemainCardsCount = remainCardList.Count;
            // Centers the hand with 30 px spacing: start = 45 - (30 * (n - 1) + 90) / 2 in integer
            // math. Example: n = 4 gives 45 - 90 = -45, so the cards sit at -45, -15, 15 and 45; n
            // = 1 gives 0.
            int starPosition = 45 - ((30 * (myRemainCardsCount - 1) + 90) / 2);
            for (int i = 0; i < 6; i++)
            {
                if (i < myRemainCardsCount)
                {
                    Transform cardObj = GameObject.Find("PlayerThema0/CardPanel/Card" + i.ToString()).transform;
                    cardObj.localPosition = new Vector3(starPosition + i * 30, cardObj.localPosition.y, cardObj.localPosition.z);
                    // A joker-kind card in the hand shows only the face named by value minus 4;
                    // the hand has no value overlay.
                    if (remainCardList[i].GetCardKind().GetHashCode() > 4)
                    {
                        cardObj.GetComponent<UISprite>().spriteName = Convert.ToString(remainCardList[i].GetCardValue() - 4);
                        cardObj.GetComponent<UISprite>().enabled = true;
                    }
                    else
                    {
                        string strNum;
                        if (remainCardList[i].GetCardValue() == 16)
                        {
                            strNum = "2";
                        }
                        else if (remainCardList[i].GetCardValue() == 14)
                        {
                            strNum = "1";
                        }
                        else
                        {
                            strNum = Convert.ToString(remainCardList[i].GetCardValue());
                        }
                        cardObj.GetComponent<UISprite>().spriteName = Convert.ToString(remainCardList[i].GetCardKind().GetHashCode() * 16) + "_" + strNum;
                        cardObj.GetComponent<UISprite>().enabled = true;
                    }
                }
                else
                {
                    GameObject.Find("PlayerThema0/CardPanel/Card" + i.ToString()).GetComponent<UISprite>().enabled = false;
                    // Hidden hand slots lose their first-player badge only when the local player
                    // is the first thrower.
                    if(GlobalEngin.firstThrowSite==0)
                    {
                        GameObject.Find("PlayerThema0/CardPanel/Card" + i.ToString() + "/firstPlayerMark0").GetComponent<UISprite>().enabled = false;
                    }
                }
            }
            if (isThrow)
            {
                // Re-applies slot 0's badges for the remaining count after the thrown cards were
                // removed.
                InitPlayersCards(0, remainCardList.Count);
                putCardList.Sort(GlobalEngin.DeCompareCard_J);

                // An empty throw is a pass: the turn timer is hidden and M_buchu is shown in slot
                // 0.
                if (putCardList.Count == 0)
                {
                    GameObject.Find("TimeCounter").GetComponent<TimeCounter>().HideTimeCounter();
                    GameObject.Find("PlayersPutCardPanel/Player0/Message").GetComponent<UISprite>().spriteName = "M_buchu";
                    GameObject.Find("PlayersPutCardPanel/Player0/Message").GetComponent<UISprite>().enabled = true;
                }
                else
                {
                    if (putCardList.Count > 2 && isBang(putCardList))
                    {
                        if (putCardList.Count == 3)
                        {
                            Debug.Log("ThreeCards");
                            GlobalEngin.currentMultiple *= 2;
                            GameObject.Find("DoubleCenter").SendMessage("StartMultipleAnim", 2);
                            Instantiate(GlobalGameStateScript.bombParticle, GlobalGameStateScript.bombInitPos[0], Quaternion.identity);
                        }
                        else if (putCardList.Count == 4)
                        {
                            Debug.Log("FourCards");
                            GlobalEngin.currentMultiple *= 4;
                            GameObject.Find("DoubleCenter").SendMessage("StartMultipleAnim", 4);
                            Instantiate(GlobalGameStateScript.bombParticle, GlobalGameStateScript.bombInitPos[0], Quaternion.identity);
                            GameObject.Find("UI Root/Camera").SendMessage("Shake");
                        }
                        else if (putCardList.Count == 5)
                        {
                            GlobalEngin.currentMultiple *= 8;
                            GameObject.Find("DoubleCenter").SendMessage("StartMultipleAnim", 8);
                            Instantiate(GlobalGameStateScript.bombParticle, GlobalGameStateScript.bombInitPos[0], Quaternion.identity);
                            GameObject.Find("UI Root/Camera").SendMessage("Shake");
                            Debug.Log("Five Cards");
                        }
                        else
                        {
                            GlobalEngin.currentMultiple *= 16;
                            GameObject.Find("DoubleCenter").SendMessage("StartMultipleAnim", 16);
                            Instantiate(GlobalGameStateScript.bombParticle, GlobalGameStateScript.bombInitPos[0], Quaternion.identity);
                            GameObject.Find("UI Root/Camera").SendMessage("Shake");
                            Debug.Log("Six Cards");
                        }
                    }
                    int starAdjustCount = 0;
                    starAdjustCount = putCardList.Count;
                    // Centers the thrown cards with 25 px spacing: start = 37 - (25 * (n - 1) +
                    // 74) / 2. Example: n = 3 gives 37 - 124 / 2 = -25, so positions -25, 0 and
                    // 25.
                    int starAdjustPosition = 37 - ((25 * (starAdjustCount - 1) + 74) / 2);
                    for (int m = 0; m < 6; m++)
                    {
                        Transform cardObj = GameObject.Find("PlayersPutCardPanel/Player0/" + m.ToString()).transform;
                        if (m < putCardList.Count)
                        {
                            cardObj.localPosition = new Vector3(starAdjustPosition + m * 25, cardObj.localPosition.y, cardObj.localPosition.z);

                            // A joker-kind card gets its face from value minus 4 plus a Num
                            // overlay showing the virtual value, with 16 shown as "2" and 14 as
                            // "1".
                            if (putCardList[m].GetCardKind().GetHashCode() > 4)
                            {
                                cardObj.gameObject.GetComponent<UISprite>().spriteName = Convert.ToString(putCardList[m].GetCardValue() - 4);
                                cardObj.gameObject.GetComponent<UISprite>().enabled = true;

                                string strNum;
                                if (putCardList[m].GetVirtualValue() == 16)
                                {
                                    strNum = "2";
                                }
                                else if (putCardList[m].GetVirtualValue() == 14)
                                {
                                    strNum = "1";
                                }
                                else
                                {
                                    strNum = Convert.ToString(putCardList[m].GetVirtualValue());
                                }
                                string strNum1;
                                // In slot 0 the overlay suffix is _1 when the card value is 14 and
                                // _0 otherwise.
                                if (putCardList[m].GetCardValue() == 14)
                                {
                                    strNum1 = "1";
                                }
                                else
                                {
                                    strNum1 = "0";
                                }
                                GameObject.Find("PlayersPutCardPanel/Player0/" + m + "/Num" + m).gameObject.GetComponent<UISprite>().spriteName = strNum + "_" + strNum1;
                                GameObject.Find("PlayersPutCardPanel/Player0/" + m + "/Num" + m).gameObject.GetComponent<UISprite>().enabled = true;
                            }
                            else
                            {
                                string strNum;
                                if (putCardList[m].GetCardValue() == 16)
                                {
                                    strNum = "2";
                                }
                                else if (putCardList[m].GetCardValue() == 14)
                                {
                                    strNum = "1";
                                }
                                else
                                {
                                    strNum = Convert.ToString(putCardList[m].GetCardValue());
                                }
                                cardObj.gameObject.GetComponent<UISprite>().spriteName = Convert.ToString(putCardList[m].GetCardKind().GetHashCode() * 16) + "_" + strNum;
                                cardObj.gameObject.GetComponent<UISprite>().enabled = true;
                            }
                            // The badge is set on shown cards only when slot 0 is the first
                            // thrower; this loop never clears it.
                            if (GlobalEngin.firstThrowSite == 0)
                            {
                                GameObject.Find("PlayersPutCardPanel/Player0/" + m.ToString() + "/firstPlayerMark1").GetComponent<UISprite>().enabled = true;
                            }
                        }
                        else
                        {
                            // Slots past the thrown count are hidden so cards from an earlier,
                            // larger throw do not stay on screen.
                            cardObj.gameObject.GetComponent<UISprite>().enabled = false;

                        }
                    }
                }


            }
            ResetCards();
        }

        /// <summary>
        /// Calls SetIsSelected on the hand card whose index is the last character of the object
        /// name, e.g. "Card3" selects myCards[3]. Only one digit is read, so it relies on myCards
        /// keeping the same order as the drawn CardK objects.
        /// </summary>
        public void SendSelectedCardInfo(GameObject obj)
        {
            if (GlobalEngin.myCards.Count > 0)
            {
                string idxStr = obj.name.Substring(obj.name.Length - 1, 1);
                GlobalEngin.myCards[Convert.ToInt32(idxStr)].SetIsSelected();
            }
        }

        /// <summary>
        /// Checks the current selection locally before asking the server. Three or more cards are
        /// sent if they form a bomb; if any card is above 17 the joker chooser opens; otherwise
        /// they are sent only as a run. Two cards are sent only if isCouple accepts them, and one
        /// card is sent as it is. requestFlag is cleared only when a request goes out, so after a
        /// rejected selection the player can pick again.
        /// </summary>
        public void CardThrowFunction()
        {
            // Acts only during the local turn. A pending nil choice blocks rebuilding
            // determinedCards, but the throw button sprite is still reset.
            if (GlobalEngin.requestFlag)
            {
                if (!nilSelFlag)
                {
                    GlobalEngin.determinedCards.Clear();
                    // Sorted with CompareCard because isNilWithoutJoker needs each value to be
                    // exactly one above the previous one. The DeCompareCard sort at the end
                    // restores the hand order that the CardK objects are drawn in.
                    GlobalEngin.myCards.Sort(GlobalEngin.CompareCard);
                    foreach (CardClass card in GlobalEngin.myCards)
                    {
                        if (card.GetIsTSelected())
                        {
                            // Clones are stored, so the joker virtual values set later in the
                            // chooser do not change the hand cards.
                            GlobalEngin.determinedCards.Add(card.Clone());
                        }


                    }

                    if (GlobalEngin.determinedCards.Count > 2)
                    {
                        if (isBang(GlobalEngin.determinedCards))
                        {
                            RequestValidation(GlobalEngin.determinedCards);
                            GlobalEngin.requestFlag = false;
                        }
                        else
                        {
                            List<CardClass> cl = GlobalEngin.determinedCards.FindAll(item => item.GetCardValue() > 17);
                            if (cl.Count > 0)
                            {
                                nilSelFlag = true;
                                ShowNilWindow();
                            }
                            else if (!isNilWithoutJoker(GlobalEngin.determinedCards))
                            {
                                ResetCards();
                            }
                            else
                            {
                                RequestValidation(GlobalEngin.determinedCards);
                                GlobalEngin.requestFlag = false;
                            }
                        }
                    }
                    else
                    {
                        // Nothing selected: return at once, so the throw button sprite stays as it
                        // is.
                        if (GlobalEngin.determinedCards.Count == 0)
                        {
                            return;
                        }
                        else if (GlobalEngin.determinedCards.Count == 2)
                        {
                            if (isCouple(GlobalEngin.determinedCards))
                            {
                                RequestValidation(GlobalEngin.determinedCards);
                                GlobalEngin.requestFlag = false;
                            }
                            else
                            {
                                ResetCards();
                            }
                        }
                        else
                        {
                            RequestValidation(GlobalEngin.determinedCards);
                            GlobalEngin.requestFlag = false;
                        }
                    }

                    // Restores the hand order used by the slot objects, since SendSelectedCardInfo
                    // and Update map slot indexes to myCards indexes.
                    GlobalEngin.myCards.Sort(GlobalEngin.DeCompareCard);
                }
                // The throw button goes back to its not-ready sprite whether or not a request was
                // sent.
                ChangeThrowButtonSprite(false);
            }
        }

        /// <summary>
        /// Runs the same selection checks as CardThrowFunction. Update calls it when an opening
        /// move times out, after it has selected the cards in autoDeterminedCards. The extra
        /// ResetCards at the end clears the selection marks even when a request was sent.
        /// </summary>
        public void AutoCardThrowFunction()
        {
            if (GlobalEngin.requestFlag)
            {
                if (!nilSelFlag)
                {
                    GlobalEngin.determinedCards.Clear();
                    GlobalEngin.myCards.Sort(GlobalEngin.CompareCard);
                    foreach (CardClass card in GlobalEngin.myCards)
                    {
                        if (card.GetIsTSelected())
                        {
                            GlobalEngin.determinedCards.Add(card.Clone());
                        }


                    }

                    if (GlobalEngin.determinedCards.Count > 2)
                    {
                        if (isBang(GlobalEngin.determinedCards))
                        {
                            RequestValidation(GlobalEngin.determinedCards);
                            GlobalEngin.requestFlag = false;
                        }
                        else
                        {
                            List<CardClass> cl = GlobalEngin.determinedCards.FindAll(item => item.GetCardValue() > 17);
                            if (cl.Count > 0)
                            {
                                nilSelFlag = true;
                                ShowNilWindow();
                            }
                            else if (!isNilWithoutJoker(GlobalEngin.determinedCards))
                            {
                                ResetCards();
                            }
                            else
                            {
                                RequestValidation(GlobalEngin.determinedCards);
                                GlobalEngin.requestFlag = false;
                            }
                        }
                    }
                    else
                    {
                        if (GlobalEngin.determinedCards.Count == 0)
                        {
                            return;
                        }
                        else if (GlobalEngin.determinedCards.Count == 2)
                        {
                            if (isCouple(GlobalEngin.determinedCards))
                            {
                                RequestValidation(GlobalEngin.determinedCards);
                                GlobalEngin.requestFlag = false;
                            }
                            else
                            {
                                ResetCards();
                            }
                        }
                        else
                        {
                            RequestValidation(GlobalEngin.determinedCards);
                            GlobalEngin.requestFlag = false;
                        }
                    }

                    GlobalEngin.myCards.Sort(GlobalEngin.DeCompareCard);
                }
                ChangeThrowButtonSprite(false);
                ResetCards();
            }
        }

        /// <summary>
        /// Fills another player's panel at screen slot siteNum: avatar sprite and size by sex,
        /// level derived from total exp by GetLevelAndExp, name in red for any nonzero vipLevel and
        /// in white otherwise, and money with thousands grouping.
        /// </summary>
        public void ShowPlayerInfo(string name, bool sex, int money, int exp, int vipLevel, int siteNum)
        {
            Debug.Log("===================================siteNum====" + siteNum);
            GameObject.Find("PlayerThema" + siteNum.ToString()).GetComponent<UISprite>().enabled = true;
            if (sex)
            {
                GameObject.Find("PlayerThema" + siteNum.ToString() + "/CharacterImg").GetComponent<UISprite>().spriteName = "male";
                GameObject.Find("PlayerThema" + siteNum.ToString() + "/CharacterImg").GetComponent<UISprite>().width = 47;
                GameObject.Find("PlayerThema" + siteNum.ToString() + "/CharacterImg").GetComponent<UISprite>().height = 119;
                GameObject.Find("PlayerThema" + siteNum.ToString() + "/CharacterImg").GetComponent<UISprite>().enabled = true;
            }
            else
            {
                GameObject.Find("PlayerThema" + siteNum.ToString() + "/CharacterImg").GetComponent<UISprite>().spriteName = "female";
                GameObject.Find("PlayerThema" + siteNum.ToString() + "/CharacterImg").GetComponent<UISprite>().width = 59;
                GameObject.Find("PlayerThema" + siteNum.ToString() + "/CharacterImg").GetComponent<UISprite>().height = 119;
                GameObject.Find("PlayerThema" + siteNum.ToString() + "/CharacterImg").GetComponent<UISprite>().enabled = true;
            }
            int myLevel = 1;
            int currentExp = 0;
            MagicJokerGameConfigData gameConfigData = new MagicJokerGameConfigData();
            // GetLevelAndExp writes the level and the exp within that level through the ref
            // arguments; 1 and 0 are the values passed in.
            gameConfigData.GetLevelAndExp(exp, ref myLevel, ref currentExp);
            GameObject.Find("PlayerThema" + siteNum.ToString() + "/PlayerLevel").GetComponent<UILabel>().enabled = true;
            GameObject.Find("PlayerThema" + siteNum.ToString() + "/PlayerLevel").GetComponent<UILabel>().text = "Lv. " + myLevel.ToString();
            GameObject.Find("PlayerThema" + siteNum.ToString() + "/PlayerName").GetComponent<UILabel>().enabled = true;
            GameObject.Find("PlayerThema" + siteNum.ToString() + "/PlayerName").GetComponent<UILabel>().text = name;
            if (vipLevel == 0)
            {
                GameObject.Find("PlayerThema" + siteNum.ToString() + "/PlayerName").GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                GameObject.Find("PlayerThema" + siteNum.ToString() + "/PlayerName").GetComponent<UILabel>().color = new Color(1, 0, 0, 1);
            }
            GameObject.Find("PlayerThema" + siteNum.ToString() + "/PlayerPoint").GetComponent<UILabel>().enabled = true;
            // The custom format "{0:#,###}" groups thousands with the current culture's separator,
            // e.g. 1234567 becomes "1,234,567", and prints an empty string for 0.
            GameObject.Find("PlayerThema" + siteNum.ToString() + "/PlayerPoint").GetComponent<UILabel>().text = string.Format("{0:#,###}", money);
        }

        /// <summary>
        /// Fills the bottom bar from myPlayer, so it needs myPlayer to be set; UV_UPDATE_USERS
        /// calls it right after building it. The level and in-level exp are written into
        /// GlobalEngin, and the next-level requirement comes from UpdateLevelExpNeed indexed by
        /// that level.
        /// </summary>
        public void ShowMyInfo()
        {
            GameObject.Find("UIBottomContainer/MyNameFrame/Label").GetComponent<UILabel>().text = myPlayer.GetName();
            Debug.Log("======ShowMyInfo===1111111=");
            Debug.Log("======ShowMyInfo===1111111==00=");
            MagicJokerGameConfigData mConfigData = new MagicJokerGameConfigData();
            Debug.Log("======ShowMyInfo===1111111===11===");
            mConfigData.GetLevelAndExp(myPlayer.GetExp(), ref GlobalEngin.myLevel, ref GlobalEngin.currentExp);
            Debug.Log("======ShowMyInfo===1111111===22===");
            int nextExp = mConfigData.UpdateLevelExpNeed[GlobalEngin.myLevel].Experience;
            Debug.Log("======ShowMyInfo===222222=");
            GameObject.Find("UIBottomContainer/MyLevelFrame/MyLevel").GetComponent<UILabel>().text = "Lv." + GlobalEngin.myLevel.ToString();
            GameObject.Find("UIBottomContainer/MyLevelFrame/MyExperienceBar/MyExperienceValue").GetComponent<UILabel>().text = GlobalEngin.currentExp.ToString() + " / " + nextExp.ToString();
            // The float cast avoids integer division, which would give 0 for any partial level.
            // Example: 150 of 600 exp gives a bar value of 0.25.
            GameObject.Find("UIBottomContainer/MyLevelFrame/MyExperienceBar").GetComponent<UISlider>().value = (float)GlobalEngin.currentExp / nextExp;
            GameObject.Find("UIBottomContainer/MyMoneyFrame/MyMoney").GetComponent<UILabel>().text = string.Format("{0:#,###}", myPlayer.GetMoney());
            Debug.Log("======ShowMyInfo===3333333=");
            if (myPlayer.GetSex())
            {
                GameObject.Find("UIBottomContainer/MyInfoGUI/MyCharacterImg").GetComponent<UISprite>().spriteName = "male";
                GameObject.Find("UIBottomContainer/MyInfoGUI/MyCharacterImg").GetComponent<UISprite>().width = 47;
                GameObject.Find("UIBottomContainer/MyInfoGUI/MyCharacterImg").GetComponent<UISprite>().height = 119;
                Debug.Log("======ShowMyInfo===44444=");
            }
            else
            {
                GameObject.Find("UIBottomContainer/MyInfoGUI/MyCharacterImg").GetComponent<UISprite>().spriteName = "female";
                GameObject.Find("UIBottomContainer/MyInfoGUI/MyCharacterImg").GetComponent<UISprite>().width = 59;
                GameObject.Find("UIBottomContainer/MyInfoGUI/MyCharacterImg").GetComponent<UISprite>().height = 119;
                Debug.Log("======ShowMyInfo===55555555=");
            }
            Debug.Log("======ShowMyInfo===66666666=");
        }

        /// <summary>
        /// Reveals one dealt card of the local hand in slot m_CardIdx, after first re-centering the
        /// first myCards.Count slots with the same 30 px formula as UpdateMyCards. Every slot takes
        /// its y and z from the target slot.
        /// </summary>
        public void ShowMyCards(CardClass m_Card, int m_CardIdx)
        {
            int myRemainCardsCount = 0;

            myRemainCardsCount = GlobalEngin.myCards.Count;

            int starAdjustPosition = 45 - ((30 * (myRemainCardsCount - 1) + 90) / 2);

            Transform cardObj = GameObject.Find("PlayerThema0/CardPanel/Card" + m_CardIdx.ToString()).transform;

            for (int i = 0; i < myRemainCardsCount; i++)
            {
                Transform cardObj1 = GameObject.Find("PlayerThema0/CardPanel/Card" + i.ToString()).transform;
                // The position uses the count after the deal, so earlier cards shift left as the
                // hand grows. Example: the third card gives a start of -30, so slots go to -30, 0
                // and 30.
                cardObj1.localPosition = new Vector3(starAdjustPosition + i * 30, cardObj.localPosition.y, cardObj.localPosition.z);
            }
            if (m_Card.GetCardKind().GetHashCode() > 4)
            {
                cardObj.GetComponent<UISprite>().spriteName = Convert.ToString(m_Card.GetCardValue() - 4);
                cardObj.GetComponent<UISprite>().enabled = true;
            }
            else
            {
                string strNum;
                if (m_Card.GetCardValue() == 16)
                {
                    strNum = "2";
                }
                else if (m_Card.GetCardValue() == 14)
                {
                    strNum = "1";
                }
                else
                {
                    strNum = Convert.ToString(m_Card.GetCardValue());
                }
                cardObj.GetComponent<UISprite>().spriteName = Convert.ToString(m_Card.GetCardKind().GetHashCode() * 16) + "_" + strNum;
                cardObj.GetComponent<UISprite>().enabled = true;
            }
        }

        /// <summary>
        /// An opening move shows only Throw, at button position 1. Any other turn shows Throw, Pass
        /// and Auto at positions 0, 1 and 2 of GlobalUIScript.controlButtonPos.
        /// </summary>
        public void ShowControlButtons(bool firstFlag)
        {
            if (firstFlag)
            {
                ShowHide(GameObject.Find("UIButtonContainer/Btn_Throw"), true, 1);
            }
            else
            {
                ShowHide(GameObject.Find("UIButtonContainer/Btn_Throw"), true, 0);
                ShowHide(GameObject.Find("UIButtonContainer/Btn_Pass"), true, 1);
                ShowHide(GameObject.Find("UIButtonContainer/Btn_Auto"), true, 2);
            }

        }

        /// <summary>
        /// Hides the same buttons at the same positions that ShowControlButtons would use for the
        /// same flag.
        /// </summary>
        public void HideControlButtons(bool firstFlag)
        {
            if (firstFlag)
            {
                ShowHide(GameObject.Find("UIButtonContainer/Btn_Throw"), false, 1);
            }
            else
            {
                ShowHide(GameObject.Find("UIButtonContainer/Btn_Throw"), false, 0);
                ShowHide(GameObject.Find("UIButtonContainer/Btn_Pass"), false, 1);
                ShowHide(GameObject.Find("UIButtonContainer/Btn_Auto"), false, 2);
            }
        }

        /// <summary>
        /// Shows or hides one button by toggling its sprite, UIButton and collider together, then
        /// moves it to controlButtonPos[posIdx]. Every call first sets the Throw button's sprite to
        /// ChuButton-1, whichever button obj is.
        /// </summary>
        public void ShowHide(GameObject obj, bool shFlag, int posIdx)
        {
            GameObject.Find("UIButtonContainer/Btn_Throw").GetComponent<UISprite>().spriteName = "ChuButton-1";
            obj.GetComponent<UISprite>().enabled = shFlag;
            obj.GetComponent<UIButton>().enabled = shFlag;
            obj.transform.collider.enabled = shFlag;
            obj.transform.localPosition = GlobalUIScript.controlButtonPos[posIdx];
        }

        /// <summary>
        /// normalSprite is set together with spriteName, so UIButton state changes restore the
        /// chosen sprite instead of the old one.
        /// </summary>
        public void ChangeThrowButtonSprite(bool isReady)
        {
            if (isReady)
            {
                GameObject.Find("UIButtonContainer/Btn_Throw").GetComponent<UISprite>().spriteName = "ChuButton-2";
                GameObject.Find("UIButtonContainer/Btn_Throw").GetComponent<UIButton>().normalSprite = "ChuButton-2";
            }
            else
            {
                GameObject.Find("UIButtonContainer/Btn_Throw").GetComponent<UISprite>().spriteName = "ChuButton-1";
                GameObject.Find("UIButtonContainer/Btn_Throw").GetComponent<UIButton>().normalSprite = "ChuButton-1";
            }
        }

        /// <summary>
        /// A pass clears the selection, then sends an empty list, which ThrowCards encodes as
        /// "empty", and ends the local turn.
        /// </summary>
        public void CardPassFunction()
        {
            if (GlobalEngin.requestFlag)
            {
                ResetCards();
                ThrowCards(new List<CardClass>());
                GlobalEngin.requestFlag = false;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Plays autoDeterminedCards in two cases: after the auto button, and after
            // UV_IGNORE_THROW marked an opening-move timeout. Both branches wait for
            // determinedFlag, and each chosen card is matched to a hand slot by kind and value.
            if (GlobalEngin.requestFlag)
            {
                if (isAutoCardBtn)
                {
                    // Both Determine coroutines yield only at their end, so the flag is normally
                    // already true here. Until it is, isAutoCardBtn stays set and the check
                    // repeats next frame.
                    if (GlobalEngin.determinedFlag)
                    {
                        Debug.Log("DeterminedFlag = true:" + GlobalEngin.autoDeterminedCards.Count);
                        // An empty choice means no answer was found, so the auto button passes.
                        if (GlobalEngin.autoDeterminedCards.Count == 0)
                        {
                            CardPassFunction();
                        }
                        else
                        {
                            for (int i = 0; i < GlobalEngin.autoDeterminedCards.Count; i++)
                            {
                                for (int j = 0; j < GlobalEngin.myCards.Count; j++)
                                {
                                    if (GlobalEngin.autoDeterminedCards[i].GetCardKind() == GlobalEngin.myCards[j].GetCardKind()
                                                        && GlobalEngin.autoDeterminedCards[i].GetCardValue() == GlobalEngin.myCards[j].GetCardValue())
                                    {
                                        // Selection goes through the slot object's own
                                        // SendSelectedCardInfo and IOAnim handlers, so the card is
                                        // marked and animated as if it had been clicked. Only the
                                        // first matching slot is used for each chosen card.
                                        GameObject.Find("PlayerThema0/CardPanel/Card" + j).SendMessage("SendSelectedCardInfo");
                                        GameObject.Find("PlayerThema0/CardPanel/Card" + j).SendMessage("IOAnim");
                                        break;
                                    }
                                }
                            }
                        }
                        isAutoCardBtn = false;
                    }
                }
                else if (GlobalEngin.ignoreThrowTimeFlag)
                {
                    if (GlobalEngin.determinedFlag)
                    {
                        Debug.Log("DeterminedFlag = true:" + GlobalEngin.autoDeterminedCards.Count);
                        if (GlobalEngin.autoDeterminedCards.Count == 0)
                        {
                            Debug.LogError("Can't Find AutoDetermindedCards");
                        }
                        else
                        {
                            for (int i = 0; i < GlobalEngin.autoDeterminedCards.Count; i++)
                            {
                                for (int j = 0; j < GlobalEngin.myCards.Count; j++)
                                {
                                    if (GlobalEngin.autoDeterminedCards[i].GetCardKind() == GlobalEngin.myCards[j].GetCardKind()
                                                            && GlobalEngin.autoDeterminedCards[i].GetCardValue() == GlobalEngin.myCards[j].GetCardValue())
                                    {
                                        GlobalGameStateScript.selectedCardCount++;
                                        SendSelectedCardInfo(GameObject.Find("PlayerThema0/CardPanel/Card" + j));
                                        break;
                                    }
                                }
                            }
                            if (GlobalGameStateScript.selectedCardCount > 0)
                            {
                                AutoCardThrowFunction();
                            }
                        }
                    }
                    // This cleanup runs even if determinedFlag was still false, so the turn always
                    // ends here: flags cleared, selection reset, control buttons and nil chooser
                    // hidden.
                    GlobalEngin.ignoreThrowTimeFlag = false;
                    GlobalEngin.requestFlag = false;
                    nilSelFlag = false;
                    ResetCards();
                    HideControlButtons(false);
                    HideSelNilPanel();
                }
            }
        }

        /// <summary>
        /// Only records the press. Update plays the choice on a later frame, and only during the
        /// local turn.
        /// </summary>
        public void CardAutoFunction()
        {
            if (GlobalEngin.requestFlag)
            {
                isAutoCardBtn = true;
            }
        }


        void ShowThrowableCards()
        {
        }
        public override void OnExtensionResponse(object data, string type)
        {
            Debug.Log("=======type====" + type);
            if (type == "str")
            {
                base.OnExtensionResponse(data, type); // a json response (JsonData) is no Base64 hall packet
                return;
            }
            else
            {
                JsonData jObject = (JsonData)data;
                // Every non-"str" response is a JsonData object whose "_cmd" selects exactly one
                // branch below.
                string cmd = jObject["_cmd"].ToString();

                if (cmd.Equals(UV_USER_READY))
                {
                    // The id is parsed but nothing on the table changes for a ready notice.
                    int userId = Convert.ToInt32(jObject[UV_USER_ID].ToString());
                }
                else if (cmd.Equals(UV_THROW_REQUEST))
                {
                    // The server names whose turn it is. On an opening move all thrown areas are
                    // cleared and, if it is the local player, only Throw is shown and an opening
                    // choice is computed. On a following turn the local player answers
                    // lastThrownCards and only slot 0's thrown cards are cleared; for anyone else,
                    // only their own slot is cleared.
                    int userId = Convert.ToInt32(jObject[UV_USER_ID].ToString());
                    firstMoveFlag = System.Convert.ToBoolean(jObject[UV_FIRST_MOVE].ToString());
                    string convertedCardStr = jObject[UV_CARDS].ToString();
                    if (firstMoveFlag == true)
                    {
                        RefreshAllPlayersCardInfo(userId);
                        if (userId == GlobalEngin.myUserId)
                        {
                            // Opens the local turn, and resets determinedFlag so Update waits for
                            // the coroutine.
                            GlobalEngin.requestFlag = true;
                            ShowControlButtons(firstMoveFlag);
                            GlobalEngin.determinedFlag = false;
                            // Coroutines are started by name, so the string must match the method
                            // name. This one has no yield before its end, so it runs to completion
                            // inside this call.
                            StartCoroutine("DetermineThrowCardActively");
                        }
                    }
                    else if (userId == GlobalEngin.myUserId)
                    {
                        GlobalEngin.requestFlag = true;
                        ShowControlButtons(firstMoveFlag);
                        GlobalEngin.determinedFlag = false;
                        // The one argument goes to DetermineThrowCardInactively as prevThrownCard,
                        // and the coroutine reads it while this call is still running.
                        StartCoroutine("DetermineThrowCardInactively", lastThrownCards);


                        for (int k = 0; k < 6; k++)
                        {
                            GameObject.Find("PlayersPutCardPanel/Player0/" + k + "/Num" + k).gameObject.GetComponent<UISprite>().enabled = false;
                            GameObject.Find("PlayersPutCardPanel/Player0/" + k).gameObject.GetComponent<UISprite>().enabled = false;
                            if(GlobalEngin.firstThrowSite == 0)
                            {
                                GameObject.Find("PlayersPutCardPanel/Player0/" + k+ "/firstPlayerMark1").gameObject.GetComponent<UISprite>().enabled = false;
                            }
                            
                        }
                        GameObject.Find("PlayersPutCardPanel/Player0/Message").GetComponent<UISprite>().enabled = false;
                    }
                    else
                    {
                        // Another player's turn: find their seat, convert it to a screen slot, and
                        // clear the cards they threw in the last trick.
                        int site = -1;
                        for (int i = 0; i < players.Count; i++)
                        {
                            if (players[i].GetUserId() == userId)
                            {
                                site = players[i].GetSiteNum();
                                break;
                            }
                        }
                        if (site != -1)
                        {
                            site = sortedPlayerSite[site];
                            for (int k = 0; k < 6; k++)
                            {
                                GameObject.Find("PlayersPutCardPanel/Player" + site.ToString() + "/" + k.ToString()).gameObject.GetComponent<UISprite>().enabled = false;
                                GameObject.Find("PlayersPutCardPanel/Player" + site.ToString() + "/" + k + "/Num" + k.ToString()).gameObject.GetComponent<UISprite>().enabled = false;
                                if (site == GlobalEngin.firstThrowSite)
                                {
                                    GameObject.Find("PlayersPutCardPanel/Player" + site.ToString() + "/" + k + "/firstPlayerMark1").GetComponent<UISprite>().enabled = false;
                                }
                            }
                            GameObject.Find("PlayersPutCardPanel/Player" + site.ToString() + "/Message").GetComponent<UISprite>().enabled = false;
                        }
                    }
                }
                else if (cmd.Equals(UV_PREDEAL_START))
                {
                    // Records the screen slot of the named user as the first thrower and starts
                    // predeal mode, in which UV_DEAL updates hands and counts without animating
                    // each card. For another player, their remaining count is reset to 0 first.
                    int userId = Convert.ToInt32(jObject[UV_USER_ID].ToString());
                    if (userId == GlobalEngin.myUserId)
                    {
                        GlobalEngin.firstThrowSite = sortedPlayerSite[myPlayer.GetSiteNum()];
                    }
                    else
                    {
                        for (int k = 0; k < players.Count; k++)
                        {
                            if (userId == players[k].GetUserId())
                            {
                                players[k].SetRemainCardNum(0);
                                GlobalEngin.firstThrowSite = sortedPlayerSite[players[k].GetSiteNum()];
                                break;
                            }
                        }
                    }
                    GlobalGameStateScript.isPreDeal = true;
                }
                else if (cmd.Equals(UV_PREDEAL_OVER))
                {
                    // Animates the full deal starting at the first thrower's slot, then leaves
                    // predeal mode so later deals animate one by one.
                    StartCoroutine("StartFullDealAnimation", GlobalEngin.firstThrowSite);
                    GlobalGameStateScript.isPreDeal = false;
                }
                else if (cmd.Equals(UV_DEAL))
                {

                    // One dealt card per message. The server's deck count appears half a second
                    // later. The local card (the first entry of UV_CARDS) is added to myCards,
                    // which is re-sorted; for another player only the count goes up.
                    int userId = Convert.ToInt32(jObject[UV_USER_ID].ToString());
                    int remainCardsCount = Convert.ToInt32(jObject[UV_CARDS_COUNT].ToString());
                    string convertedCardStr = jObject[UV_CARDS].ToString();
                    GlobalEngin.gameRemainCardsCount = remainCardsCount;

                    StartCoroutine("UpdateGameRemainCardsCount", GlobalEngin.gameRemainCardsCount);

                    if (userId == GlobalEngin.myUserId)
                    {
                        List<CardClass> card = ConvertToCardList(convertedCardStr);

                        GlobalEngin.myCards.Add(card[0]);
                        GlobalEngin.myCards.Sort(GlobalEngin.DeCompareCard);
                    }
                    else
                    {
                        for (int k = 0; k < players.Count; k++)
                        {
                            if (userId == players[k].GetUserId())
                            {
                                players[k].SetRemainCardNum(players[k].GetRemainCardNum() + 1);
                                break;
                            }
                        }
                    }
                    // During predeal no per-card animation is started; StartFullDealAnimation
                    // covers that phase.
                    if (GlobalGameStateScript.isPreDeal)
                    {

                    }
                    else
                    {
                        if (userId == GlobalEngin.myUserId)
                        {
                            // Animates the slot of the newest count. The animation is tagged 9, so
                            // ReverseCardMessage redraws the whole sorted hand, since after
                            // sorting the new card need not sit at the last index.
                            StartIndivCardAmination(0, GlobalEngin.myCards.Count - 1);
                        }
                        else
                        {
                            for (int k = 0; k < players.Count; k++)
                            {
                                if (players[k].GetUserId() == userId)
                                {
                                    // For another player, the new back appears at index count - 1
                                    // in their screen slot.
                                    StartIndivCardAmination(sortedPlayerSite[players[k].GetSiteNum()], players[k].GetRemainCardNum() - 1);
                                }
                            }

                        }
                    }
                }
                else if (cmd.Equals(UV_BROACAST_THROW))
                {
                    int userId = Convert.ToInt32(jObject[UV_USER_ID].ToString());
                    string convertedCardStr = jObject[UV_CARDS].ToString();
                    // The turn timer is hidden before the throw is drawn.
                    GameObject.Find("TimeCounter").GetComponent<TimeCounter>().HideTimeCounter();
                    UpdateAllPlayersCardInfo(userId, convertedCardStr);
                }
                else if (cmd.Equals(UV_UPDATE_USERS))
                {
                    Debug.Log("Update_Users");
                    // Users arrive as '@'-separated records of nine ':'-separated fields: id,
                    // name, sex, money, exp, game-started flag, seat, vip level and card count.
                    // Example record: "7:p7:True:1000:50:False:2:0:0".
                    string usersList = jObject[UV_USERS_LIST].ToString();
                    string[] tempStrList = usersList.Split(new char[] { '@' });
                    Debug.Log("==11111111==");
                    if (tempStrList.Length > 0)
                    {
                        // The local player and the other players are rebuilt from scratch, so seat
                        // data from an earlier message never survives.
                        myPlayer = null;
                        players.Clear();
                        Debug.Log("==222222222==");
                        for (int i = 0; i < tempStrList.Length; i++)
                        {
                            string[] inTempStrList = tempStrList[i].Split(new char[] { ':' });
                            int uID = Convert.ToInt32(inTempStrList[0]);
                            string uName = inTempStrList[1];
                            bool sex = Convert.ToBoolean(inTempStrList[2]);
                            int money = Convert.ToInt32(inTempStrList[3]);
                            int exp = Convert.ToInt32(inTempStrList[4]);
                            bool isGameStarted = Convert.ToBoolean(inTempStrList[5]);
                            int siteNum = Convert.ToInt32(inTempStrList[6]);
                            int vipLevel = Convert.ToInt32(inTempStrList[7]);
                            int cardCount = Convert.ToInt32(inTempStrList[8]);
                            Debug.Log("==33333333==");
                            if (uID == GlobalEngin.myUserId)
                            {
                                Debug.Log("==4444444444==");
                                myPlayer = new PlayerClass(uID, uName, sex, money, exp, siteNum, cardCount, vipLevel);
                                // The local seat always maps to screen slot 0 and to playerPos[0].
                                sortedPlayerPos[siteNum] = playerPos[0];
                                sortedPlayerSite[siteNum] = 0;
                                ShowMyInfo();


                                // Outside a game the first-thrower slot is cleared, so no badges
                                // are shown.
                                if (!GlobalEngin.isPlaying)
                                {
                                    GlobalEngin.firstThrowSite = -1;
                                }

                            }
                            else
                            {
                                players.Add(new PlayerClass(uID, uName, sex, money, exp, siteNum, cardCount, vipLevel));
                                Debug.Log("==55555555555==" + siteNum);
                            }
                            Debug.Log("==666666==");
                        }
                        Debug.Log("==777777==");
                        // Runs in a second pass, so myPlayer is set before distances are taken,
                        // wherever the local record appears in the list.
                        for (int i = 0; i < players.Count; i++)
                        {
                            Debug.Log("==88888888888==");
                            // Another player's slot is their seat distance from the local seat,
                            // wrapped into 0..4. Example: local seat 3 and other seat 1 give 1 - 3
                            // = -2, plus 5 = 3, so that player is drawn in PlayerThema3.
                            int shIdxDistance = players[i].GetSiteNum() - myPlayer.GetSiteNum();
                            if (shIdxDistance < 0)
                            {
                                shIdxDistance += 5;
                            }
                            Debug.Log("====nnnnnnnnnn====" + shIdxDistance + "=players.Count==" + players.Count);
                            sortedPlayerPos[players[i].GetSiteNum()] = playerPos[shIdxDistance];
                            //Update positional information
                            sortedPlayerSite[players[i].GetSiteNum()] = shIdxDistance;
                            ShowPlayerInfo(players[i].GetName(), players[i].GetSex(), players[i].GetMoney(), players[i].GetExp(), players[i].GetVipLevel(), shIdxDistance);
                            // Shows as many card backs as the reported count, for players who
                            // joined a game already in progress.
                            for (int k = 0; k < players[i].GetRemainCardNum(); k++)
                            {
                                GameObject.Find("PlayerThema" + sortedPlayerSite[players[i].GetSiteNum()] + "/CardPanel/Card" + k.ToString()).GetComponent<UISprite>().enabled=true;
                            }

                        }
                        Debug.Log("==777777777777==");
                    }
                }
                else if (cmd.Equals(UV_GAME_OVER))
                {
                    // The result lists the losers as '@'-separated id:money pairs. Each loser's
                    // coins are drawn leaving their slot and a negated entry goes into
                    // matchResult. The winner gets the sum of those amounts and the list is sorted
                    // with CompareMatchSite. Example: "4:30@9:20" gives the winner 50 and the
                    // losers -30 and -20.
                    winnerId = Convert.ToInt32(jObject[UV_USER_ID].ToString());
                    zzzCount = Convert.ToInt32(jObject[UV_ZZZ_COUNT].ToString());
                    Debug.Log("GameOver:" + jObject[UV_GAME_RESULT].ToString());
                    string[] strList = jObject[UV_GAME_RESULT].ToString().Split(new char[] { '@' });

                    int tempWinnerCoin = 0;

                    // winnerPos must be set before the first SetCoin, because SetCoin passes it to
                    // CreateCoins as the destination.
                    GlobalGameStateScript.winnerPos = GetSiteNum(winnerId);
                    for (int i = 0; i < strList.Length; i++)
                    {
                        string[] strValues = strList[i].Split(new char[] { ':' });
                        int site = GetSiteNum(Int32.Parse(strValues[0]));
                        int money = Int32.Parse(strValues[1]);
                        tempWinnerCoin += money;

                        SetCoin(site, money, false);

                        MatchResultClass matchResult = new MatchResultClass(site, GetUserName(Int32.Parse(strValues[0])), money * -1, GetCardCount(Int32.Parse(strValues[0])), zzzCount);
                        GlobalEngin.matchResult.Add(matchResult);

                    }
                    SetCoin(GlobalGameStateScript.winnerPos, tempWinnerCoin, true);

                    MatchResultClass matchResult1 = new MatchResultClass(GlobalGameStateScript.winnerPos, GetUserName(winnerId), tempWinnerCoin, GetCardCount(winnerId), zzzCount);
                    GlobalEngin.matchResult.Add(matchResult1);

                    GlobalEngin.matchResult.Sort(GlobalEngin.CompareMatchSite);

                    // During a game the result window opens, and its buttons lead to
                    // SetReadyMessage or SetLeaveRoomMessage. Outside a game the table is reset
                    // and the Ready button comes back.
                    if (GlobalEngin.isPlaying)
                    {
                        GameObject.Find("UIResultWindowPanel").SendMessage("ShowResultWindow", GlobalGameStateScript.winnerPos);
                    }
                    if (!GlobalEngin.isPlaying)
                    {
                        GameObject.Find("UIButtonContainer/Btn_Ready").GetComponent<UISprite>().enabled = true;
                        GameObject.Find("UIButtonContainer/Btn_Ready").collider.enabled = true;
                        GameObject.Find("UIButtonContainer/Btn_Ready").GetComponent<UIButton>().enabled = true;
                    
                        RemoveAllCards();
                        ResetBombs();
                    }
                    // RemovePutCards runs one second later.
                    Invoke("RemovePutCards", 1);

                    GlobalEngin.isPlaying = false;
                    ResetCards();

                    // The remaining counts of other players are zeroed here; the local hand is
                    // cleared later by prepareGame.
                    for (int k = 0; k < players.Count; k++)
                    {
                        players[k].SetRemainCardNum(0);
                    }
                    Debug.Log("Game Over");
                }
                else if (cmd.Equals(UV_BROAD_USER_CARDS))
                {
                    // Stores another player's full card list. IsSafeMyCard reads the size of these
                    // lists.
                    int userId = Convert.ToInt32(jObject[UV_USER_ID].ToString());
                    string convertedCardStr = jObject[UV_CARDS].ToString();
                    foreach (PlayerClass player in players)
                    {
                        if (player.GetUserId() == userId)
                        {
                            player.SetCards(ConvertToCardList(convertedCardStr));
                        }
                    }
                }
                else if (cmd.Equals(UV_ALLOW_THROW))
                {

                    // Server approval of the last RequestValidation. Each validated card is
                    // removed from myCards by kind and value, then ThrowCards sends the cards and
                    // draws them.
                    Debug.Log("allow");
                    GameObject.Find("TimeCounter").GetComponent<TimeCounter>().HideTimeCounter();
                    firstMoveFlag = false;

                    foreach (CardClass card in GlobalEngin.determinedCards)
                    {
                        CardClass _card = card;
                        // RemoveAll runs at once, so the lambda sees the current _card, and every
                        // hand card matching both kind and value is removed.
                        GlobalEngin.myCards.RemoveAll(item => item.GetCardKind() == _card.GetCardKind() &&
                                            item.GetCardValue() == _card.GetCardValue());
                    }

                    ThrowCards(GlobalEngin.determinedCards);
                    ResetCards();
                }
                else if (cmd.Equals(UV_GAME_WARNING))
                {
                    // The server refused the selection: clear the marks and give the turn back so
                    // the player can choose again.
                    ResetCards();
                    GlobalEngin.requestFlag = true;
                }
                else if (cmd.Equals(UV_IGNORE_THROW))
                {
                    // Turn timeout. An opening move cannot pass, so Update makes an automatic
                    // throw on the next frame through ignoreThrowTimeFlag. Any other turn is
                    // closed locally as a pass with the pass message shown.
                    if (firstMoveFlag)
                    {
                        GlobalEngin.ignoreThrowTimeFlag = true;
                    }
                    else
                    {
                        GlobalEngin.requestFlag = false;
                        nilSelFlag = false;
                        ResetCards();
                        ShowPassMessage();
                        HideControlButtons(false);
                        HideSelNilPanel();
                    }
                }
                else if (cmd.Equals(UV_GAME_START))
                {
                    GlobalEngin.isPlaying = true;
                    // Puts first-player badges on the hand slots of the slot recorded by
                    // UV_PREDEAL_START.
                    SetFirstPlayerMark(GlobalEngin.firstThrowSite);
                }
                else if (cmd.Equals(UV_SET_USER_ID))
                {
                    // The local id must be known before UV_UPDATE_USERS arrives, because that
                    // handler finds the local record by comparing against it.
                    GlobalEngin.myUserId = Convert.ToInt32(jObject[UV_USER_ID].ToString());
                }
                else if (cmd.Equals(UV_LEAVE_RESPONSE))
                {
                    Application.LoadLevel("MagicJokerRoom");
                }
                else if (cmd.Equals(UV_NOTIFY_TIME))
                {
                    int userId = Convert.ToInt32(jObject[UV_USER_ID].ToString());
                    // site is 0 for the local user, the screen slot for another player, and stays
                    // -1 for an unknown id; TimeCounter receives it as it is.
                    int currentTime = Convert.ToInt32(jObject[UV_SERVER_TIME].ToString());

                    int site = -1;
                    if (userId == myPlayer.GetUserId())
                    {
                        site = 0;
                    }
                    else
                    {
                        for (int k = 0; k < players.Count; k++)
                        {
                            if (userId == players[k].GetUserId())
                            {
                                site = sortedPlayerSite[players[k].GetSiteNum()];
                                break;
                            }

                        }
                    }
                    GameObject.Find("TimeCounter").GetComponent<TimeCounter>().SetTimeCounter(site, currentTime);
                }
                else if (cmd.Equals(UV_KICK_USER))
                {
                    Debug.Log("UV_KICK_USER");
                    // A kick follows the same path as a voluntary leave, including the mid-game
                    // return to the hall.
                    LeaveRoom();
                }
            }
        }

        public override void UpdateSingleInfo(object message)
        {
            base.UpdateSingleInfo(message);
        }

        // The room's chat and laba messages go to this scene's chat window (GameParent writes to PublicChat, which
        // this scene does not have), as the other games' main scripts do with their own chat.
        public override void RoomGeneralMsg(object message)
        {
            // The byte payload is parsed into a struct whose name and message are char arrays;
            // trailing '\0' padding is trimmed from both before the text goes into the chat.
            MessageStruct.ChatMessageResult result = DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);
            PublicMJoker_Chat.AddPublicChatMessage(new string(result.loginname).Trim('\0'), new string(result.msg).Trim('\0'));
        }

        public override void RoomSpeakerMsg(object message)
        {
            // Room speaker messages appear in the chat's laba list.
            MessageStruct.ChatMessage result = DataParse.AnalysisData<MessageStruct.ChatMessage>((byte[])message);
            PublicMJoker_Chat.AddLabaMessage(new string(result.loginname).Trim('\0'), new string(result.msg).Trim('\0'));
        }

        public override void BigLabaMessage(object message)
        {
            // Big laba messages use the same struct and the same laba list as room speaker
            // messages.
            MessageStruct.ChatMessage result = DataParse.AnalysisData<MessageStruct.ChatMessage>((byte[])message);
            PublicMJoker_Chat.AddLabaMessage(new string(result.loginname).Trim('\0'), new string(result.msg).Trim('\0'));
        }

        void RemovePutCards()
        {
            Debug.Log("RemovePutCards");
        }

        /// <summary>
        /// Maps a user id to a screen slot: 0 for the local user, sortedPlayerSite of the seat for
        /// another player, and -1 for an unknown id. It needs myPlayer to be set.
        /// </summary>
        private int GetSiteNum(int userId)
        {
            if (userId == myPlayer.GetUserId())
            {
                return 0;
            }
            else
            {
                for (int k = 0; k < players.Count; k++)
                {
                    if (userId == players[k].GetUserId())
                    {
                        return sortedPlayerSite[players[k].GetSiteNum()];
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns the display name for a user id, or an empty string when the id is unknown.
        /// </summary>
        private string GetUserName(int userId)
        {
            if (userId == myPlayer.GetUserId())
            {
                return myPlayer.GetName();
            }
            else
            {
                for (int k = 0; k < players.Count; k++)
                {
                    if (userId == players[k].GetUserId())
                    {
                        return players[k].GetName();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The local count is the live myCards size; other players use the tracked count. Returns
        /// -1 for an unknown id.
        /// </summary>
        private int GetCardCount(int userId)
        {
            if (userId == myPlayer.GetUserId())
            {
                return GlobalEngin.myCards.Count;
            }
            else
            {
                for (int k = 0; k < players.Count; k++)
                {
                    if (userId == players[k].GetUserId())
                    {
                        return players[k].GetRemainCardNum();
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Clears selection on every hand card, sets ioFlag false on all six slots' CardAnimation,
        /// and zeroes selectedCardCount. CardThrowMessage then refuses to throw until a card is
        /// selected again.
        /// </summary>
        void ResetCards()
        {
            foreach (CardClass card in GlobalEngin.myCards)
            {
                card.ResetSelected();
            }

            for (int k = 0; k < 6; k++)
            {
                GameObject.Find("PlayerThema0/CardPanel/Card" + k).GetComponent<CardAnimation>().ioFlag = false;  
            }
            GlobalGameStateScript.selectedCardCount = 0;
        }

        /// <summary>
        /// Shows slot 0's Message sprite with whatever sprite name it currently has.
        /// </summary>
        void ShowPassMessage()
        {
            GameObject.Find("TimeCounter").GetComponent<TimeCounter>().HideTimeCounter();
            GameObject.Find("PlayersPutCardPanel/Player0/Message").GetComponent<UISprite>().enabled = true;
        }

        /// <summary>
        /// Sends SET_READY with the NPC flag false, and clears the local hand and turn flags so
        /// cards from a previous game cannot be thrown or reused.
        /// </summary>
        void prepareGame()
        {
            Debug.Log("preapredGame");
            GlobalEngin.myCards.Clear();
            Hashtable table = new Hashtable();
            table[UV_NPC_FLAG] = false;
            SmartClient.SendXtMessage(GlobalEngin.curRoom.GetName(), SET_READY, table);
            GlobalEngin.requestFlag = false;
            nilSelFlag = false;
        }

        /// <summary>
        /// Sends the cards, then redraws at once. An allowed throw's cards have already been
        /// removed from myCards, so the hand and the thrown area match what was sent. After the
        /// send, the control buttons are hidden.
        /// </summary>
        void ThrowCards(List<CardClass> cards)
        {
            Hashtable table = new Hashtable();
            table[UV_CARDS] = ConvertCardListToString(cards);
            SmartClient.SendXtMessage(GlobalEngin.curRoom.GetName(), UV_THROW_CARDS, table);
            HideControlButtons(false);
            UpdateMyCards(GlobalEngin.myCards, cards, true);

        }

        /// <summary>
        /// Holding G shows and tweens the GongJi sprite.
        /// </summary>
        public override void FixedUpdate()
        {
            if (Input.GetKey(KeyCode.G))
            {
                GameObject.Find("UITopContainer/GongJiPanel/GongJi").GetComponent<UISprite>().enabled = true;
                GameObject.Find("UITopContainer/GongJiPanel/GongJi").GetComponent<TweenScale>().enabled = true;
            }
            if (SmartClient != null)
            {
                // Queued server events are dispatched here, so every handler above runs inside
                // FixedUpdate.
                SmartClient.ProcessEventQueue();

                if (GlobalEngin.logged)
                {
                    // In FixedUpdate, Time.deltaTime is the fixed step, so a ping goes out on the
                    // first fixed step after the total passes 3 s.
                    pingTime += Time.deltaTime;
                    if (pingTime > UV_PING_INTERVAL)
                    {
                        pingTime = 0.0f;
                        SmartClient.SendXtMessage(GlobalEngin.curRoom.GetName(), UV_PING, null);
                    }
                }
            }
        }
        /// <summary>
        /// Asks the server to check the cards; approval arrives as UV_ALLOW_THROW and rejection as
        /// UV_GAME_WARNING.
        /// </summary>
        void RequestValidation(List<CardClass> cards)
        {
            Hashtable table = new Hashtable();
            table[UV_CARDS] = ConvertCardListToString(cards);
            SmartClient.SendXtMessage(GlobalEngin.curRoom.GetName(), UV_REQUEST_VAILDATE_CARDS, table);
        }

        /// <summary>
        /// Example: two cards of kinds 1 and 2, both of value 9, give "1:9@2:9"; an empty list
        /// gives "empty".
        /// </summary>
        string ConvertCardListToString(List<CardClass> cards)
        {
            string str = string.Empty;
            if (cards.Count > 0)
            {
                str = ConvertCardToString(cards[0]);
                for (int i = 1; i < cards.Count; i++)
                {
                    str += "@";
                    str += ConvertCardToString(cards[i]);
                }
            }
            else
            {
                str = EMPTY_CARDS;
            }
            return str;
        }

        /// <summary>
        /// Kinds above 4 add the virtual value as a third field, e.g. kind 5, value 18 and virtual
        /// value 7 give "5:18:7". A null card gives "empty".
        /// </summary>
        string ConvertCardToString(CardClass a)
        {
            string str = string.Empty;
            if (a != null)
            {
                str = ((int)a.GetCardKind()).ToString();
                str += ":";
                str += a.GetCardValue().ToString();
                if ((int)a.GetCardKind() > 4)
                {
                    str += ":";
                    str += a.GetVirtualValue().ToString();
                }
                return str;
            }
            return EMPTY_CARDS;
        }

        /// <summary>
        /// Clearing logged stops the pings. The table is cleared first; mid-game the client returns
        /// to the hall with LostConnectType 2, and otherwise it sends UV_LEAVE_REQUEST and changes
        /// scene only when UV_LEAVE_RESPONSE arrives.
        /// </summary>
        public void LeaveRoom()
        {
            GlobalEngin.logged = false;
            lastThrownCards.Clear();
            RemoveAllCards();
            if (GlobalEngin.isPlaying)
            {
                LostConnectType = 2;
                BackToHall();
            }
            else
            {
                Hashtable table = new Hashtable();
                table[UV_USER_ID] = GlobalEngin.myUserId.ToString();
                SmartClient.SendXtMessage(GlobalEngin.curRoom.GetName(), UV_LEAVE_REQUEST, table);
            }
        }

        public override void OnLogout()
        {
        }

        /// <summary>
        /// Draws the IMGUI overlays on every GUI event: broadcast, chat, the exit and setup windows
        /// when flagged, the volume slider, the invite and laba windows, the message box and the
        /// desk change. GUI.Window ids 2 and 5 tell the two windows apart.
        /// </summary>
        public void OnGUI()
        {
            MJoker_announcementView.ShowBroadcast();
            PublicMJoker_Chat.Draw(); // the in-game chat window init() opens (ShowChatWindow = true); nothing else draws it
            if (ShowExitDiag)
            {
                ExitRect = GUI.Window(2, ExitRect, ExitWindow, string.Empty, (GUIStyle)"NormalExit");
            }
            if (ShowSetup)
            {
                UICommon.WindowAbs(ref SetupRect);
                SetupRect = GUI.Window(5, SetupRect, MJoker_Setup, string.Empty, (GUIStyle)"Setupmenu");
            }
            if (ShowSoundslider)
            {
                GUI.Label(new Rect(Screen.width - 100 - 55, 30, 26, 95), string.Empty, (GUIStyle)"volume");
                AllSoundvolume = GUI.VerticalSlider(new Rect(Screen.width - 93 - 55, 32, 10, 91), AllSoundvolume, 0.0f, 1.0f);
                // Moving the slider sets both volumes to 1 minus its position and saves them.
                // Example: a position of 0.3 gives both volumes 0.7.
                if (GUI.changed)
                {
                    DDZMemory.Bgvolume = 1.0f - AllSoundvolume;
                    DDZMemory.Effectvolume = 1.0f - AllSoundvolume;
                    SaveGameSetting();
                }
            }

            GameInvateShow.ShowInvateWindow();

            // The laba button hides the invite prompt, runs LaBaAction and draws the window; the
            // call just below draws it again every frame.
            if (GUI.Button(SuonaBtn, string.Empty, (GUIStyle)"DZ_Laba_BT"))
            {
                GameInvateShow.ShowAskWindow = false;
                LaBaInvateShow.LaBaAction();
                LaBaInvateShow.ShowLaBaWindow();
            }
            LaBaInvateShow.ShowLaBaWindow();
            GlobalClass.MsgBox.Show();
            ChangeDesk();
        }

        /// <summary>
        /// Stores "effect|background", e.g. "0.8|0.6", under playerddzgamesetting. GetGameSetting
        /// reads the two values back in this order.
        /// </summary>
        private void SaveGameSetting()
        {
            string splitStr = "|";
            StringBuilder sb = new StringBuilder();
            sb.Append(DDZMemory.Effectvolume);
            sb.Append(splitStr + DDZMemory.Bgvolume);
            PlayerPrefs.SetString("playerddzgamesetting", sb.ToString());
        }

        /// <summary>
        /// Content of the setup window. The top 240x30 strip drags it, both sliders write DDZMemory
        /// directly, OK saves, and Cancel reloads the stored values, undoing any slider moves.
        /// </summary>
        private void MJoker_Setup(int id)
        {
            GUI.DragWindow(new Rect(0, 0, 240, 30));
            DDZMemory.Bgvolume = GUI.HorizontalSlider(new Rect(114, 46, 100, 25), DDZMemory.Bgvolume, 0f, 1f);
            DDZMemory.Effectvolume = GUI.HorizontalSlider(new Rect(114, 76, 100, 25), DDZMemory.Effectvolume, 0f, 1f);
            if (GUI.changed)
            {
                // The master slider follows the setup sliders as 1 minus their average.
                AllSoundvolume = 1.0f - (DDZMemory.Effectvolume + DDZMemory.Bgvolume) / 2;
            }
            if (GUI.Button(new Rect(70, 180, 71, 25), string.Empty, (GUIStyle)"qd"))
            {
                SaveGameSetting();
                ShowSetup = false;
            }
            if (GUI.Button(new Rect(148, 180, 71, 25), string.Empty, (GUIStyle)"qx"))
            {
                GetGameSetting();
                ShowSetup = false;
            }
        }

        /// <summary>
        /// A missing key leaves every volume untouched. A stored string with fewer than two parts
        /// leaves them untouched too, but AllSoundvolume is still recomputed. TryParse writes 0
        /// into a field whose text does not parse.
        /// </summary>
        private void GetGameSetting()
        {
            if (PlayerPrefs.HasKey("playerddzgamesetting"))
            {
                string setting = PlayerPrefs.GetString("playerddzgamesetting");
                if (setting != null && setting.Length > 0)
                {
                    string[] values = setting.Split(new char[] { '|' });
                    if (values.Length >= 2)
                    {
                        Single.TryParse(values[0], out DDZMemory.Effectvolume);
                        Single.TryParse(values[1], out DDZMemory.Bgvolume);
                    }
                }
                AllSoundvolume = 1.0f - (DDZMemory.Effectvolume + DDZMemory.Bgvolume) / 2;
            }
        }

        /// <summary>
        /// Confirm forces the leave, restores full screen when IsFullScrren is set, clears the desk
        /// data (the desk index and 4 are passed) and returns to the hall. Cancel only closes the
        /// dialog.
        /// </summary>
        private void ExitWindow(int ID)
        {
            GUI.DragWindow(new Rect(0, 0, 428, 35));
            if (GUI.Button(new Rect(56, 123, 71, 25), string.Empty, (GUIStyle)"SetSure"))
            {
                ForceUserLeave();
                if (IsFullScrren)
                {
                    Common.FillScreen();
                }
                UserLeaveDataClear((int)GlobalClass.CurrentPlayer.DeskIndex, 4);
                LostConnectType = 2;
                BackToHall();

                ShowExitDiag = false;
            }

            if (GUI.Button(new Rect(201, 123, 71, 25), string.Empty, (GUIStyle)"SetCancel"))
            {
                ShowExitDiag = false;
            }
        }

        /// <summary>
        /// Writes the count after 0.5 s, so the label lags each deal message. Each started instance
        /// writes the value it was given.
        /// </summary>
        IEnumerator UpdateGameRemainCardsCount(int count)
        {
            yield return new WaitForSeconds(0.5f);
            GameObject.Find("UITopContainer/RemainCards/RemainCounts").GetComponent<UILabel>().text = count.ToString();
        }

        /// <summary>
        /// Lists the joker layouts GetProPerNils finds for the selection. No layout resets the
        /// selection and gives the turn back; one layout is sent at once; two or more fill the left
        /// and right panels with the first two layouts only.
        /// </summary>
        void ShowNilWindow()
        {
            List<List<CardClass>> list = GetProPerNils(GlobalEngin.determinedCards);
            if (list.Count == 0)
            {
                ResetCards();
                GlobalEngin.requestFlag = true;
            }
            else if (list.Count == 1)
            {
                // The new GameObject's default name matches neither container, so
                // SelectandThrowNil picks layout 0.
                GameObject tempObj = new GameObject();
                SelectandThrowNil(tempObj);
            }
            else
            {
                Transform[] rgRect = new Transform[2];
                rgRect[0] = GameObject.Find("SelNilPanel/Container/LContainer").transform;
                rgRect[1] = GameObject.Find("SelNilPanel/Container/RContainer").transform;

                for (int j = 0; j < 2; j++)
                {
                    Debug.Log("nilsCount:" + list.Count);
                    for (int i = 0; i < list[j].Count; i++)
                    {
                        // A card of value 18 uses face "14" and overlay suffix _1; a card of value
                        // 19 uses face "15" and suffix _0. The overlay digit is the virtual value,
                        // with 14 shown as "1".
                        if (list[j][i].GetCardValue() == 18)
                        {
                            rgRect[j].FindChild("Card" + i).GetComponent<UISprite>().spriteName = "14";
                            rgRect[j].FindChild("Card" + i).GetComponent<UISprite>().enabled = true;
                            string tmp;
                            if (list[j][i].GetVirtualValue() == 14)
                            {
                                tmp = "1";
                            }
                            else
                            {
                                tmp = Convert.ToString(list[j][i].GetVirtualValue());
                            }
                            rgRect[j].FindChild("Card" + i + "/uNum").GetComponent<UISprite>().spriteName = tmp + "_1";
                            rgRect[j].FindChild("Card" + i + "/uNum").GetComponent<UISprite>().enabled = true;

                        }
                        else if (list[j][i].GetCardValue() == 19)
                        {
                            rgRect[j].FindChild("Card" + i).GetComponent<UISprite>().spriteName = "15";
                            rgRect[j].FindChild("Card" + i).GetComponent<UISprite>().enabled = true;
                            string tmp;
                            if (list[j][i].GetVirtualValue() == 14)
                            {
                                tmp = "1";
                            }
                            else
                            {
                                tmp = Convert.ToString(list[j][i].GetVirtualValue());
                            }
                            rgRect[j].FindChild("Card" + i + "/uNum").GetComponent<UISprite>().spriteName = tmp + "_0";

                        }
                        else
                        {
                            // Cards that are not jokers use the "(kind * 16)_value" sprite, with
                            // 14 shown as "1".
                            string tmp;
                            if (list[j][i].GetCardValue() == 14)
                            {
                                tmp = "1";
                            }
                            else
                            {
                                tmp = Convert.ToString(list[j][i].GetCardValue());
                            }
                            rgRect[j].FindChild("Card" + i).GetComponent<UISprite>().spriteName = Convert.ToString(list[j][i].GetCardKind().GetHashCode() * 16) + "_" + tmp;
                            rgRect[j].FindChild("Card" + i).GetComponent<UISprite>().enabled = true;

                        }
                    }
                }
                // The BG colliders make each container clickable; clicking one reaches
                // SelectandThrowNil with that container.
                GameObject.Find("SelNilPanel").GetComponent<UIPanel>().enabled = true;
                rgRect[0].FindChild("BG").collider.enabled = true;
                rgRect[1].FindChild("BG").collider.enabled = true;
            }
        }

        /// <summary>
        /// Recomputes the layouts from the same determinedCards, so the indexes match what the
        /// chooser showed. It validates the one named by the clicked container: RContainer is 1,
        /// and any other name is 0.
        /// </summary>
        public void SelectandThrowNil(GameObject selObj)
        {
            Debug.Log(selObj.name);
            List<List<CardClass>> list = GetProPerNils(GlobalEngin.determinedCards);
            int nilSelNum = -1;
            if (selObj.name == "RContainer")
            {
                nilSelNum = 1;
            }
            else if (selObj.name == "LContainer")
            {
                nilSelNum = 0;
            }
            else
            {
                nilSelNum = 0;
            }

            // determinedCards now holds the chosen layout, with joker virtual values set, so
            // UV_ALLOW_THROW later removes and throws exactly these cards.
            GlobalEngin.determinedCards = list[nilSelNum];

            RequestValidation(GlobalEngin.determinedCards);
            nilSelFlag = false;
            GlobalEngin.requestFlag = false;
            HideSelNilPanel();
        }
        /// <summary>
        /// Closes the chooser and turns off the BG colliders, so no stale click can reach
        /// SelectandThrowNil.
        /// </summary>
        void HideSelNilPanel()
        {
            GameObject.Find("SelNilPanel").GetComponent<UIPanel>().enabled = false;

            Transform[] rgRect = new Transform[2];
            rgRect[0] = GameObject.Find("SelNilPanel/Container/LContainer").transform;
            rgRect[1] = GameObject.Find("SelNilPanel/Container/RContainer").transform;
            for (int i = 0; i < 2; i++)
            {
                rgRect[i].FindChild("BG").collider.enabled = false;

                // Each container has five card slots, each with a uNum overlay.
                for (int j = 0; j < 5; j++)
                {
                    rgRect[i].FindChild("Card" + j).GetComponent<UISprite>().enabled = false;
                    rgRect[i].FindChild("Card" + j + "/uNum").GetComponent<UISprite>().enabled = false;
                }
            }
        }

        /// <summary>
        /// A pair is two cards with exactly one joker (value above 17), or two non-jokers of equal
        /// value; two jokers do not make a pair. Example: 9 and 9 give true, 9 and 19 give true, 18
        /// and 19 give false.
        /// </summary>
        bool isCouple(List<CardClass> inCards)
        {
            if (inCards.Count != 2)
            {
                return false;
            }
            List<CardClass> cList = inCards.FindAll(item => item.GetCardValue() > 17);
            if (cList.Count == 1)
            {
                return true;
            }
            else if (cList.Count == 2)
            {
                return false;
            }
            else
            {
                if (inCards[0].GetCardValue() == inCards[1].GetCardValue())
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// A bomb is three or more cards whose values below 17 are all equal, with any number of
        /// higher cards beside them, and it needs at least one card below 17. Example: 7, 7, 18
        /// gives true; 18, 19, 17 gives false.
        /// </summary>
        bool isBang(List<CardClass> inCards)
        {
            if (inCards.Count > 2)
            {
                List<CardClass> nJockerCards = inCards.FindAll(item => item.GetCardValue() < 17);
                List<CardClass> jockerCards = inCards.FindAll(item => item.GetCardValue() > 16);

                if (nJockerCards.Count == 0)
                {
                    return false;
                }

                for (int i = 1; i < nJockerCards.Count; i++)
                {
                    if (nJockerCards[i].GetCardValue() != nJockerCards[0].GetCardValue())
                    {
                        return false;
                    }

                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// A run is at least three cards, each exactly one above the one before it in list order.
        /// Example: 5, 6, 7 gives true and 5, 7, 8 gives false, so the caller must sort first.
        /// </summary>
        bool isNilWithoutJoker(List<CardClass> cards)
        {
            if (cards.Count < 3)
            {
                return false;
            }
            for (int i = 1; i < cards.Count; i++)
            {
                if (cards[i].GetCardValue() - cards[i - 1].GetCardValue() != 1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tries every start value from 3 to 14 and builds runs of up to six values below 15. Each
        /// value takes a real card when one is present, otherwise the next joker with its virtual
        /// value set, and the run stops at the first value it cannot fill. A run is kept only if
        /// its length equals the selection size. A card of value 16 is in neither list, so a
        /// selection holding one yields no layout.
        /// </summary>
        List<List<CardClass>> GetProPerNils(List<CardClass> inCards)
        {
            List<List<CardClass>> allNils = new List<List<CardClass>>();
            int sh_Jocker_idx;
            int jockerCount = 0;

            List<CardClass> proper;
            List<CardClass> general_cards = inCards.FindAll(item => item.GetCardValue() < 16);
            List<CardClass> jocker_cards = inCards.FindAll(item => item.GetCardValue() > 16);
            jockerCount = jocker_cards.Count;
            // Example: selection 5, 6, 18. Start 4 gives joker-as-4, 5, 6; start 5 gives 5, 6,
            // joker-as-7; every other start falls short of three, so two layouts result.
            for (int start_idx = 3; start_idx < 15; start_idx++)
            {

                sh_Jocker_idx = 0;
                proper = new List<CardClass>();
                for (int nil_idx = 0; nil_idx < 6; nil_idx++)
                {
                    if (start_idx + nil_idx < 15)
                    {
                        List<CardClass> sameValue = general_cards.FindAll(item => item.GetCardValue() == start_idx + nil_idx);
                        if (sameValue.Count > 0)
                        {
                            proper.Add(sameValue[0].Clone());
                        }
                        else if (jockerCount > sh_Jocker_idx)
                        {
                            CardClass jockerCard = jocker_cards[sh_Jocker_idx].Clone();
                            jockerCard.SetVirtualValue(start_idx + nil_idx);
                            proper.Add(jockerCard);
                            sh_Jocker_idx++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                if (proper.Count == inCards.Count)
                {
                    allNils.Add(proper);
                }
            }
            return allNils;
        }

        /// <summary>
        /// Draws cards as textures that overlap by 2% of the screen width, centered on pos.x; a
        /// selected card is raised by 2% of the screen height.
        /// </summary>
        private void ShowCards(List<CardClass> cards, Vector2 pos)
        {
            // Total width is (n - 1) * 0.02W + 0.1W and the first card starts half of that left of
            // pos.x. Example: W = 1000 and n = 3 give 140, so the first card starts at pos.x - 70.
            float posXInit = (cards.Count - 1) * Screen.width * 0.02f + Screen.width * 0.1f;
            posXInit = pos.x - posXInit / 2.0f;
            GUI.Box(new Rect(pos.x - Screen.width * 0.11f, pos.y - Screen.height * 0.01f, Screen.width * 0.22f, Screen.height * 0.22f), "");
            for (int i = 0; i < cards.Count; i++)
            {
                int shIndex = 0;
                if (cards[i].GetCardValue() == 18)
                {
                    shIndex = 52;
                }
                else if (cards[i].GetCardValue() == 19)
                {
                    shIndex = 53;
                }
                else
                {
                    // Example: kind 2 with an original value of 5 gives 13 + 4 = 17.
                    // ConvertCardValueToOriginal maps the game value to the 1..13 range used by
                    // the texture order.
                    shIndex = ((int)(cards[i].GetCardKind()) - 1) * 13 + GlobalEngin.ConvertCardValueToOriginal(cards[i].GetCardValue()) - 1;
                }
                if (cards[i].GetIsTSelected())
                {
                    GUI.DrawTexture(new Rect(posXInit + Screen.width * i * 0.02f, pos.y - Screen.height * 0.02f, Screen.width * 0.1f, Screen.height * 0.2f), cardTexture[shIndex]);
                }
                else
                {
                    GUI.DrawTexture(new Rect(posXInit + Screen.width * i * 0.02f, pos.y, Screen.width * 0.1f, Screen.height * 0.2f), cardTexture[shIndex]);
                }
            }
        }

        /// <summary>
        /// Parses '@'-joined kind:value[:virtual] records, and "empty" gives an empty list.
        /// Example: "1:9@5:18:7" gives two cards, the second with virtual value 7. A field that is
        /// not a number makes Convert.ToInt32 throw, and a kind above 4 without a third field makes
        /// the index throw.
        /// </summary>
        List<CardClass> ConvertToCardList(string str)
        {
            List<CardClass> list = new List<CardClass>();
            if (str.Equals(EMPTY_CARDS))
            {
                return list;
            }

            string[] tempStrList = str.Split(new char[] { '@' });
            for (int i = 0; i < tempStrList.Length; i++)
            {
                string[] varList = tempStrList[i].Split(new char[] { ':' });
                CardClass card = new CardClass((CardKind)Convert.ToInt32(varList[0]), Convert.ToInt32(varList[1]));
                if (Convert.ToInt32(varList[0]) > 4)
                {
                    card.SetVirtualValue(Convert.ToInt32(varList[2]));
                }

                list.Add(card);
            }
            return list;
        }



        /// <summary>
        /// Always uses AniCard0 and packs the parameter as slot * 100 + cardIdx * 10 + 9;
        /// ReverseCardMessage unpacks the same layout. The trailing 9 asks for a full redraw of the
        /// local hand. Example: slot 2 and index 3 give 239. Both values must stay below 10.
        /// </summary>
        void StartIndivCardAmination(int sortedSiteNum, int cardIdx)
        {
            GameObject AnimObj = GameObject.Find("AnimationCards/AniCard0").gameObject;
            int callbackParam = sortedSiteNum * 100 + cardIdx * 10 + 9;

            AnimObj.SendMessage("StartDealAnimaiotn", callbackParam);
           
        }

        /// <summary>
        /// Uses a separate AniCardN object per dealt card, so overlapping animations do not share
        /// one object. The last digit carries firstDealSite, a slot from 0 to 4, so it never equals
        /// the redraw tag 9.
        /// </summary>
        void StartIndivCardAmination1(int sortedSiteNum, int cardIdx, int idx, int firstDealSite)
        {
            GameObject AnimObj = GameObject.Find("AnimationCards/AniCard" + idx).gameObject;
            int callbackParam = sortedSiteNum * 100 + cardIdx * 10 + firstDealSite;

            AnimObj.SendMessage("StartDealAnimaiotn", callbackParam);
           
        }
        /// <summary>
        /// Unpacks the parameter: slot = param / 100, index = (param % 100) / 10, tag = param % 10.
        /// Example: 239 gives slot 2, card 3 and tag 9. Slot 0 shows myCards[index] face up, and
        /// tag 9 then redraws the whole hand (which also resets selection). Other slots only show
        /// the card back.
        /// </summary>
        public void ReverseCardMessage(int param)
        {
            int site = param / 100;
            int idx = param % 100 / 10;
            if (site == 0)
            {
                ShowMyCards(GlobalEngin.myCards[idx], idx);
                if (param % 100 % 10 == 9)
                {
                    UpdateMyCards(GlobalEngin.myCards, new List<CardClass>(), false);
                }
                if (GlobalEngin.firstThrowSite == site)
                {
                    GameObject.Find("PlayerThema0/CardPanel/Card" + idx + "/firstPlayerMark0").GetComponent<UISprite>().enabled = true;
                }
            }
            else
            {
                GameObject.Find("PlayerThema" + site + "/CardPanel/Card" + idx).GetComponent<UISprite>().enabled = true;
                if (GlobalEngin.firstThrowSite == site)
                {
                    GameObject.Find("PlayerThema" + site + "/CardPanel/Card" + idx + "/firstPlayerMark0").GetComponent<UISprite>().enabled = true;
                }

            }
        }
        /// <summary>
        /// Deals five cards to every seated slot plus one extra, one card every 0.1 s, in ascending
        /// slot order rotated to start at firstDealSite. The displayed deck count starts from 55
        /// and drops by one per card.
        /// </summary>
        public IEnumerator StartFullDealAnimation(int firstDealSite)
        {
            int startIdx = 0;
            int sh = 0;

            int[] playersSite = new int[players.Count + 1];
            int[] dealIdx = new int[players.Count + 1];

            playersSite[0] = 0;
            for (int i = 0; i < players.Count; i++)
            {
                playersSite[i + 1] = sortedPlayerSite[players[i].GetSiteNum()];
            }
            // Example: slots {0, 1, 3} with firstDealSite 3 give startIdx = 2, so i = 0 takes 3;
            // at i = 1 the sum reaches the length and startIdx becomes -1, giving 0 and then 1, so
            // the order is 3, 0, 1. If firstDealSite is not found, the order stays ascending.
            Array.Sort(playersSite);

            for (int i = 0; i < playersSite.Count(); i++)
            {
                if (playersSite[i] == firstDealSite)
                {
                    startIdx = i;
                    break;
                }
            }

            for (int i = 0; i < playersSite.Count(); i++)
            {
                if (i + startIdx == playersSite.Count())
                {
                    startIdx = -i;
                }
                dealIdx[i] = playersSite[i + startIdx];
            }

            int tmpRemainCount = 55;

            // Example: three slots give 16 cards. Card i goes to dealIdx[i mod 3] as hand index i
            // / 3, so card 15 is the first slot's sixth card (index 5), and animation objects
            // AniCard0..AniCard15 are needed.
            for (int i = 0; i < playersSite.Count() * 5 + 1; i++)
            {
                yield return new WaitForSeconds(0.1f);

                tmpRemainCount--;
                StartCoroutine("UpdateGameRemainCardsCount", tmpRemainCount);
                StartIndivCardAmination1(dealIdx[sh], i / dealIdx.Count(), i, firstDealSite);

                sh++;
                if (sh == dealIdx.Count())
                {
                    sh = 0;
                }
            }

            yield return true;
        }

        /// <summary>
        /// Splits money into counts of 500, 100, 50, 10, 5 and 1, each capped at 9, while the
        /// remainder still drops by the full quotient. Example: 1230 gives 2, 2, 0, 3, 0, 0; 6000
        /// shows 9 coins of 500. Counts are then sorted ascending, carrying their denomination
        /// index, and CreateCoins is called for each with 5 - i as its order.
        /// </summary>
        public void SetCoin(int playerPos, int money, bool isWinner)
        {
            GlobalGameStateScript gameState = GameObject.Find("GlobalControl").GetComponent<GlobalGameStateScript>();

            int moneyRemain = money;

            int[] mulVal = new int[] { 500, 100, 50, 10, 5, 1 };
            int[] counts = new int[mulVal.Length];

            for (int i = 0; i < mulVal.Length; i++)
            {
                int count = Mathf.FloorToInt(moneyRemain / mulVal[i]);
                if (count > 9)
                {
                    count = 9;
                }
                counts[i] = count;
                moneyRemain = moneyRemain % mulVal[i];
            }

            int[] siteList = new int[] { 0, 1, 2, 3, 4, 5 };
            // Array.Sort with a keys array is not stable, so denominations with equal counts may
            // come in any order.
            Array.Sort(counts, siteList);

            for (int i = 0; i < 6; i++)
            {
                gameState.CreateCoins(GlobalGameStateScript.winnerPos, playerPos, 5 - i, counts[i], siteList[i], isWinner, money);
            }
        }

        /// <summary>
        /// Shows two digits, T1 for units and T2 for tens. Example: 32 gives "28.-2" and "28.-3".
        /// T3 is not changed here.
        /// </summary>
        public void ShowChangeMultiple()
        {
            GameObject.Find("Double/T1").GetComponent<UISprite>().spriteName = "28.-" + (GlobalEngin.currentMultiple % 10).ToString();
            GameObject.Find("Double/T2").GetComponent<UISprite>().spriteName = "28.-" + (GlobalEngin.currentMultiple / 10).ToString();
        }

        public void ResetBombs()
        {
            // Sets the multiple back to 1 and draws the three digits as 1, 0 and 0.
            GlobalEngin.currentMultiple = 1;
            GameObject.Find("Double/T1").GetComponent<UISprite>().spriteName = "28.-" + 1;
            GameObject.Find("Double/T2").GetComponent<UISprite>().spriteName = "28.-" + 0;
            GameObject.Find("Double/T3").GetComponent<UISprite>().spriteName = "28.-" + 0;
        }

        /// <summary>
        /// The result window's Continue path hides the window and its buttons, clears the results,
        /// sends ready, clears the table and multiple, and shows 55 in the deck counter after half
        /// a second.
        /// </summary>
        public void SetReadyMessage()
        {
            GameObject.Find("UIResultWindowPanel").GetComponent<UIPanel>().enabled = false;
            GameObject.Find("UIResultWindowPanel/BtnContinue").GetComponent<UISprite>().enabled = false;
            GameObject.Find("UIResultWindowPanel/BtnContinue").collider.enabled = false;
            GameObject.Find("UIResultWindowPanel/BtnReturn").GetComponent<UISprite>().enabled = false;
            GameObject.Find("UIResultWindowPanel/BtnReturn").collider.enabled = false;

            GlobalEngin.matchResult.Clear();
            prepareGame();
            RemoveAllCards();
            ResetBombs();
            StartCoroutine("UpdateGameRemainCardsCount", 55);
        }

        /// <summary>
        /// The Ready button is hidden and disabled so it cannot send a second SET_READY.
        /// </summary>
        public void ReadyButtonPressedMessage()
        {
            GameObject.Find("UIButtonContainer/Btn_Ready").GetComponent<UISprite>().enabled = false;
            GameObject.Find("UIButtonContainer/Btn_Ready").collider.enabled = false;
            GameObject.Find("UIButtonContainer/Btn_Ready").GetComponent<UIButton>().enabled = false;
            GlobalEngin.matchResult.Clear();

            isPrepared = true;
            prepareGame();
        }

        /// <summary>
        /// The result window's Return path hides the window and its buttons, clears the results and
        /// leaves the room.
        /// </summary>
        public void SetLeaveRoomMessage()
        {
            Debug.Log("SetLeaveRoomMessage");
            GameObject.Find("UIResultWindowPanel").GetComponent<UIPanel>().enabled = false;
            GameObject.Find("UIResultWindowPanel/BtnContinue").GetComponent<UISprite>().enabled = false;
            GameObject.Find("UIResultWindowPanel/BtnContinue").collider.enabled = false;
            GameObject.Find("UIResultWindowPanel/BtnReturn").GetComponent<UISprite>().enabled = false;
            GameObject.Find("UIResultWindowPanel/BtnReturn").collider.enabled = false;
            GlobalEngin.matchResult.Clear();

            LeaveRoom();
        }

        /// <summary>
        /// Puts the firstPlayerMark0 badge on all six hand slots of the given screen slot.
        /// </summary>
        void SetFirstPlayerMark(int firstPlayerSite)
        {
            for (int k = 0; k < 6; k++)
            {
                GameObject.Find("PlayerThema" + firstPlayerSite + "/CardPanel/Card" + k+"/firstPlayerMark0").GetComponent<UISprite>().enabled = true;
            }
        }


        /// <summary>
        /// Entry from the Throw button: it needs a running game, the local turn and at least one
        /// selected card.
        /// </summary>
        public void CardThrowMessage()
        {
            if (GlobalEngin.isPlaying && GlobalEngin.requestFlag && GlobalGameStateScript.selectedCardCount > 0)
            {
                CardThrowFunction();
            }
        }
        /// <summary>
        /// Picks an opening throw for the local hand. It takes the whole hand when its non-jokers
        /// form a run or it can go out in one throw, else the longest run of three or more, else a
        /// pair from GetProperCouple, else GetUnsafeCards. Clones go into autoDeterminedCards and
        /// determinedFlag is set, all before the only yield.
        /// </summary>
        IEnumerator DetermineThrowCardActively()
        {
            GlobalEngin.autoDeterminedCards.Clear();
            if (IsAllNilriri(GlobalEngin.myCards) || IsThrowableAtOnce())
            {
                foreach (CardClass card in GlobalEngin.myCards)
                {
                    GlobalEngin.autoDeterminedCards.Add(card.Clone());
                }
            }
            else
            {
                // GetLongestNilriri returns either an empty list or a run of at least three, so
                // this test only separates the two.
                List<CardClass> longestNilriri = GetLongestNilriri();
                if (longestNilriri.Count > 2)
                {
                    foreach (CardClass card in longestNilriri)
                    {
                        GlobalEngin.autoDeterminedCards.Add(card.Clone());
                    }
                }
                else
                {
                    List<CardClass> couple = GetProperCouple();
                    if (couple.Count == 2)
                    {
                        foreach (CardClass card in couple)
                        {
                            GlobalEngin.autoDeterminedCards.Add(card.Clone());
                        }
                    }
                    else
                    {
                        foreach (CardClass card in GetUnsafeCards())
                        {
                            GlobalEngin.autoDeterminedCards.Add(card.Clone());
                        }

                    }
                }
            }
            // Update reads this flag to know the choice is ready.
            GlobalEngin.determinedFlag = true;
            if (GlobalEngin.determinedFlag)
            {
                Debug.Log("@");
                for (int i = 0; i < GlobalEngin.autoDeterminedCards.Count; i++)
                {
                    Debug.Log(GlobalEngin.autoDeterminedCards[i].GetCardKind() + "_" + GlobalEngin.autoDeterminedCards[i].GetCardValue());


                }
            }
            yield return GlobalEngin.determinedFlag;
        }

        /// <summary>
        /// Picks an answer to prevThrownCard, leaving autoDeterminedCards empty for a pass. If the
        /// whole hand is a bomb that beats the previous throw, it takes everything; otherwise it
        /// branches on the previous throw's size (one, two, or three or more). Many branches offer
        /// a bomb only when IsSafeMyCard returns false, and an empty result shows the noCards hint.
        /// </summary>
        IEnumerator DetermineThrowCardInactively(List<CardClass> prevThrownCard)
        {
            Debug.Log("PreTHrowCard");
            for (int i = 0; i < prevThrownCard.Count; i++)
            {
                Debug.Log(prevThrownCard[i].GetCardKind() + "_" + prevThrownCard[i].GetCardValue());
            }

            List<CardClass> bang = new List<CardClass>();
            List<CardClass> singleOnRight = new List<CardClass>();
            List<CardClass> coupleOnRight = new List<CardClass>();
            CardClass mine;
            List<CardClass> couple = new List<CardClass>();

            GlobalEngin.autoDeterminedCards.Clear();

            // A whole-hand bomb beats a throw that is not a bomb, a bomb with fewer cards, or a
            // bomb of equal size with a lower first value below 17. Example: hand 9, 9, 9 against
            // 7, 7, 7 is thrown at once.
            if (IsBang(GlobalEngin.myCards))
            {
                if (IsBang(prevThrownCard))
                {
                    if (GlobalEngin.myCards.Count > prevThrownCard.Count)
                    {
                        ThowAtOnce();
                        // ThowAtOnce has already set determinedFlag, so yield break can skip the
                        // noCards hint.
                        yield break;
                    }
                    else if (GlobalEngin.myCards.Count == prevThrownCard.Count)
                    {
                        CardClass mine_ = GlobalEngin.myCards.Find(item => item.GetCardValue() < 17);
                        CardClass prev_ = prevThrownCard.Find(item => item.GetCardValue() < 17);
                        if (mine_.GetCardValue() > prev_.GetCardValue())
                        {
                            ThowAtOnce();
                            yield break;
                        }
                    }
                }
                else
                {
                    ThowAtOnce();
                    yield break;
                }
            }

            if (prevThrownCard.Count == 1)
            {
                // singleOnRight holds the hand cards exactly one value above the single played;
                // counts of 0, 1, 2 and more take separate paths. Example: a played 8 and a hand
                // holding two 9s give a count of 2.
                singleOnRight = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == (prevThrownCard[0].GetCardValue() + 1));
                if (singleOnRight.Count == 0)
                {
                    // With no card one above, a 16 answers any single that is not itself 16.
                    // Against a 16, or with no 16 in hand, only a bomb is offered, and only when
                    // IsSafeMyCard returns false.
                    mine = GlobalEngin.myCards.Find(item => item.GetCardValue() == 16);
                    if (mine != null)
                    {
                        if (prevThrownCard[0].GetCardValue() != 16)
                        {
                            GlobalEngin.autoDeterminedCards.Add(mine.Clone());
                        }
                        else
                        {
                            bang = GetProperBang();
                            if (bang.Count > 0)
                            {
                                if (!IsSafeMyCard())
                                {
                                    foreach (CardClass card in bang)
                                    {
                                        GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                    }
                                }

                            }
                        }
                    }
                    else
                    {
                        bang = GetProperBang();
                        if (bang.Count > 0)
                        {
                            if (!IsSafeMyCard())
                            {
                                foreach (CardClass card in bang)
                                {
                                    GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                }
                            }

                        }
                    }
                }
                else if (singleOnRight.Count == 1)
                {
                    // A one-above card that belongs to a possible run is kept back: a 16 is used
                    // first, then a bomb, and the card itself only when IsSafeMyCard returns
                    // false. A card that fits no run is played directly.
                    if (IsMemberOfNilriri(singleOnRight[0]))
                    {
                        bang = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == 16);
                        if (bang.Count > 0)
                        {
                            GlobalEngin.autoDeterminedCards.Add(bang[0].Clone());
                        }
                        else
                        {
                            bang = GetProperBang();
                            if (bang.Count > 0)
                            {
                                foreach (CardClass card in bang)
                                {
                                    GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                }
                            }
                            else if (!IsSafeMyCard())
                            {
                                GlobalEngin.autoDeterminedCards.Add(singleOnRight[0].Clone());
                            }

                        }
                    }
                    else
                    {
                        GlobalEngin.autoDeterminedCards.Add(singleOnRight[0].Clone());
                    }
                }
                else if (singleOnRight.Count == 2)
                {
                    // Two one-above cards. With jokers in hand, a 16 answers unless the previous
                    // throw had a 16; otherwise, when IsSafeMyCard returns false, both cards plus
                    // every joker go together. Without jokers the order is a 16, then a bomb, and
                    // finally one of the one-above cards.
                    coupleOnRight = GlobalEngin.myCards.FindAll(item => item.GetCardValue() > 16);
                    if (coupleOnRight.Count > 0)
                    {
                        couple = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == 16);
                        if (couple.Count > 0)
                        {
                            if (prevThrownCard.Find(item => item.GetCardValue() == 16) == null)
                            {
                                GlobalEngin.autoDeterminedCards.Add(couple[0].Clone());
                            }
                            else if (!IsSafeMyCard())
                            {
                                GlobalEngin.autoDeterminedCards.Add(singleOnRight[0].Clone());
                                GlobalEngin.autoDeterminedCards.Add(singleOnRight[1].Clone());
                                foreach (CardClass card in coupleOnRight)
                                {
                                    GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                }
                            }
                        }
                        else if (!IsSafeMyCard())
                        {
                            GlobalEngin.autoDeterminedCards.Add(singleOnRight[0].Clone());
                            GlobalEngin.autoDeterminedCards.Add(singleOnRight[1].Clone());
                            foreach (CardClass card in coupleOnRight)
                            {
                                GlobalEngin.autoDeterminedCards.Add(card.Clone());
                            }
                        }

                    }
                    else
                    {
                        couple = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == 16);
                        if (couple.Count > 0)
                        {
                            if (prevThrownCard.Find(item => item.GetCardValue() == 16) == null)
                            {
                                GlobalEngin.autoDeterminedCards.Add(couple[0].Clone());
                            }
                            else
                            {
                                bang = GetProperBang();
                                if (bang.Count > 0 && !IsSafeMyCard())
                                {
                                    foreach (CardClass card in bang)
                                    {
                                        GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                    }
                                }
                            }

                        }
                        else
                        {
                            bang = GetProperBang();
                            if (bang.Count > 0)
                            {
                                if (!IsSafeMyCard())
                                {
                                    foreach (CardClass card in bang)
                                    {
                                        GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                    }
                                }

                            }
                            else
                            {
                                GlobalEngin.autoDeterminedCards.Add(singleOnRight[0].Clone());
                            }
                        }
                    }
                }
                else
                {
                    // Three or more one-above cards: a 16 unless the previous throw had one,
                    // otherwise a bomb when IsSafeMyCard returns false.
                    couple = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == 16);
                    if (couple.Count > 0)
                    {
                        if (prevThrownCard.Find(item => item.GetCardValue() == 16) == null)
                        {
                            GlobalEngin.autoDeterminedCards.Add(couple[0].Clone());
                        }
                        else
                        {
                            bang = GetProperBang();
                            if (bang.Count > 0 && !IsSafeMyCard())
                            {
                                foreach (CardClass card in bang)
                                {
                                    GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                }
                            }
                        }
                    }
                    else
                    {
                        bang = GetProperBang();
                        if (bang.Count > 0 && !IsSafeMyCard())
                        {
                            foreach (CardClass card in bang)
                            {
                                GlobalEngin.autoDeterminedCards.Add(card.Clone());
                            }
                        }
                    }
                }
            }
            else if (prevThrownCard.Count == 2)
            {
                // Against a pair, singleOnRight is measured from the first card of the pair only.
                // A pair from GetZikCouple is used when the previous pair had no 16 and either
                // fewer than two unmatched singles remain or IsSafeMyCard returns false; against a
                // pair holding a 16, only a bomb is offered.
                singleOnRight = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == (prevThrownCard[0].GetCardValue() + 1));
                if (singleOnRight.Count == 0)
                {
                    couple = GetZikCouple();
                    if (couple.Count > 1)
                    {
                        if (prevThrownCard.Find(item => item.GetCardValue() == 16) == null)
                        {
                            if (GetUnsafeCardCount() < 2 || !IsSafeMyCard())
                            {
                                // The assignment replaces the shared list object with
                                // GetZikCouple's new list of clones, and later Clear calls act on
                                // this new list.
                                GlobalEngin.autoDeterminedCards = couple;
                            }
                        }
                        else
                        {
                            bang = GetProperBang();
                            if (bang.Count > 0)
                            {
                                if (!IsSafeMyCard())
                                {
                                    foreach (CardClass card in bang)
                                    {
                                        GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        bang = GetProperBang();
                        if (bang.Count > 0)
                        {
                            if (!IsSafeMyCard())
                            {
                                foreach (CardClass card in bang)
                                {
                                    GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                }
                            }

                        }
                    }
                }
                else if (singleOnRight.Count == 1)
                {
                    // Jokers decide the answer when exactly one card is one above.
                    coupleOnRight = GlobalEngin.myCards.FindAll(item => item.GetCardValue() > 16);
                    if (coupleOnRight.Count == 0)
                    {
                        couple = GetZikCouple();
                        if (couple.Count > 1)
                        {
                            if (prevThrownCard.Find(item => item.GetCardValue() == 16) == null)
                            {
                                if (GetUnsafeCardCount() < 2 || !IsSafeMyCard())
                                {
                                    GlobalEngin.autoDeterminedCards = couple;
                                }
                            }
                            else
                            {
                                bang = GetProperBang();
                                if (bang.Count > 0)
                                {
                                    if (!IsSafeMyCard())
                                    {
                                        foreach (CardClass card in bang)
                                        {
                                            GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                        }
                                    }
                                }

                            }
                        }
                        else
                        {
                            bang = GetProperBang();
                            if (bang.Count > 0)
                            {
                                if (!IsSafeMyCard())
                                {
                                    foreach (CardClass card in bang)
                                    {
                                        GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                    }
                                }

                            }
                        }

                    }
                    else
                    {
                        if (coupleOnRight.Count == 1)
                        {
                            // True when any value, jokers included, appears twice or more in the
                            // hand.
                            bool canMakeNil = false;
                            foreach (CardClass mine_ in GlobalEngin.myCards)
                            {
                                List<CardClass> nilPool = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == mine_.GetCardValue());
                                if (nilPool.Count > 1)
                                {
                                    canMakeNil = true;
                                    break;
                                }
                            }

                            // With one joker and a repeated value, the answer falls back to a
                            // GetZikCouple pair or a bomb. With one joker and no repeat, or with
                            // two or more jokers, the one-above card plus the first joker form the
                            // pair.
                            if (canMakeNil)
                            {
                                couple = GetZikCouple();
                                if (couple.Count > 1)
                                {
                                    if (prevThrownCard.Find(item => item.GetCardValue() == 16) == null)
                                    {
                                        if (GetUnsafeCardCount() < 2 || !IsSafeMyCard())
                                        {
                                            GlobalEngin.autoDeterminedCards = couple;
                                        }
                                    }
                                    else
                                    {
                                        bang = GetProperBang();
                                        if (bang.Count > 0)
                                        {
                                            if (!IsSafeMyCard())
                                            {
                                                foreach (CardClass card in bang)
                                                {
                                                    GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    bang = GetProperBang();
                                    if (bang.Count > 0)
                                    {
                                        if (!IsSafeMyCard())
                                        {
                                            foreach (CardClass card in bang)
                                            {
                                                GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                            }
                                        }
                                    }
                                }

                            }
                            else
                            {
                                GlobalEngin.autoDeterminedCards.Add(singleOnRight[0].Clone());
                                GlobalEngin.autoDeterminedCards.Add(coupleOnRight[0].Clone());
                            }
                        }
                        else
                        {
                            GlobalEngin.autoDeterminedCards.Add(singleOnRight[0].Clone());
                            GlobalEngin.autoDeterminedCards.Add(coupleOnRight[0].Clone());
                        }
                    }
                }
                else if (singleOnRight.Count == 2)
                {
                    // Two one-above cards with jokers give a GetZikCouple pair if one exists,
                    // otherwise both cards plus every joker. Without jokers, both one-above cards
                    // form the answer.
                    coupleOnRight = GlobalEngin.myCards.FindAll(item => item.GetCardValue() > 16);
                    if (coupleOnRight.Count > 0)
                    {
                        couple = GetZikCouple();
                        if (couple.Count > 1)
                        {
                            GlobalEngin.autoDeterminedCards = couple;

                        }
                        else
                        {
                            GlobalEngin.autoDeterminedCards.Add(singleOnRight[0].Clone());
                            GlobalEngin.autoDeterminedCards.Add(singleOnRight[1].Clone());
                            foreach (CardClass card in coupleOnRight)
                            {
                                GlobalEngin.autoDeterminedCards.Add(card.Clone());
                            }
                        }
                    }
                    else
                    {
                        foreach (CardClass card in singleOnRight)
                        {
                            GlobalEngin.autoDeterminedCards.Add(card.Clone());
                        }
                    }
                }
                else
                {
                    // Three or more one-above cards follow the same pair-or-bomb rules as when
                    // there are none.
                    couple = GetZikCouple();
                    if (couple.Count > 1)
                    {
                        if (prevThrownCard.Find(item => item.GetCardValue() == 16) == null)
                        {
                            if (GetUnsafeCardCount() < 2 || !IsSafeMyCard())
                            {
                                GlobalEngin.autoDeterminedCards = couple;
                            }
                        }
                        else
                        {
                            bang = GetProperBang();
                            if (bang.Count > 0)
                            {
                                if (!IsSafeMyCard())
                                {
                                    foreach (CardClass card in bang)
                                    {
                                        GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        bang = GetProperBang();
                        if (bang.Count > 0)
                        {
                            if (!IsSafeMyCard())
                            {
                                foreach (CardClass card in bang)
                                {
                                    GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Against a bomb, GetProperBang(prevThrownCard) looks for a higher bomb of equal
                // size, or failing that a larger one. It is offered only when IsSafeMyCard returns
                // false.
                if (IsBang(prevThrownCard))
                {
                    bang = GetProperBang(prevThrownCard);
                    if (bang.Count > 0)
                    {
                        if (!IsSafeMyCard())
                        {
                            foreach (CardClass card in bang)
                            {
                                GlobalEngin.autoDeterminedCards.Add(card.Clone());
                            }
                        }
                    }
                }
                else
                {
                    // Against a run, each answer card is one above the matching previous card. An
                    // empty result falls back to any bomb, again only when IsSafeMyCard returns
                    // false.
                    List<CardClass> nilriri = GetProperNilriri(prevThrownCard);

                    if (nilriri.Count > 0)
                    {
                        // If the run answer is also a bomb, its jokers above 17 take the value of
                        // the first card below 17, and it is used only when IsSafeMyCard returns
                        // false.
                        if (IsBang(nilriri))
                        {
                            CardClass nGJoker = nilriri.Find(item => item.GetCardValue() < 17);
                            foreach (CardClass card in nilriri)
                            {
                                if (card.GetCardValue() > 17)
                                {
                                    card.SetVirtualValue(nGJoker.GetCardValue());
                                }
                            }
                            if (!IsSafeMyCard())
                            {
                                foreach (CardClass card in nilriri)
                                {
                                    GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                }
                            }
                        }
                        else
                        {
                            foreach (CardClass card in nilriri)
                            {
                                GlobalEngin.autoDeterminedCards.Add(card.Clone());
                            }
                        }

                    }
                    else
                    {
                        bang = GetProperBang();
                        if (bang.Count > 0)
                        {
                            if (!IsSafeMyCard())
                            {
                                foreach (CardClass card in bang)
                                {
                                    GlobalEngin.autoDeterminedCards.Add(card.Clone());
                                }
                            }
                        }
                    }
                }
            }
            // Set even for an empty choice, so Update stops waiting and the auto button passes.
            GlobalEngin.determinedFlag = true;



            if (GlobalEngin.autoDeterminedCards.Count == 0)
            {
                // The noCards hint is enabled and its TweenAlpha played forward to show that no
                // answer was found.
                GameObject.Find("PlayerThema0/CardPanel/noCards").GetComponent<UISprite>().enabled = true;
                GameObject.Find("PlayerThema0/CardPanel/noCards").GetComponent<TweenAlpha>().enabled = true;
                GameObject.Find("PlayerThema0/CardPanel/noCards").GetComponent<TweenAlpha>().PlayForward();
            }
            yield return GlobalEngin.determinedFlag;
        }

        /// <summary>
        /// Unlike isBang, no card below 17 is needed: all values below 17 must be equal and there
        /// must be more than two cards. Example: 18, 19, 17 gives true here, because the pool below
        /// 17 is empty.
        /// </summary>
        bool IsBang(List<CardClass> cardList)
        {
            List<CardClass> bangPool = cardList.FindAll(item => item.GetCardValue() < 17);
            for (int i = 1; i < bangPool.Count; i++)
            {
                if (bangPool[i].GetCardValue() != bangPool[0].GetCardValue())
                {
                    return false;
                }
            }
            if (cardList.Count > 2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the whole hand as the choice and marks it ready; both callers then end with yield
        /// break.
        /// </summary>
        void ThowAtOnce()
        {
            foreach (CardClass card in GlobalEngin.myCards)
            {
                GlobalEngin.autoDeterminedCards.Add(card.Clone());
            }
            GlobalEngin.determinedFlag = true;
        }

        /// <summary>
        /// Returns false when some hand value below 16 is held fewer than three times and
        /// cardValueStates[value - 2] is 0, or when any other player's stored card list has fewer
        /// than four cards; otherwise true. Example: a single 9 with cardValueStates[7] equal to 0
        /// gives false.
        /// </summary>
        bool IsSafeMyCard()
        {
            foreach (CardClass card in GlobalEngin.myCards)
            {
                CardClass _card = card;
                if (_card.GetCardValue() < 16)
                {
                    List<CardClass> temp = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == _card.GetCardValue());
                    if (temp.Count < 3 && GlobalEngin.cardValueStates[_card.GetCardValue() - 2] == 0)
                    {
                        return false;
                    }
                }

            }

            List<PlayerClass> tmp = players.FindAll(item => item.GetCards().Count < 4);
            if (tmp.Count > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tries runs from each start value 3..14, up to six values below 15. A real card is used
        /// when present and its copies plus the jokers number fewer than 3, a joker fills a missing
        /// value, and anything else ends the run. The card belongs to a run if any run of three or
        /// more holds a card of its value. Example: hand 5, 6, 7 with no jokers makes 6 a member.
        /// </summary>
        bool IsMemberOfNilriri(CardClass card)
        {
            int jockerCount;
            List<CardClass> general_cards = GlobalEngin.myCards.FindAll(item => item.GetCardValue() < 16);
            List<CardClass> jocker_cards = GlobalEngin.myCards.FindAll(item => item.GetCardValue() > 16);
            for (int start_idx = 3; start_idx < 15; start_idx++)
            {
                jockerCount = 0;
                List<CardClass> proper = new List<CardClass>();
                for (int nil_idx = 0; nil_idx < 6; nil_idx++)
                {
                    if (start_idx + nil_idx < 15)
                    {
                        List<CardClass> sameValue = general_cards.FindAll(item => item.GetCardValue() == start_idx + nil_idx);
                        if (sameValue.Count + jocker_cards.Count < 3 && sameValue.Count > 0)
                        {
                            proper.Add(sameValue[0].Clone());
                        }
                        else if (sameValue.Count == 0)
                        {
                            if (jocker_cards.Count > jockerCount)
                            {
                                CardClass jockerCard = jocker_cards[jockerCount].Clone();
                                jockerCard.SetVirtualValue(start_idx + nil_idx);
                                proper.Add(jockerCard);
                                jockerCount++;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                if (proper.Count > 2)
                {
                    CardClass cardToFind = proper.Find(item => item.GetCardValue() == card.GetCardValue());
                    if (cardToFind != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns two 16s if the hand holds two or more, otherwise one 16 with the first card
        /// above 16. The result is empty without a 16 or without a second candidate.
        /// </summary>
        List<CardClass> GetZikCouple()
        {
            List<CardClass> zikCouple = new List<CardClass>();
            List<CardClass> jokerList = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == 16);
            List<CardClass> jockerCard2 = GlobalEngin.myCards.FindAll(item => item.GetCardValue() > 16);
            if (jokerList.Count > 0)
            {
                if (jokerList.Count + jockerCard2.Count > 1)
                {
                    if (jokerList.Count > 1)
                    {
                        zikCouple.Add(jokerList[0].Clone());
                        zikCouple.Add(jokerList[1].Clone());
                    }
                    else if (jokerList.Count == 1)
                    {
                        zikCouple.Add(jokerList[0].Clone());
                        zikCouple.Add(jockerCard2[0].Clone());
                    }
                }
            }
            return zikCouple;
        }
        /// <summary>
        /// Builds an answer one step above prevNilriri, card by card: for each previous value v it
        /// takes a hand card of v + 1, or else a joker set to v + 1. A previous card of 14 means no
        /// answer. Two or more copies of v + 1 add nothing for that step. Example: previous 5, 6, 7
        /// and hand 6, 7, 18 give 6, 7 and the joker as 8.
        /// </summary>
        List<CardClass> GetProperNilriri(List<CardClass> prevNilriri)
        {


            List<CardClass> nil = new List<CardClass>();
            int jockerCount = 0;
            int otherJockerCount = 0;

            CardClass tmp = prevNilriri.Find(item => item.GetCardValue() == 14);


            if (tmp != null)
            {
                return new List<CardClass>();
            }
            else
            {
                List<CardClass> _mineJocker = GlobalEngin.myCards.FindAll(item => item.GetCardValue() > 16);
                if (_mineJocker.Count > 0)
                {
                    // If any value below 17 is held more than once, one joker is held back from
                    // the run.
                    otherJockerCount = _mineJocker.Count;

                    foreach (CardClass card in GlobalEngin.myCards)
                    {
                        CardClass _card = card;
                        if (_card.GetCardValue() < 17)
                        {
                            List<CardClass> tmp1 = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == _card.GetCardValue());
                            if (tmp1.Count > 1)
                            {
                                otherJockerCount = _mineJocker.Count - 1;
                                break;
                            }
                        }
                    }


                    foreach (CardClass card in prevNilriri)
                    {
                        CardClass _card = card;
                        List<CardClass> tmp1 = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == _card.GetCardValue() + 1);
                        if (tmp1.Count == 1)
                        {
                            nil.Add(tmp1[0].Clone());
                        }
                        else if (tmp1.Count == 0)
                        {
                            if (jockerCount < otherJockerCount)
                            {
                                CardClass jockerCard = _mineJocker[jockerCount].Clone();
                                jockerCard.SetVirtualValue(_card.GetCardValue() + 1);
                                nil.Add(jockerCard);
                                jockerCount++;
                            }
                            else
                            {
                                return new List<CardClass>();
                            }

                        }
                    }
                }
                else
                {
                    // Without jokers, a value held once or twice gives its first card; a missing
                    // value, or three or more copies, means no answer.
                    foreach (CardClass card in prevNilriri)
                    {
                        CardClass _card = card;
                        List<CardClass> tmp2 = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == _card.GetCardValue() + 1);
                        if (tmp2.Count > 0 && tmp2.Count < 3)
                        {
                            nil.Add(tmp2[0].Clone());
                        }
                        else
                        {
                            return new List<CardClass>();
                        }

                    }
                }

                return nil;
            }
        }
        /// <summary>
        /// Counts the values below 16 held exactly once that fit no run according to
        /// IsMemberOfNilriri. Example: hand 3, 9, 9, 12 with no jokers counts 3 and 12, giving 2.
        /// </summary>
        int GetUnsafeCardCount()
        {
            int cnt = 0;
            foreach (CardClass card in GlobalEngin.myCards)
            {
                CardClass _card = card;
                if (_card.GetCardValue() < 16)
                {
                    List<CardClass> temp = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == _card.GetCardValue());
                    if (temp.Count == 1 && !IsMemberOfNilriri(temp[0]))
                    {
                        cnt++;
                    }
                }

            }
            return cnt;
        }
        /// <summary>
        /// Picks one card to open with when nothing better exists. Single values below 16 are split
        /// by cardValueStates[value - 2] into singles (0) and doubles (anything else); the first
        /// card in either group for which no other player has a nonzero GetProbability wins.
        /// Failing that: the first single, the first double, all 16s, a bomb, and finally every
        /// card if the hand is two or more jokers only.
        /// </summary>
        List<CardClass> GetUnsafeCards()
        {
            List<CardClass> unsafeCards = new List<CardClass>();
            List<CardClass> singles = new List<CardClass>();
            List<CardClass> doubles = new List<CardClass>();
            bool isAnyOne = false;
            foreach (CardClass card in GlobalEngin.myCards)
            {
                CardClass _card = card;
                if (_card.GetCardValue() < 16)
                {

                    List<CardClass> temp = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == _card.GetCardValue());
                    if (temp.Count == 1)
                    {
                        {
                            if (GlobalEngin.cardValueStates[_card.GetCardValue() - 2] == 0)
                            {
                                singles.Add(_card);
                            }
                            else
                            {
                                doubles.Add(_card);
                            }
                        }

                    }
                }
            }


            // Singles are searched before doubles, and each returns the first card that no
            // opponent is given any probability of holding.
            foreach (CardClass card in singles)
            {
                isAnyOne = false;
                foreach (PlayerClass p in players)
                {
                    if (p.GetProbability(card.GetCardValue()) != 0)
                    {
                        isAnyOne = true;
                        break;
                    }
                }
                if (!isAnyOne)
                {
                    unsafeCards.Add(card.Clone());
                    return unsafeCards;
                }
            }
            foreach (CardClass card in doubles)
            {
                isAnyOne = false;
                foreach (PlayerClass p in players)
                {
                    if (p.GetProbability(card.GetCardValue()) != 0)
                    {
                        isAnyOne = true;
                    }
                }
                if (!isAnyOne)
                {
                    unsafeCards.Add(card.Clone());
                    return unsafeCards;
                }
            }
            unsafeCards.Sort(GlobalEngin.CompareCard);
            if (singles.Count > 0)
            {
                unsafeCards.Add(singles[0].Clone());
            }
            else if (doubles.Count > 0)
            {
                unsafeCards.Add(doubles[0].Clone());
            }
            else
            {
                // With no single values left, every 16 is taken, then a bomb, then an all-joker
                // hand.
                unsafeCards = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == 16);
                if (unsafeCards.Count == 0)
                {
                    unsafeCards = GetProperBang();
                    if (unsafeCards.Count == 0)
                    {
                        List<CardClass> jocker = GlobalEngin.myCards.FindAll(item => item.GetCardValue() > 16);
                        if (jocker.Count > 1 && jocker.Count == GlobalEngin.myCards.Count)
                        {
                            foreach (CardClass card in jocker)
                            {
                                unsafeCards.Add(card.Clone());
                            }
                        }

                        else
                        {
                            Debug.Log("Unknown Error");
                        }
                    }
                }

            }

            return unsafeCards;
        }

        /// <summary>
        /// Returns the first value below 17, in hand order, whose copies plus all jokers number
        /// three or more, with every joker's virtual value set to it. Example: hand 4, 9, 9, 18
        /// gives 9, 9 and the joker standing for 9. The virtual value is set on the hand's own
        /// joker objects before they are cloned.
        /// </summary>
        List<CardClass> GetProperBang()
        {
            List<CardClass> bang = new List<CardClass>();
            List<CardClass> myJocker = GlobalEngin.myCards.FindAll(item => item.GetCardValue() > 16);
            foreach (CardClass card in GlobalEngin.myCards)
            {
                CardClass _card = card;
                if (_card.GetCardValue() < 17)
                {
                    List<CardClass> temp = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == _card.GetCardValue());
                    if (temp.Count + myJocker.Count > 2)
                    {
                        foreach (CardClass card1 in temp)
                        {
                            bang.Add(card1.Clone());
                        }
                        foreach (CardClass card_ in myJocker)
                        {
                            CardClass card1 = card_;
                            card1.SetVirtualValue(_card.GetCardValue());
                            bang.Add(card1.Clone());
                        }
                        return bang;
                    }
                }
            }
            return bang;
        }
        /// <summary>
        /// First looks for a value above the previous bomb's first value below 17 whose copies plus
        /// all jokers equal the previous size; failing that, the first value of any height whose
        /// copies plus jokers exceed it. Example: previous 7, 7, 7 and hand 5, 5, 5, 5, 9, 9, 18
        /// give 9, 9 and the joker as 9.
        /// </summary>
        List<CardClass> GetProperBang(List<CardClass> prevBang)
        {
            List<CardClass> bang = new List<CardClass>();

            List<CardClass> myJocker = GlobalEngin.myCards.FindAll(item => item.GetCardValue() > 16);
            List<CardClass> threecheck = new List<CardClass>();
            CardClass first_thGJoker = prevBang.Find(item => item.GetCardValue() < 17);

            foreach (CardClass card in GlobalEngin.myCards)
            {
                CardClass _card = card;
                if (_card.GetCardValue() < 17 && _card.GetCardValue() > first_thGJoker.GetCardValue())
                {
                    List<CardClass> temp = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == _card.GetCardValue());
                    if (temp.Count + myJocker.Count == prevBang.Count && temp[0].GetCardValue() > first_thGJoker.GetCardValue())
                    {
                        threecheck = temp;
                        break;
                    }
                }
            }
            if (threecheck.Count > 0)
            {
                foreach (CardClass card in threecheck)
                {
                    bang.Add(card.Clone());
                }
                foreach (CardClass card in myJocker)
                {
                    card.SetVirtualValue(threecheck[0].GetCardValue());
                    bang.Add(card.Clone());
                }
            }
            else
            {
                foreach (CardClass card in GlobalEngin.myCards)
                {
                    CardClass _card = card;
                    if (_card.GetCardValue() < 17)
                    {
                        List<CardClass> temp = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == _card.GetCardValue());
                        if (temp.Count + myJocker.Count > prevBang.Count)
                        {
                            threecheck = temp;
                            break;
                        }
                    }
                }
                if (threecheck.Count > 0)
                {
                    foreach (CardClass card in threecheck)
                    {
                        bang.Add(card.Clone());
                    }
                    foreach (CardClass card in myJocker)
                    {
                        card.SetVirtualValue(threecheck[0].GetCardValue());
                        bang.Add(card.Clone());
                    }
                }
            }

            return bang;
        }

        /// <summary>
        /// Without jokers, it picks a value below 16 held exactly twice, preferring one whose
        /// cardValueStates entry is below 2, else the first. With jokers, it takes the pair of the
        /// first value after CompareCard sorting when two or more values are held exactly twice;
        /// otherwise it pairs a single below 16 with the first joker.
        /// </summary>
        List<CardClass> GetProperCouple()
        {
            List<CardClass> couple = new List<CardClass>();
            List<CardClass> tmp1 = new List<CardClass>();
            List<CardClass> myJocker = GlobalEngin.myCards.FindAll(item => item.GetCardValue() > 16);
            List<List<CardClass>> possibleCouple = new List<List<CardClass>>();
            if (myJocker.Count == 0)
            {
                foreach (CardClass card in GlobalEngin.myCards)
                {
                    CardClass _card = card;
                    if (_card.GetCardValue() < 16)
                    {
                        List<CardClass> tmp = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == _card.GetCardValue());
                        if (tmp.Count == 2)
                        {
                            possibleCouple.Add(tmp);
                        }
                    }

                }
                foreach (List<CardClass> groupOfDoubleCards in possibleCouple)
                {
                    if (GlobalEngin.cardValueStates[groupOfDoubleCards[0].GetCardValue()] < 2)
                    {
                        couple.Add(groupOfDoubleCards[0].Clone());
                        couple.Add(groupOfDoubleCards[1].Clone());
                        return couple;
                    }
                }

                if (possibleCouple.Count > 0)
                {
                    List<CardClass> groupOfDoubleCards = possibleCouple[0];
                    couple.Add(groupOfDoubleCards[0].Clone());
                    couple.Add(groupOfDoubleCards[1].Clone());
                    return couple;
                }
            }
            else
            {
                // One joker is held back when any value is held exactly twice. So with one joker
                // and one exact pair, no single is collected and the result is empty.
                int lastAvailableFrontCardValue = myJocker.Count;
                foreach (CardClass card in GlobalEngin.myCards)
                {
                    CardClass _card = card;
                    if (_card.GetCardValue() < 17)
                    {
                        List<CardClass> temp = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == _card.GetCardValue());
                        if (temp.Count == 2 && tmp1.Find(item => item.GetCardValue() == _card.GetCardValue()) == null)
                        {
                            tmp1.Add(card);
                        }
                    }

                }
                if (tmp1.Count > 0)
                {
                    lastAvailableFrontCardValue = myJocker.Count - 1;
                    if (tmp1.Count > 1)
                    {
                        tmp1.Sort(GlobalEngin.CompareCard);
                        List<CardClass> temp = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == tmp1[0].GetCardValue());
                        couple.Add(temp[0].Clone());
                        couple.Add(temp[1].Clone());
                        return couple;
                    }
                }
                tmp1.Clear();
                foreach (CardClass card in GlobalEngin.myCards)
                {
                    CardClass _card = card;
                    if (_card.GetCardValue() < 16)
                    {
                        List<CardClass> temp = GlobalEngin.myCards.FindAll(item => item.GetCardValue() == _card.GetCardValue());
                        if (temp.Count == 1 && lastAvailableFrontCardValue > 0)
                        {
                            tmp1.Add(card);
                        }
                    }
                }
                foreach (CardClass card in tmp1)
                {
                    if (GlobalEngin.cardValueStates[card.GetCardValue()] < 2)
                    {
                        couple.Add(card.Clone());
                        couple.Add(myJocker[0].Clone());
                        return couple;
                    }
                }
                if (tmp1.Count > 0)
                {
                    couple.Add(tmp1[0].Clone());
                    couple.Add(myJocker[0].Clone());
                }

            }
            return couple;
        }

        /// <summary>
        /// Builds runs from every start 3..14 in the same way as IsMemberOfNilriri, keeps those of
        /// three or more, and returns the longest; ties go to the highest first value (the virtual
        /// value when a joker leads). A run longer than three is trimmed of jokers at both ends and
        /// dropped if fewer than three cards remain.
        /// </summary>
        List<CardClass> GetLongestNilriri()
        {
            List<CardClass> longestNilriri = new List<CardClass>();
            int maxLength = 0;
            int jockerCount;
            int otherJockerCount = 0;
            List<List<CardClass>> nilririList = new List<List<CardClass>>();
            List<CardClass> proper;
            List<CardClass> general_cards = GlobalEngin.myCards.FindAll(item => item.GetCardValue() < 16);
            List<CardClass> jocker_cards = GlobalEngin.myCards.FindAll(item => item.GetCardValue() > 16);
            otherJockerCount = jocker_cards.Count;
            // If any value below 16 is held twice, one joker is reserved. Example: hand 7, 7, 18,
            // 19 leaves one joker for runs.
            if (otherJockerCount > 0)
            {
                foreach (CardClass card in general_cards)
                {
                    CardClass _card = card;
                    if (_card.GetCardValue() < 17)
                    {
                        List<CardClass> temp = general_cards.FindAll(item => item.GetCardValue() == _card.GetCardValue());
                        if (temp.Count == 2)
                        {
                            otherJockerCount--;
                            break;
                        }
                    }
                }
            }


            // A reserved joker means a real card joins only when its copies plus the jokers number
            // fewer than 3; otherwise the limit is fewer than 4.
            if (otherJockerCount < jocker_cards.Count)
            {
                for (int start_idx = 3; start_idx < 15; start_idx++)
                {
                    jockerCount = 0;
                    proper = new List<CardClass>();
                    for (int nil_idx = 0; nil_idx < 6; nil_idx++)
                    {
                        if (start_idx + nil_idx < 15)
                        {
                            List<CardClass> sameValue = general_cards.FindAll(item => item.GetCardValue() == start_idx + nil_idx);
                            if (sameValue.Count + jocker_cards.Count < 3 && sameValue.Count > 0)
                            {
                                proper.Add(sameValue[0].Clone());
                            }
                            else if (sameValue.Count == 0)
                            {
                                if (otherJockerCount > jockerCount)
                                {
                                    CardClass jockerCard = jocker_cards[jockerCount].Clone();
                                    jockerCard.SetVirtualValue(start_idx + nil_idx);
                                    proper.Add(jockerCard);
                                    jockerCount++;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    if (proper.Count > 2)
                    {
                        if (proper.Count > maxLength)
                        {
                            maxLength = proper.Count;
                        }
                        nilririList.Add(proper);
                    }
                }
            }
            else
            {
                for (int start_idx = 3; start_idx < 15; start_idx++)
                {
                    jockerCount = 0;
                    proper = new List<CardClass>();
                    for (int nil_idx = 0; nil_idx < 6; nil_idx++)
                    {
                        if (start_idx + nil_idx < 15)
                        {
                            List<CardClass> sameValue = general_cards.FindAll(item => item.GetCardValue() == start_idx + nil_idx);
                            if (sameValue.Count + jocker_cards.Count < 4 && sameValue.Count > 0)
                            {
                                proper.Add(sameValue[0].Clone());
                            }
                            else if (sameValue.Count == 0)
                            {
                                if (otherJockerCount > jockerCount)
                                {
                                    CardClass jockerCard = jocker_cards[jockerCount].Clone();
                                    jockerCard.SetVirtualValue(start_idx + nil_idx);
                                    proper.Add(jockerCard);
                                    jockerCount++;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    if (proper.Count > 2)
                    {
                        if (proper.Count > maxLength)
                        {
                            maxLength = proper.Count;
                        }
                        nilririList.Add(proper);
                    }
                }
            }



            if (maxLength > 0)
            {
                // Among the longest runs the highest first value wins. Example: runs 4-5-6 and
                // 6-7-8 give 6-7-8.
                List<List<CardClass>> tempList = nilririList.FindAll(item => item.Count == maxLength);
                int maxNum = 0;
                foreach (List<CardClass> cl in tempList)
                {
                    if (maxNum == 0)
                    {
                        longestNilriri = cl;
                        if (cl[0].GetCardValue() > 16)
                        {
                            maxNum = cl[0].GetVirtualValue();
                        }
                        else
                        {
                            maxNum = cl[0].GetCardValue();
                        }
                    }
                    else
                    {
                        if (cl[0].GetCardValue() > 16)
                        {
                            if (cl[0].GetVirtualValue() > maxNum)
                            {
                                maxNum = cl[0].GetVirtualValue();
                                longestNilriri = cl;
                            }
                        }
                        else if (cl[0].GetCardValue() > maxNum)
                        {
                            longestNilriri = cl;
                            maxNum = cl[0].GetCardValue();
                        }
                    }

                }

                if (longestNilriri.Count > 3)
                {
                    longestNilriri = TrimNilriri(longestNilriri);

                }
                if (longestNilriri.Count < 3)
                {
                    longestNilriri = new List<CardClass>();
                }


            }
            return longestNilriri;
        }

        /// <summary>
        /// Drops jokers before the first and after the last card below 16, marking them with value
        /// 100 and then removing them. The marked objects are clones made while building runs.
        /// Example: J, 5, 6, J becomes 5, 6, which GetLongestNilriri then discards as shorter than
        /// three.
        /// </summary>
        List<CardClass> TrimNilriri(List<CardClass> nilriri)
        {
            bool start = false;
            for (int i = 0; i < nilriri.Count; i++)
            {
                if (nilriri[i].GetCardValue() < 16)
                {
                    start = true;
                }
                if (start == false && nilriri[i].GetCardValue() > 16)
                {
                    nilriri[i].SetCardValue(100);
                }

            }
            start = false;
            for (int i = nilriri.Count - 1; i >= 0; i--)
            {
                if (nilriri[i].GetCardValue() < 16)
                {
                    start = true;
                }
                if (start == false && nilriri[i].GetCardValue() > 16)
                {
                    nilriri[i].SetCardValue(100);
                }

            }
            nilriri.RemoveAll(item => item.GetCardValue() == 100);
            return nilriri;
        }

        /// <summary>
        /// True when all cards below 18 share one value (with any number of 18 and 19 cards beside
        /// them), or when there are none below 18 and at least two above 17. Example: 9, 9, 19
        /// gives true; a lone 18 gives false and logs "Fatal Error".
        /// </summary>
        bool IsThrowableAtOnce()
        {
            List<CardClass> List1 = GlobalEngin.myCards.FindAll(item => item.GetCardValue() < 18);
            List<CardClass> List2 = GlobalEngin.myCards.FindAll(item => item.GetCardValue() > 17);
            if (List1.Count > 0)
            {
                for (int i = 1; i < List1.Count; i++)
                {
                    if (List1[i].GetCardValue() != List1[0].GetCardValue())
                    {
                        return false;
                    }
                }
                return true;
            }
            else if (List2.Count > 1)
            {
                return true;
            }
            Debug.Log("Fatal Error");
            return false;
        }

        /// <summary>
        /// True when three or more cards below 17 form a run in list order, each one above the one
        /// before; cards of 17 and higher are ignored. Example: 5, 6, 7, 18 gives true and 5, 6
        /// gives false.
        /// </summary>
        bool IsAllNilriri(List<CardClass> cardList)
        {
            List<CardClass> normalList = cardList.FindAll(item => item.GetCardValue() < 17);
            if (normalList.Count > 2)
            {
                for (int i = 1; i < normalList.Count; i++)
                {
                    if (normalList[i].GetCardValue() - normalList[i - 1].GetCardValue() != 1)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
    }
}
