/*
 * Tracks one round of the card game and decides whether a chosen set of cards may be played.
 * AnalyzeCardStyleWithOutCardWill classifies a selection by its card count and by the previous
 * play held in lastCardVOs. CompareCardType ranks that type against lastCardType, and
 * CompareMaxPoint compares points within it. RecordOutCardType stores a play as the new reference,
 * so comparisons only see the play recorded last. The other Record methods parse server strings
 * for declared cards, the jiu card and checkout results, and InitGameData resets per-hand state
 * between hands.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YbhsGameJudge : IDisposable
{
	private EnumYbhsCardType outCardWillCardType = EnumYbhsCardType.NoCardType;//即将要发出去的牌的类型
	/// <summary>
	/// Cards of the last recorded play. The chai, gou and double black ten checks read this list,
	/// and so does every point comparison.
	/// </summary>
	private List<YbhsCardVO> lastCardVOs = new List<YbhsCardVO>(); //上一次牌的位置
	private EnumYbhsCardType lastCardType = EnumYbhsCardType.NoCardType; //上一次牌的类型
	private int lastMaxPoint; //上一次所出牌中最大的值
	private int lastOutCardCount; //上一次所出牌的张数
	/// <summary>
	/// -1 means no one has played yet this hand; the constructor and InitGameData reset it.
	/// </summary>
	private int lastOutCardStation = -1; //上位出牌玩家的位置

	private List<YbhsBidCardData> liangPaiDataList = new List<YbhsBidCardData>(); //亮牌的数据列表
	private YbhsBidCardData jiuPaiData; //就牌的数据
	private bool gameOver = false; //游戏局是否结束
	private int surrenderSeat = -1; //投降的方位
	private int countDingPai = 0; //定喜牌的次数
	private bool IsLiangPaiInCheckOut = false; //结算时，是否有人亮牌
	private bool IsDingPaiInCheckOut = false; //结算时，是否有人定牌
	private List<YbhsCheckOutData> checkOutDataList = new List<YbhsCheckOutData>(); //结算数据

	private YbhsPlayingState playingState = YbhsPlayingState.NOState; //现在是处于何种状态，出牌、亮牌。。。
	private YbhsChuPaiData currectChuPaiData = new YbhsChuPaiData(); //现在出牌的牌数据
	private int outCardType; //出牌的类型
	private int jiaoPaiTime = 0;
	
	/// <summary>
	/// Four fixed positions, filled in the constructor; the capacity of 4 matches the four entries
	/// added.
	/// </summary>
	private List<Vector3> outCardPositionList = new List<Vector3>(4); //出牌的位置
	
	//判断玩家是否踢人
	private bool isMeKicked = false;
	private bool isOthersKicked = false;
	//接收服务器，收到崩溃提示
	private bool isReceiveCollapseMessage = false; //是否收到服务器崩溃的消息
	private bool hasPlayedCollapsePrefabs = false; //是否有播放震动优效果
	//提示可以出的牌的情况，提示我第一个人出牌
	private int forehander; //先出牌的玩家
	
	//判断提示框的显示情况
	private bool isVisable = false;
	
	//控制吆喝是否重复播放
	private int currectPlayingStation; //播放吆喝的玩家方位（服务器方位）
	
	private bool isDisposed; // 资源释放标记
	
	//Public YbhsGameJudge()构造函数
	public YbhsGameJudge()
	{
		// Repeats the field initializers with fresh lists. forehander, currectPlayingStation,
		// lastMaxPoint and lastOutCardCount keep their default of 0.
		this.isDisposed = false;
		this.isVisable = false;
		this.outCardWillCardType = EnumYbhsCardType.NoCardType;
		this.lastCardVOs = new List<YbhsCardVO>();
		this.lastCardType = EnumYbhsCardType.NoCardType;
		this.liangPaiDataList = new List<YbhsBidCardData>();
		this.gameOver = false;
		this.surrenderSeat = -1;
		this.lastOutCardStation = -1;
		this.countDingPai = 0;
		this.jiaoPaiTime = 0;
		this.checkOutDataList = new List<YbhsCheckOutData>();
		this.playingState = YbhsPlayingState.NOState;
		this.currectChuPaiData = new YbhsChuPaiData();
		
		this.outCardPositionList = new List<Vector3>(4);
		this.outCardPositionList.Add(new Vector3(1.32f, -0.85f, -4.77f));
		this.outCardPositionList.Add(new Vector3(1.32f, 0.925f, -4.77f));		
		this.outCardPositionList.Add(new Vector3(-1.32f, 0.925f, -4.77f));		
		this.outCardPositionList.Add(new Vector3(-1.32f, -0.85f, -4.77f));
		
	}//Public End Of YbhsGameJudge();
	
	public int CurrectPlayingStation
		{ get{ return currectPlayingStation; } set{ currectPlayingStation = value; } }
	
	/// <summary>
	/// 初始化游戏数据，(回合结束后，发下一手牌前)
	/// </summary>
	public void InitGameData()
	{
		// Clears per-hand state but keeps gameOver, lastCardVOs, currectChuPaiData, jiuPaiData,
		// lastMaxPoint and lastOutCardCount. The liang and checkout lists are emptied without
		// disposing their items. Because lastCardType returns to NoCardType, the next hand's first
		// valid play compares as 1.
		this.surrenderSeat = -1;
		this.lastOutCardStation = -1;
		this.countDingPai = 0;
		this.jiaoPaiTime = 0;
		
		this.playingState = YbhsPlayingState.NOState;
		this.outCardWillCardType = EnumYbhsCardType.NoCardType;
		this.lastCardType = EnumYbhsCardType.NoCardType;
		
		this.liangPaiDataList.Clear();
		this.checkOutDataList.Clear();
		
		this.isMeKicked = false;
		this.isOthersKicked = false;
		
		this.isReceiveCollapseMessage = false;
		this.hasPlayedCollapsePrefabs = false;
		
		this.isVisable = false;
	}
	
	//--------------------------------------出牌规则----------------------------------
	/// <summary>
	/// 根据玩家指定的牌，分析出牌的类型
	/// </summary>
	public EnumYbhsCardType AnalyzeCardStyleWithOutCardWill(List<YbhsCardVO> outCardWill)
	{
		EnumYbhsCardType cardType = EnumYbhsCardType.NoCardType; //存储即将要出牌的类型
		int currentCardCount = outCardWill.Count; //现在出牌的数目
		
		// Within each card count, the first rule that matches wins. For one card, a single is
		// tested before gou; for two cards, a double red ten is tested before a pair.
		if(currentCardCount < 1)
		{
			return cardType;
		}
		
		//出的牌只有一张的情况
		if(currentCardCount == 1)
		{
			//判断出的牌是 单挂牌
			if( YbhsSingleCard.IsEffectiveCardType(outCardWill) )
			{
				return EnumYbhsCardType.SingleCard;
			}
			else if(YbhsGouCard.IsEffectiveCardType(outCardWill,lastCardVOs))
			{
				return EnumYbhsCardType.GouCard;
			}
		}
		//出的牌有两张的情况：对子，双红，双黑，拆牌
		else if(currentCardCount == 2)
		{
			if( YbhsDoubleRedTen.IsEffectiveCardType(outCardWill) )
			{
				return EnumYbhsCardType.DoubleRedTen;
			}
			else if(YbhsPair.IsEffectiveCardType(outCardWill))
			{
				//对子是双黑
				if(YbhsDoubleBlackTen.IsEffectiveCardType(outCardWill))
				{
					//若上家的牌为双红，则现在出的牌为双黑
					if(YbhsDoubleRedTen.IsEffectiveCardType(lastCardVOs))
					{
						// A pair that is a double black ten only counts as one when the previous
						// play was a double red ten. Otherwise it falls through to chai or a plain
						// pair.
						return EnumYbhsCardType.DoubleBlackTen;
					}
					else
					{
						if( YbhsChaCard.IsEffectiveCardType(outCardWill,lastCardVOs) )
						{
							return EnumYbhsCardType.ChaCard;
						}
						else
						{
							//牌型为对子
							return EnumYbhsCardType.Pair;
						}
					}
				}
				else
				{
					//判断是否为拆牌
					if( YbhsChaCard.IsEffectiveCardType(outCardWill,lastCardVOs) )
					{
						return EnumYbhsCardType.ChaCard;
					}
					else
					{
						//牌型为对子
						return EnumYbhsCardType.Pair;
					}					
				}
			}
		}
		//出的牌有三张的情况：炮牌，丝丝币，三龙
		else if(currentCardCount == 3)
		{
			//判断 炮牌
			if(YbhsCannon.IsEffectiveCardType(outCardWill))
			{
				return EnumYbhsCardType.Cannon;
			}
			else if(YbhsSisibi.IsEffectiveCardType(outCardWill))
			{
				return EnumYbhsCardType.Sisibi;
			}
			else if(YbhsDragon.IsEffectiveCardType(outCardWill))
			{
				// A dragon is accepted from three cards upward. With four cards a boom takes
				// priority, and above four a dragon is tried before a double dragon.
				return EnumYbhsCardType.Dragon;
			}
		}
		//出的牌有四张的情况：炸弹牌，龙
		else if(currentCardCount == 4)
		{
			//判断炸弹
			if(YbhsBoom.IsEffectiveCardType(outCardWill))
			{
				return EnumYbhsCardType.Boom;
			}
			else if(YbhsDragon.IsEffectiveCardType(outCardWill))
			{
				return EnumYbhsCardType.Dragon;
			}
			
		}
		//出的牌大于四张的情况
		else if(currentCardCount > 4)
		{
			if(YbhsDragon.IsEffectiveCardType(outCardWill))
			{
				return EnumYbhsCardType.Dragon;
			}	
			else if(YbhsDoubleDragon.IsEffectiveCardType(outCardWill))
			{
				return EnumYbhsCardType.DoubleDragon;
			}
		}
		
		// Counts or combinations that no rule accepts return NoCardType, for example two cards
		// that are neither a double red ten nor a pair.
		return cardType;
	}//Public End Of AnalyzeCardStyleWithOutCardWill();

	/// <summary>
	/// 比较出牌的牌型大小
	/// </summary>
	public int CompareCardType(List<YbhsCardVO> outCardWill)
	{
		// -1 also covers an empty or unrecognised selection, so such input is treated as losing.
		int nbi = -1;
		//判断是否能出牌 ✘
		if(outCardWill.Count == 0)
		{
			return nbi;
		}
		
		//分析出牌
		this.outCardWillCardType = AnalyzeCardStyleWithOutCardWill(outCardWill);
		//判断分析出来的牌型是否正常
		if(this.outCardWillCardType == EnumYbhsCardType.NoCardType)
		{
			return nbi;
		}

		//与上一次的出牌进行比较(0等于，1大于，-1小于)
		switch(this.lastCardType)
		{
			// With nothing to beat yet, any valid type leads with 1.
			case EnumYbhsCardType.NoCardType:
				nbi = 1;
				break;
				
			case EnumYbhsCardType.SingleCard:
				// Each case hands off to the class of the previous play's type, passing the new
				// type as an int; that class decides the result.
				nbi = YbhsSingleCard.CompareCardType((int)outCardWillCardType);
				break;
				
			case EnumYbhsCardType.Pair:
				nbi = YbhsPair.CompareCardType((int)outCardWillCardType);
				break;
				
			case EnumYbhsCardType.Cannon:
				nbi = YbhsCannon.CompareCardType((int)outCardWillCardType);
				break;
				
			case EnumYbhsCardType.Sisibi:
				nbi = YbhsSisibi.CompareCardType((int)outCardWillCardType);
				break;
				
			case EnumYbhsCardType.Boom:
				nbi = YbhsBoom.CompareCardType((int)outCardWillCardType);
				break;
				
			case EnumYbhsCardType.Dragon:
				nbi = YbhsDragon.CompareCardType((int)outCardWillCardType);
				
				//在3龙比较大小的时候，
				//当上上一家(或者是上上上一家）是 四铁或者是炮牌 ，而上一家是小龙，
				//现在是3龙要压小龙的时候，需要进行张数的比较
				if(nbi == 0 && lastCardVOs.Count != outCardWill.Count)
				{
					// Example: the last play was a four-card dragon and three cards are now judged
					// equal by YbhsDragon. The counts 4 and 3 differ, so the result drops from 0
					// to -1.
					nbi = -1;
				}
				
				break;
				
			case EnumYbhsCardType.DoubleDragon:
				nbi = YbhsDoubleDragon.CompareCardType((int)outCardWillCardType);
				
				//即将要压的牌 是 四铁或 炮牌进行大小比较，而上次出的牌是小龙的时候
				if(nbi == 0 && lastCardVOs.Count != outCardWill.Count)
				{
					nbi = -1;
				}
				
				break;
				
			case EnumYbhsCardType.DoubleBlackTen:
				nbi = YbhsDoubleBlackTen.CompareCardType((int)outCardWillCardType);
				break;
				
			case EnumYbhsCardType.DoubleRedTen:
				nbi = YbhsDoubleRedTen.CompareCardType((int)outCardWillCardType);
				break;

			case EnumYbhsCardType.ChaCard:
				nbi = YbhsChaCard.CompareCardType((int)outCardWillCardType);
				break;
			case EnumYbhsCardType.GouCard:
				nbi = YbhsGouCard.CompareCardType((int)outCardWillCardType);
				break;
		}
		// A lastCardType with no case here leaves nbi at -1.
		return nbi;
	}//Public End Of CompareCardType();
	
	/// <summary>
	/// 比较出牌的牌的大小
	/// </summary>
	public int CompareMaxPoint(List<YbhsCardVO> outCardWill)
	{
		// The comparer is chosen from lastCardType alone; outCardWill is never analysed here.
		int nbi = -1;
		//判断是否能出牌 ✘
		if(outCardWill.Count < 1)
		{
			return nbi;
		}
		
		//与上一次的出牌进行比较(0等于，1大于，-1小于)
		switch(lastCardType)
		{
		case EnumYbhsCardType.NoCardType:
			nbi = 1;
			break;
			
		case EnumYbhsCardType.SingleCard:
			nbi = YbhsSingleCard.ComparePoint(outCardWill,lastCardVOs);
			break;
			
		case EnumYbhsCardType.Pair:
			nbi = YbhsPair.ComparePoint(outCardWill,lastCardVOs);
			break;
			
		case EnumYbhsCardType.Cannon:
			nbi = YbhsCannon.ComparePoint(outCardWill,lastCardVOs);
			break;
		
		case EnumYbhsCardType.Boom:
			nbi = YbhsBoom.ComparePoint(outCardWill,lastCardVOs);
			break;
			
		case EnumYbhsCardType.Dragon:
			nbi = YbhsDragon.ComparePoint(outCardWill,lastCardVOs);
			break;

		case EnumYbhsCardType.DoubleDragon:
			nbi = YbhsDoubleDragon.ComparePoint(outCardWill,lastCardVOs);
			break;
			
		case EnumYbhsCardType.DoubleBlackTen:
			nbi = YbhsDoubleBlackTen.ComparePoint(outCardWill,lastCardVOs);
			// Sisibi, DoubleRedTen, ChaCard and GouCard have no point comparer, so after those
			// plays the result stays -1.
			break;
		}
		
		return nbi;
	}//Public End Of CompareMaxPoint();
	
	
	/// <summary>
	/// 记录当前叫牌的次数
	/// </summary>
	public void RecordJiaoPaiTime()
	{
		//叫牌达到4次后重新计数
		if(this.jiaoPaiTime == 4)
		{
			// The counter cycles from 1 to 4: at 4 it drops to 0 and the increment makes it 1, so
			// 3 becomes 4 and 4 becomes 1.
			this.jiaoPaiTime = 0;
		}
		
		this.jiaoPaiTime ++;
	}
	
	//--------------------------------------记录亮的牌 和 就牌 的情况----------------------------------	
	/// <summary>
	/// 记录玩家亮的牌
	/// </summary>
	public void RecordLiangCardResult(char[] liangCardResult)
	{
		// The char buffer becomes a string with padding NULs trimmed from both ends. An empty or
		// all-NUL buffer returns without recording anything.
		string liangCardStr = new string ( liangCardResult ).Trim ('\0' );
		//没有亮牌
		if(liangCardStr.Trim('\0').Length == 0)
		{
			return;
		}
		
		//"153|102,302,212,202;165|105,305,215,205; 去掉最后一个分号
		liangCardStr =  liangCardStr.Remove(liangCardStr.Trim().LastIndexOf(';'),1);
		
		//分解(从上次亮牌数据之后，到现在的所有亮牌)
		string[] liangPaiDatas = liangCardStr.Split(';');
		
		//循坏创建引用对象 放到内存，保存画牌
		YbhsBidCardData item = null;//亮牌
		foreach(string elem in liangPaiDatas)
		{
			// Entries are appended, so the list grows across calls until InitGameData clears it.
			// YbhsBidCardData parses each entry.
			item = new YbhsBidCardData(elem);
			liangPaiDataList.Add(item);
		}
		
		item = null;
	}//Public End Of RecordLiangCardResult();

	public void RecordJiuCardResult(char[] jiuCardResult)
	{
		string jiupaiStr = new string( jiuCardResult ).Trim( '\0' );
		//没有就牌
		if(jiupaiStr.Trim('\0').Length == 0)
		{
			return;
		}
		// "33,153|102,302,212,202"
		jiupaiStr = jiupaiStr.Remove(jiupaiStr.Trim().LastIndexOf(','), 1);

		jiuPaiData = new YbhsBidCardData(jiupaiStr);
	}//Public End Of RecordJiuCardResult();
	
	/// <summary>
	/// 记录出牌的情况（类型）
	/// </summary>
	public void RecordOutCardType(List<YbhsCardVO> outCardWill)
	{

		// The seat comes from currectChuPaiData, so InitChuPaiDataList for this play has to run
		// first; otherwise the previous play's seat is recorded.
		this.lastOutCardStation = currectChuPaiData.SeatDirection;

		//出的什么牌
		// Classified against the play before it, so a cha or a double black ten is recorded as such.
		this.outCardWillCardType = AnalyzeCardStyleWithOutCardWill(outCardWill);
		// Keeps the caller's list itself, not a copy, so later changes to that list change what
		// the next comparison sees.
		this.lastCardVOs = outCardWill;
		//专门为不出牌的时候，提示用到的
		this.lastCardType = this.outCardWillCardType;
		
		//不出牌
		if(outCardWill.Count == 0)
		{
			// A pass (an empty list) still replaces lastCardVOs and sets lastCardType to
			// NoCardType, so the next play compares as leading. lastMaxPoint and lastOutCardCount
			// keep their previous values.
			return;
		}
		
		//获取出牌里面的最大点属性
		this.lastMaxPoint = (int)outCardWill[outCardWill.Count - 1].cardData.Point;
		//获取出牌的数目
		this.lastOutCardCount = outCardWill.Count;
	}
	
	/// <summary>
	/// 记录结算的结果
	/// </summary>
	public void RecordCheckOutResult(bool isLiangCard,bool isDingCard,string checkOutDataResult,YbhsGameConfigData GameConfigData)
	{
		IsDingPaiInCheckOut = isDingCard;
		IsLiangPaiInCheckOut = isLiangCard;
		
		//去掉最后一个分号
		checkOutDataResult = checkOutDataResult.Remove(checkOutDataResult.Trim().LastIndexOf(';'),1);
		string[] checkOutDataArray = checkOutDataResult.Split(';');
		
		for(int i = 0; i < checkOutDataArray.Length; i++)
		{
			YbhsCheckOutData data = new YbhsCheckOutData(checkOutDataArray[i],GameConfigData);
			
			this.checkOutDataList.Add(data);
		}
	}//Public End Of RecordCheckOutResult();
	
	public List<YbhsBidCardData> LiangPaiDataList
		{ get{ return this.liangPaiDataList; } set{ this.liangPaiDataList = value; } }

	public YbhsBidCardData JiuPaiData
	{
		get{ 
			if(this.jiuPaiData == null)
			{
				return null;
			}
			return this.jiuPaiData; } 
		set{ this.jiuPaiData = value; } 
	}
	
	public bool GameOver
		{ get{ return this.gameOver; } set{ this.gameOver = value; } }

	public int SurrenderSeat
		{ get{ return this.surrenderSeat; } set{ this.surrenderSeat = value; } }
	
	public List<YbhsCheckOutData> CheckOutDataList
		{ get{ return this.checkOutDataList; } set{ this.checkOutDataList = value; } }
	
	public YbhsPlayingState PlayingState
		{ get{ return this.playingState; } set{ this.playingState = value; } }
	
	public YbhsChuPaiData CurrectChuPaiData
		{ get{ return this.currectChuPaiData; } set{ this.currectChuPaiData = value; } }
	
	public List<Vector3> OutCardPositionList
		{ get{ return this.outCardPositionList; } set{ this.outCardPositionList = value;} }

	public EnumYbhsCardType LastCardType
		{ get{ return this.lastCardType; }  set{ this.lastCardType = value; } }
	
	public int LastOutCardStation
		{ get{ return this.lastOutCardStation; } set{ this.lastOutCardStation = value; } }
	
	public int LastMaxPoint
		{ get{ return this.lastMaxPoint; } }
	
	public int LastOutCardCount
		{ get{ return this.lastOutCardCount; } }

	public int CountDingPai
		{ get{ return countDingPai; } set{ countDingPai = value; } }

	public int OutCardType
		{ get{ return outCardType; } set{ outCardType = value; } }

	public int JiaoPaiTime
		{ get{ return jiaoPaiTime; } set{ jiaoPaiTime = value; } }
	
	public bool IsMeKicked
		{ get{ return isMeKicked; } set{ isMeKicked = value; } }
	
	public bool IsOthersKicked
		{ get{ return isOthersKicked; } set{ isOthersKicked = value; } }
	
	public bool IsReceiveCollapseMessage
		{ get{ return isReceiveCollapseMessage; } set{ isReceiveCollapseMessage = value; } }

	public int Forehander
		{ get{ return forehander; } set{ forehander = value; } }
	
	public bool HasPlayedCollapsePrefabs
		{ get{ return hasPlayedCollapsePrefabs; } set{ hasPlayedCollapsePrefabs = value; } }
	
	public bool IsVisable
		{ get{ return isVisable; } set{ isVisable = value; } }
	
	public bool IsDisposed
		{ get{ return isDisposed; } }
	
	public void Dispose()
	{
		//此处调用Dispose(true);主要是处理客户资源
		Dispose(true);
		
		//个人理解：本类是否派生别的类或本类是否被其他类继承，若如此，调用GC.SuppressFinalize(this);能提高运行效率
		GC.SuppressFinalize(this);
	}
	
	protected void Dispose(bool Diposing)
	{
		if(!isDisposed)
		{
			if(Diposing)
			{
				//No Custom Resource To Dispose
			}

			// These are the cards of the list passed to RecordOutCardType, so the caller's own
			// list is emptied and its cards disposed too.
			YbhsCardVO lastCard = null;
			while(this.lastCardVOs.Count > 0)
			{
				lastCard = this.lastCardVOs[0];

				this.lastCardVOs.Remove(lastCard);
				lastCard.Dispose();
				lastCard = null;
			}

			YbhsBidCardData liangCardData = null;
			while(this.liangPaiDataList.Count > 0)
			{
				liangCardData = this.liangPaiDataList[0];
				//将亮牌数据移除
				this.liangPaiDataList.Remove(liangCardData);
				//对亮牌数据内存进行释放
				liangCardData.Dispose();
				liangCardData = null;
			}

			YbhsCheckOutData checkOut = null;
			while(this.checkOutDataList.Count > 0)
			{
				checkOut = this.checkOutDataList[0];
				this.checkOutDataList.Remove(checkOut);
				checkOut.Dispose();
			}

			if(this.jiuPaiData != null)
			{
				this.jiuPaiData.Dispose();
			}
			// currectChuPaiData's own Dispose empties its card list and sets it to null.
			if(this.currectChuPaiData != null)
			{
				this.currectChuPaiData.Dispose();
			}
		}
		
		isDisposed = true;
	}
	
	~YbhsGameJudge() {Dispose(false);}
	
}
