/*
 * Parses one declared-card entry of the form seat|card,card,... into a seat direction, the raw
 * card text and a card count. The disposal pattern only sets a flag.
 */
using System;

public class YbhsBidCardData : IDisposable
{
	private int seatDirection; //报牌的方位
	private string cards = null; //报的牌数值
	private int cardCount = 0; //报牌的个数
	private bool isDisposed; //资源是否被释放
	
	public YbhsBidCardData(string data)
	{
		isDisposed = false;

		//153 | 102,302,212,202(102表示interID,是从0~53;53表示大王)
		string[] dataArray = data.Trim().Split('|');

		// The text before the bar is a server seat number, converted to a direction through
		// YbhsGameConfigData. If the bar is missing, dataArray[1] throws IndexOutOfRangeException.
		seatDirection = (int)YbhsGameConfigData.GetPlayerDirection(int.Parse(dataArray[0].Trim()));
		cards = dataArray[1];

		UnityEngine.Debug.Log("------------------------Card:" + cards);

		string[] cardsItem = dataArray[1].Trim().Split(',');

		UnityEngine.Debug.Log("+++++++++++++++++++++cardsItem:" + cardsItem[0] + "_____cardsItem.Length;" + cardsItem.Length);

		// Counts the comma-separated items, so "102,302,212,202" gives 4. A trailing comma would
		// add an empty item to the count.
		cardCount = cardsItem.Length;
	}
	
	public int SeatDirection
		{ get{ return seatDirection; } set{ seatDirection = value; } }
	
	public string Cards
		{ get{ return cards; }  set{ cards = value; } }
	
	public int CardCount
		{ get{ return cardCount; } }
	
	public bool IsDisposed
		{ get{ return isDisposed; } }
	
	public void Dispose()
	{
		//			此处调用Dispose(true);主要是处理客户资源
		Dispose(true);
		
		//			个人理解：本类是否派生别的类或本类是否被其他类继承，若如此，调用GC.SuppressFinalize(this);
		//能提高运行效率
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
		}
		isDisposed = true;
	}
	
	~YbhsBidCardData(){Dispose(false);}
}
