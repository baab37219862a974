using System;

/// <summary>
/// 掼蛋游戏状态管理器
/// </summary>
public class YbhsGameStateManager : IDisposable
{
    #region 数据成员

    /// <summary>
    /// 主程序
    /// </summary>
    public YbhsMain main;

    /// <summary>
    /// 服务器发来的游戏状态
    /// </summary>
    int gameStateFromServer;

    /// <summary>
    /// 游戏判断
    /// </summary>
    public YbhsGameJudge GameJudge;
	
	    /// <summary>
    /// 当前出牌者
    /// </summary>
    int currectPlayingStation;

    /// <summary>
    /// 上一个出牌者
    /// </summary>
    int lastPlayingStation;

    /// <summary>
    /// Pass的次数
    /// </summary>
    int countCancel;

    /// <summary>
    /// 是否新的一轮
    /// </summary>
    bool isNewTurn;

    /// <summary>
    /// 是否第一次玩
    /// </summary>
    bool isTheFirst;

    /// <summary>
    /// 当前状态
    /// </summary>
    IYbhsGameState stateCurrect;
    /// <summary>
    /// 选择英豪
    /// </summary>
    IYbhsGameState stateSelectRole;
    /// <summary>
    /// 等待下一局状态
    /// </summary>
    IYbhsGameState stateReadyNextRound;
    /// <summary>
    /// 等待开始状态
    /// </summary>
    IYbhsGameState stateWaitStart;
    /// <summary>
    /// 洗牌状态
    /// </summary>
    IYbhsGameState stateShuffling;
    /// <summary>
    /// 发牌状态
    /// </summary>
    IYbhsGameState stateDeal;
	    /// <summary>
    /// 理牌状态
    /// </summary>
    IYbhsGameState stateSortOut;

    /// <summary>
    /// 喊牌状态
    /// </summary>
    IYbhsGameState stateBidCard;
    /// <summary>
    /// 亮牌状态
    /// </summary>
    IYbhsGameState stateLiangCard;
    /// <summary>
    /// 纠牌状态
    /// </summary>
    IYbhsGameState stateJiuCard;
    /// <summary>
    /// 定牌或投降状态
    /// </summary>
    IYbhsGameState stateDingCardOrSurrender;
    /// <summary>
    /// 周期开始状态
    /// </summary>
    IYbhsGameState stateStartRound;
    /// <summary>
    /// 周期结束状态
    /// </summary>
    IYbhsGameState stateEndRound;

    /// <summary>
    /// 是否邀请出牌
    /// </summary>
    bool bRequestOutCard;
    /// <summary>
    /// 是否已经释放
    /// </summary>
    bool isDisposed;

    #endregion


    #region 构造析构方法

    /// <summary>
    /// 构造方法
    /// </summary>
    public YbhsGameStateManager(YbhsMain main)
    {
        // main must be assigned before the states are built, because the wait-start state's
        // constructor reads main.GameView.
        isDisposed = false;
        this.main = main;
        //状态初始化
        stateSelectRole = new YbhsGameStateSelectRole(this);
        stateReadyNextRound = new YbhsGameStateReadyNextRound(this);
        stateWaitStart = new YbhsGameStateWaitStart(this);
        stateShuffling = new YbhsGameStateShuffling(this);
        stateDeal = new YbhsGameStateDeal(this);
        stateSortOut = new YbhsGameStateSortOut(this);

        stateBidCard = new YbhsGameStateBidCard(this);
        stateLiangCard = new YbhsGameStateLiangCard(this);
        stateJiuCard = new YbhsGameStateJiuCard(this);
        stateDingCardOrSurrender = new TelnenexGameStateDingCardOrSurrender(this);
        stateStartRound = new YbhsGameStateStartRound(this);
        stateEndRound = new YbhsGameStateEndRound(this);

        //初始化游戏判断
        GameJudge = new YbhsGameJudge();

        // -1 marks "no server state" and "no seat". ClearLastTurnData restores these same
        // defaults, so change both places together.
        gameStateFromServer = -1;
        currectPlayingStation = -1;
        lastPlayingStation = -1;
        countCancel = 0;
        isNewTurn = false;
        isTheFirst = true;
    }

    #endregion


    #region 通用方法

    /// <summary>
    /// 状态执行
    /// </summary>
    public void Execution()
    {
        // Throws NullReferenceException if StateCurrect was never assigned.
        stateCurrect.Execution();
    }

    /// <summary>
    /// 清理局数据
    /// </summary>
    public void ClearLastTurnData()
    {
        gameStateFromServer = -1;
        // This writes the field, not the property, so GameJudge.CurrectPlayingStation is not set
        // back to -1 by this line.
        currectPlayingStation = -1;
        lastPlayingStation = -1;
        countCancel = 0;
        isNewTurn = false;
        isTheFirst = true;

        // The role-selection state is not reinitialised with the others, so its data carries over
        // between rounds.
        stateReadyNextRound.InitGameData();
        stateWaitStart.InitGameData();
        stateShuffling.InitGameData();
        stateDeal.InitGameData();
		stateSortOut.InitGameData();

        stateBidCard.InitGameData();
        stateLiangCard.InitGameData();
        stateJiuCard.InitGameData();
        stateDingCardOrSurrender.InitGameData();
        stateStartRound.InitGameData();
        stateEndRound.InitGameData();

        GameJudge.InitGameData();

        ///初始化角色的局数据
        for (int i = 0; i < 4; i++)
        {
            // Four seats, indexed 0 to 3, matching the loops in the state classes.
            main.GameView.RolesVO.RolesVO[i].InitGameData();
        }
    }

