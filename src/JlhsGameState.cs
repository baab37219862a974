/*
 * Holds the table's state machine and a card model. JlhsGameStateManager builds one IYbhsGameState
 * object per phase plus a JlhsGameJudge. It keeps the shared per-turn values (server state,
 * current and last playing station, cancel count, new-turn flag) and forwards each Execution call
 * to whichever state StateCurrect holds. JlhsGameStateWaitStart is one such state: it clears the
 * four role views when built and, once a game is over, marks the current station's role as SitDown
 * when that user is ready. JlhsCardData splits a numeric card id into variety and point and orders
 * cards by them. JlhsCardConstant holds static mouse and selection values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 当前游戏状态：等待开始
/// </summary>
public class JlhsGameStateWaitStart : IDisposable, IYbhsGameState
{
    #region 成员变量
    /// <summary>
    /// 游戏状态管理器类引用
    /// </summary>
    private JlhsGameStateManager GameStateManager;

    /// <summary>
    /// 是否已经调用了此对象的Dispose()方法
    /// </summary>
    private bool isDisposed;
    #endregion

    #region 构造函数和析构函数
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="GameStateManager">游戏状态管理器类引用</param>
    public JlhsGameStateWaitStart(JlhsGameStateManager GameStateManager)
    {
        this.isDisposed = false;
        this.GameStateManager = GameStateManager;
        // This runs inside the manager's constructor, so the manager's main must already be set.
        // All four role views, indices 0 to 3, are emptied and hidden.
        for (int i = 0; i < 4; i++)
        {
			this.GameStateManager.main.GameView.RolesVO.RolesVO[i].HideRemainCard();
			this.GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearCurrectCardList();
			this.GameStateManager.main.GameView.RolesVO.RolesVO[i].HideCurrectCardList();
        }
    }
    #endregion

    #region 公有方法
    public void Execution()
    {
		this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
        // Acts only after GameJudge reports the game over and a station has been set. While the
        // station is still -1, only the timer changes.
        if (this.GameStateManager.GameJudge.GameOver && this.GameStateManager.CurrectPlayingStation > -1)
        {
            this.GameStateManager.main.gameStatus = GameStatus.Waiting;
			
            foreach (UserInfo userInfo  in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (userInfo == null)
                {
                    continue;
                }

                // The station is matched against DeskDirection, not DeskIndex. The same value then
                // indexes RolesVO, so it must be 0 to 3.
                if (this.GameStateManager.CurrectPlayingStation != (int)userInfo.DeskDirection)
                {
                    continue;
                }

                // An unready user leaves the role as it is. Every Execution call re-scans the
                // list, so readiness is picked up on a later call.
                if (userInfo.IsReady)
				{
                    this.GameStateManager.main.GameView.RolesVO.RolesVO[this.GameStateManager.CurrectPlayingStation].PlayPrefabsReady();
					this.GameStateManager.main.GameView.RolesVO.RolesVO[this.GameStateManager.CurrectPlayingStation].CurrectState = JlhsRoleStateEnum.SitDown;
				}
            }
        }
    }

	public void InitGameData()
    {
    }

    public void OnEnd()
    {
    }
    #endregion

    #region 属性函数
    public bool IsDisposed
    {
        get
        {
            return this.isDisposed;
        }
    }
    #endregion

    #region Dispose函数
	public void Dispose()
    {
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected void Dispose(bool Diposing)
    {
		if (!this.isDisposed)
        {
			if (Diposing)
            {
			}

			// The manager reference is dropped on both the Dispose and the finalizer paths. The
			// manager itself is not disposed here.
			this.GameStateManager = null;
		}

		this.isDisposed = true;
	}

	~JlhsGameStateWaitStart()
    {
		this.Dispose(false);
	}
	#endregion
}

public class JlhsGameStateManager : IDisposable
{
	#region 成员变量
    public JlhsMain main;

	public JlhsGameJudge GameJudge;

    /// <summary>
    /// Last state value received from the server; -1 means none yet. Setting it through the
    /// property also updates isNewTurn.
    /// </summary>
    private int gameStateFromServer;

    /// <summary>
    /// -1 means no station. The property copies every new value into GameJudge.
    /// </summary>
    private int currectPlayingStation;

    private int lastPlayingStation;

	/// <summary>
	/// Reset to 0 by ClearLastTurnData and otherwise changed only through CountCancel.
	/// </summary>
	private int countCancel;

    private bool isNewTurn;

    private bool isTheFirst;

    /// <summary>
    /// The state whose Execution runs. The constructor leaves it null.
    /// </summary>
    private IYbhsGameState stateCurrect;

	private IYbhsGameState stateSelectRole;

    private IYbhsGameState stateReadyNextRound;

    private IYbhsGameState stateWaitStart;

    private IYbhsGameState stateShuffling;

    private IYbhsGameState stateDeal;

    private IYbhsGameState stateSortOut;

    private IYbhsGameState stateBidCard;

    private IYbhsGameState stateLiangCard;

    private IYbhsGameState stateJiuCard;

    private IYbhsGameState stateStartRound;

    private IYbhsGameState stateEndRound;

    private bool isDisposed;
    #endregion

    #region 构造函数和析构函数
    public JlhsGameStateManager(JlhsMain main)
    {
        this.isDisposed = false;
        // main is set before the states are built because JlhsGameStateWaitStart reads
        // main.GameView in its constructor.
        this.main = main;

		this.stateSelectRole = new JlhsGameStateSelectRole(this);
        this.stateReadyNextRound = new JlhsGameStateReadyNextRound(this);
        this.stateWaitStart = new JlhsGameStateWaitStart(this);
        this.stateShuffling = new JlhsGameStateShuffling(this);
        this.stateDeal = new JlhsGameStateDeal(this);
        this.stateSortOut = new JlhsGameStateSortOut(this);
        this.stateBidCard = new JlhsGameStateBidCard(this);
        this.stateLiangCard = new JlhsGameStateLiangCard(this);
        this.stateJiuCard = new JlhsGameStateJiuCard(this);
        this.stateStartRound = new JlhsGameStateStartRound(this);
        this.stateEndRound = new JlhsGameStateEndRound(this);
		// GameJudge is created after the states, so it is still null while their constructors run.
		this.GameJudge = new JlhsGameJudge();

        this.gameStateFromServer = -1;
        this.currectPlayingStation = -1;
        this.lastPlayingStation = -1;
		this.countCancel = 0;
        this.isNewTurn = false;
        this.isTheFirst = true;
    }
    #endregion

    #region 公有方法
    public void Execution()
    {
        // stateCurrect is assigned only through StateCurrect, so that setter must run before the
        // first Execution or this line throws NullReferenceException.
        this.stateCurrect.Execution();
    }	
    #endregion

    #region 公有方法
    /// <summary>
    /// Resets the per-turn fields to the constructor's values, then calls InitGameData on the
    /// states, the judge and all four role views. isTheFirst and the current state are kept.
    /// </summary>
    public void ClearLastTurnData()
    {
        this.gameStateFromServer = -1;
        this.currectPlayingStation = -1;
        this.lastPlayingStation = -1;
        this.countCancel = 0;
        this.isNewTurn = false;

        this.stateReadyNextRound.InitGameData();
        this.stateWaitStart.InitGameData();
        this.stateShuffling.InitGameData();
        this.stateDeal.InitGameData();
        this.stateSortOut.InitGameData();
        this.stateBidCard.InitGameData();
        this.stateLiangCard.InitGameData();
        this.stateJiuCard.InitGameData();
        this.stateStartRound.InitGameData();
        this.stateEndRound.InitGameData();
        this.GameJudge.InitGameData();

        for (int i = 0; i < 4; i++)
        {
            this.main.GameView.RolesVO.RolesVO[i].InitGameData();
        }
    }
    #endregion

    #region 属性函数
    public IYbhsGameState StateCurrect
    {
        get
        {
            return this.stateCurrect;
        }

        set
        {
            this.stateCurrect = value;
        }
    }
	
	public IYbhsGameState StateSelectRole
	{
		get
		{
			return this.stateSelectRole;
		}
	}

    public IYbhsGameState StateReadyNextRound
    {
        get
        {
            return this.stateReadyNextRound;
        }
    }

    public IYbhsGameState StateWaitStart
    {
        get
        {
            return this.stateWaitStart;
        }
    }

    public IYbhsGameState StateShuffling
    {
        get
        {
            return this.stateShuffling;
        }
    }

    public IYbhsGameState StateDeal
    {
        get
        {
            return this.stateDeal;
        }
    }

    public IYbhsGameState StateSortOut
    {
        get
        {
            return this.stateSortOut;
        }
    }

    public IYbhsGameState StateBidCard
    {
        get
        {
            return this.stateBidCard;
        }
    }

    public IYbhsGameState StateLiangCard
    {
        get
        {
            return this.stateLiangCard;
        }
    }

    public IYbhsGameState StateJiuCard
    {
        get
        {
            return this.stateJiuCard;
        }
    }

    public IYbhsGameState StateStartRound
    {
        get
        {
            return this.stateStartRound;
        }
    }

    public IYbhsGameState StateEndRound
    {
        get
        {
            return this.stateEndRound;
        }
    }

    public int GameStateFromServer
    {
        get
        {
            return this.gameStateFromServer;
        }

        set
        {
            this.gameStateFromServer = value;
            // Assigning 3 sets IsNewTurn true, and any other value sets it false, overwriting
            // whatever IsNewTurn's own setter stored earlier.
            this.isNewTurn = this.gameStateFromServer == 3;
        }
    }

    public int CurrectPlayingStation
    {
        get
        {
            return this.currectPlayingStation;
        }

        set
        {
            this.currectPlayingStation = value;
            // Keeps GameJudge's copy in step with this one. Writing the field directly would skip
            // this update.
            this.GameJudge.CurrectPlayingStation = this.currectPlayingStation;
        }
    }

    public int LastPlayingStation
    {
        get
        {
            return this.lastPlayingStation;
        }

        set
        {
            this.lastPlayingStation = value;
        }
    }

	public int CountCancel
	{
		get
		{
			return this.countCancel;
		}
		
		set
		{
			this.countCancel = value;
		}
	}

    public bool IsNewTurn
    {
        get
        {
            return this.isNewTurn;
        }

        set
        {
            this.isNewTurn = value;
        }
    }

    public bool IsTheFirst
    {
        get
        {
            return this.isTheFirst;
        }

        set
        {
            this.isTheFirst = value;
        }
    }

    public bool IsDisposed
    {
        get
        {
            return this.isDisposed;
        }
    }
    #endregion

    #region Dispose函数
	public void Dispose()
    {
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected void Dispose(bool Diposing)
    {
		if (!this.isDisposed)
        {
			if (Diposing)
            {
                this.main = null;
			}

            // GameJudge is disposed on the finalizer path as well as from Dispose.
            this.GameJudge.Dispose();
		}

		this.isDisposed = true;
	}

	~JlhsGameStateManager()
    {
		this.Dispose(false);
	}
	#endregion
}

public class JlhsCardData : IDisposable, IComparable<JlhsCardData>
{
    #region 成员变量
    protected int id;

    protected EnumCardVariety variety;

    protected EnumJlhsCardPoint point;

    private bool isDisposed;
    #endregion

    #region 构造函数和析构函数
	public JlhsCardData(int id)
    {
        this.isDisposed = false;
        this.id = id;
        // The hundreds give the variety and the remainder gives the point. For example, id 205
        // yields variety 2 and point 5 as enum values.
        this.variety = (EnumCardVariety)(id / 100);
        this.point = (EnumJlhsCardPoint)(id % 100);
    }
	#endregion

    #region 公有方法
    public bool Compare(EnumCardVariety cardVariety, EnumJlhsCardPoint cardPoint)
    {
        bool isLarge = false;

        // CompareVariety always returns true, so the result is simply whether this point is
        // strictly above cardPoint.
        isLarge = this.CompareVariety(cardVariety) && this.ComparePoint(cardPoint);

        return isLarge;
    }

    protected bool CompareVariety(EnumCardVariety cardVariety)
    {
        return true;
    }

	protected bool ComparePoint(EnumJlhsCardPoint cardPoint)
    {
        bool isLarge = false;

        try
        {
            isLarge = this.point > cardPoint ? true : false;
        }
        catch (Exception ex)
        {
            Common.Log(ex.Message);
        }

        return isLarge;
    }

    /// <summary>
    /// Returns 0 only when point and variety are both equal. Different points give -2 or 2. Equal
    /// points give -1 when this variety is lower, and 1 when it is higher. Callers should test the
    /// sign.
    /// </summary>
    public int CompareTo(JlhsCardData other)
    {
        int value = 0;

        // other is read without a null check, so a null argument throws NullReferenceException.
        // Ids 205 and 307 give points 5 and 7, so the result is -2 and variety is never looked at.
        if (this.Point < other.Point)
        {
            value = -2;
        }
        else if (this.Point == other.Point)
        {
            if (this.Variety < other.Variety)
            {
                value = -1;
            }
            else if (this.Variety > other.Variety)
            {
                value = 1;
            }
        }
        else
        {
            value = 2;
        }

        return value;
    }
    #endregion

    #region 属性函数
    public int Id
    {
        get
        {
            return this.id;
        }

        // Changing Id does not recompute variety or point. They keep the values split from the
        // constructor's id, and the same holds the other way round.
        set
        {
            this.id = value;
        }
    }

    public EnumCardVariety Variety
    {
        get
        {
            return this.variety;
        }

        set
        {
            this.variety = value;
        }
    }

    public EnumJlhsCardPoint Point
    {
        get
        {
            return this.point;
        }

        set
        {
            this.point = value;
        }
    }

    public bool IsDisposed
    {
        get
        {
            return this.isDisposed;
        }
    }
    #endregion

    #region Dispose函数
	public void Dispose()
    {
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected void Dispose(bool Diposing)
    {
		if (!this.isDisposed)
        {
			if (Diposing)
            {
			}
		}

		this.isDisposed = true;
	}

	~JlhsCardData()
    {
		Dispose(false);
	}
	#endregion
}

public class JlhsCardConstant
{
    #region CardClickFunction
    /// <summary>
    /// These fields are static, so one copy is shared by every caller for the life of the process,
    /// and nothing here resets them between games.
    /// </summary>
    public static bool IsMouseDown = false;
    /// <summary>
    /// A single list instance shared by all callers. Adding to it or clearing it affects every
    /// reader at once.
    /// </summary>
    public static List<string> CardListBySelected = new List<string>();

    public static EnumYbhsCardBehavior NextBehavior = EnumYbhsCardBehavior.NoBehavior;
	
	public static bool isShowPlayerInfo = false;
	public static string MouserEnterObjName = string.Empty;

    public static HsCardMouseDirectionEnum CardDirection = HsCardMouseDirectionEnum.None;
    #endregion
}

public class YbhsCardEnum
{
}

public class JlhsCardTypeEnum
{
}
