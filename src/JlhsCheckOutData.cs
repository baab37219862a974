/// <summary>
/// Builds the end-of-game record for one seat from a server string shaped seat|exp,money,result
/// with an optional fourth comma field, then takes the name and sex from the user seated there. For
/// example, "2|150,-300,R" gives seatIndex 2, exp 150, money -300, gameResult "R" and an empty
/// remainCardData. Level and CurrectExp come from the user's stored Experience through
/// GetLevelAndExp, not from the parsed exp. The properties simply read and write their fields.
/// Dispose only sets the flag.
/// </summary>
public class JlhsCheckOutData : System.IDisposable
{
    #region 成员变量
    private int seatIndex;
    private int seatDirection;
    private int exp;
    private int level;
    private bool sex;
    private int money;
    private string playerName;
    private int currectExp;
    private string gameResult;
    private string remainCardData;

    private bool isDisposed;
    #endregion

    #region 构造函数和析构函数
	public JlhsCheckOutData(string checkOurData, JlhsGameConfigData GameConfigData)
    {
        this.isDisposed = false;

		// Only the first two '|' parts are read. int.Parse throws on a seat that is not a number,
		// and a string with no '|' throws IndexOutOfRangeException at tempArrary[1].
		string[] tempArrary = checkOurData.Trim().Split('|');
        this.seatIndex = int.Parse(tempArrary[0].Trim());
        this.seatDirection = (int)JlhsGameConfigData.GetPlayerDirection(this.seatIndex);

        UserInfo tempUseryInfo = null;
        foreach (UserInfo userInfo in GlobalClass.CurrenDeskInfo.UserList)
        {
            if (userInfo == null)
            {
                continue;
            }

            if ((int)userInfo.DeskIndex == this.seatIndex)
            {
                tempUseryInfo = userInfo;
                break;
            }
        }

        // When the desk list has no user at this seat, the current player is used if its direction
        // matches. If neither lookup finds a user, reading NickName below throws
        // NullReferenceException, so the seat must belong to a known user.
        if (tempUseryInfo == null && (int)GlobalClass.CurrentPlayer.DeskDirection == this.seatDirection)
        {
            tempUseryInfo = GlobalClass.CurrentPlayer;
        }
		
		this.playerName = tempUseryInfo.NickName;
        this.sex = tempUseryInfo.Sex;

		// The exp and money fields must parse as integers, and at least three comma fields are
		// required, or the indexing below throws.
		string[] scoreAndMoneyArrary = tempArrary[1].Split(',');

        this.exp = int.Parse(scoreAndMoneyArrary[0]);
        GameConfigData.GetLevelAndExp(tempUseryInfo.Experience, ref this.level, ref this.currectExp);

        this.money = int.Parse(scoreAndMoneyArrary[1]);

        this.gameResult = scoreAndMoneyArrary[2];
        // The fourth field is optional and becomes an empty string rather than null when absent.
        // Any text after a further comma is dropped.
        if (scoreAndMoneyArrary.Length > 3)
        {
            this.remainCardData = scoreAndMoneyArrary[3];
        }
        else
        {
            this.remainCardData = string.Empty;
        }
    }
    #endregion

    #region 属性函数
    public int Exp
    {
        get
        {
            return this.exp;
        }

        set
        {
            this.exp = value;
        }
    }

    public int Level
    {
        get
        {
            return this.level;
        }

        set
        {
            this.level = value;
        }
    }

    public int Money
    {
        get
        {
            return this.money;
        }

        set
        {
            this.money = value;
        }
    }

    public string PlayerName
    {
        get
        {
            return this.playerName;
        }

        set
        {
            this.playerName = value;
        }
    }

    public bool Sex
    {
        get
        {
            return this.sex;
        }

        set
        {
            this.sex = value;
        }
    }

    public int SeatIndex
    {
        get
        {
            return this.seatIndex;
        }

        set
        {
            this.seatIndex = value;
        }
    }

    public int CurrectExp
    {
        get
        {
            return this.currectExp;
        }

        set
        {
            this.currectExp = value;
        }
    }

    public int SeatDirection
    {
        get
        {
            return this.seatDirection;
        }

        set
        {
            this.seatDirection = value;
        }
    }

    public string GameResult
    {
        get
        {
            return this.gameResult;
        }

        set
        {
            this.gameResult = value;
        }
    }

    public string RemainCardData
    {
        get
        {
            return this.remainCardData;
        }

        set
        {
            this.remainCardData = value;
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
        System.GC.SuppressFinalize(this);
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

	~JlhsCheckOutData()
    {
        this.Dispose(false);
    }
    #endregion
}