    /// <summary>
    /// 清理准备状态
    /// </summary>
    public void ClearReadyState()
    {
        for (int i = 0; i < 4; i++)
        {
            main.GameView.RolesVO.RolesVO[i].InitNoReady();
        }
    }

    #endregion


    #region 属性

    /// <summary>
    /// 当前状态
    /// </summary>
    public IYbhsGameState StateCurrect
    {
        get { return stateCurrect; }
        set { stateCurrect = value; }
    }
    /// <summary>
    /// 选择英豪
    /// </summary>
    public IYbhsGameState StateSelectRole
    {
        get { return stateSelectRole; }
    }
        /// <summary>
    /// 等待下一局状态
    /// </summary>
    public IYbhsGameState StateReadyNextRound
    {
        get { return stateReadyNextRound; }
    }
        /// <summary>
    /// 等待开始状态
    /// </summary>
    public IYbhsGameState StateWaitStart
    {
        get { return stateWaitStart; }
    }
    /// <summary>
    /// 洗牌状态
    /// </summary>
    public IYbhsGameState StateShuffling
    {
        get { return stateShuffling; }
    }
    /// <summary>
    /// 发牌状态
    /// </summary>
    public IYbhsGameState StateDeal
    {
        get { return stateDeal; }
    }
	    /// <summary>
    /// 理牌状态
    /// </summary>
    public IYbhsGameState StateSortOut
    {
        get { return stateSortOut; }
    }
    /// <summary>
    /// 喊牌状态
    /// </summary>
    public IYbhsGameState StateBidCard
    {
        get { return stateBidCard; }
    }
    /// <summary>
    /// 亮牌状态
    /// </summary>
    public IYbhsGameState StateLiangCard
    {
        get { return stateLiangCard; }
    }
    /// <summary>
    /// 纠牌状态
    /// </summary>
    public IYbhsGameState StateJiuCard
    {
        get { return stateJiuCard; }
    }
    /// <summary>
    /// 定牌或投降状态
    /// </summary>
    public IYbhsGameState StateDingCardOrSurrender
    {
        get { return stateDingCardOrSurrender; }
    }
    /// <summary>
    /// 周期开始状态
    /// </summary>
    public IYbhsGameState StateStartRound
    {
        get { return stateStartRound; }
    }
    /// <summary>
    /// 周期结束状态
    /// </summary>
    public IYbhsGameState StateEndRound
    {
        get { return stateEndRound; }
    }

    /// <summary>
    /// 游戏状态
    /// </summary>
    public int GameStateFromServer
    {
        get { return gameStateFromServer; }
        set 
        { 
            // Setting the server state also recomputes IsNewTurn. Only value 3 sets it, and any
            // other value clears it, overwriting anything set earlier through IsNewTurn.
            gameStateFromServer = value;

            if (gameStateFromServer == 3)
            {
                isNewTurn = true;
            }
            else
            {
                isNewTurn = false;
            }
        }
    }

    /// <summary>
    /// 当前出牌者
    /// </summary>
    public int CurrectPlayingStation
    {
        get { return currectPlayingStation; }
        set 
        { 
            currectPlayingStation = value;

            // Assign through this property so the judge always sees the same seat. Writing the
            // field alone leaves the judge's copy stale.
            GameJudge.CurrectPlayingStation = currectPlayingStation;
        }
    }

    /// <summary>
    /// 上一个出牌者
    /// </summary>
    public int LastPlayingStation
    {
        get { return lastPlayingStation; }
        set { lastPlayingStation = value; }
    }

    /// <summary>
    /// Cancel(选择不出牌)的次数
    /// </summary>
    public int CountCancel
    {
        get { return countCancel; }
        set { countCancel = value; }
    }

    /// <summary>
    /// 是否新的一轮（Cancel次数为2次，或其他玩家甩下所有的牌）
    /// </summary>
    public bool IsNewTurn
    {
        get { return isNewTurn; }
        // Can be set directly, but the next GameStateFromServer assignment overwrites it.
        set { isNewTurn = value; }
    }

    /// <summary>
    /// 是否第一次玩
    /// </summary>
    public bool IsTheFirst
    {
        get { return isTheFirst; }
        set { isTheFirst = value; }
    }
    /// <summary>
    /// 是否邀请出牌
    /// </summary>
    public bool BRequestOutCard
    {
        get { return bRequestOutCard; }
        set { bRequestOutCard = value; }
    }
    /// <summary>
    /// 是否已经释放
    /// </summary>
    public bool IsDisposed
    {
        get { return isDisposed; }
    }       

    #endregion


    #region Dispose

    /// <summary>
    /// 释放对象
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// 释放对象
    /// </summary>
    /// <param name="Diposing">用户标记</param>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if(Diposing)
            {
                main = null;
            }

            // GameJudge is disposed on the finalizer path too, not only when Dispose is called
            // explicitly.
            GameJudge.Dispose();
        }

        // Set unconditionally, so repeated Dispose calls do not dispose GameJudge a second time.
        isDisposed = true;
    }

    /// <summary>
    /// 析构方法
    /// </summary>
    ~YbhsGameStateManager()
    {
        Dispose(false);
    }

    #endregion
}
