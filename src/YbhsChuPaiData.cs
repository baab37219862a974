/*
 * Holds one played hand. InitChuPaiDataList parses a seat|id,id,... string into a seat direction,
 * the raw id text and a list of YbhsCardData, replacing the previous list. GetCountRenTen scans
 * that list for two specific ids. ClearChuPaiDataList and Dispose release the cards one by one,
 * and Dispose also drops the list itself.
 */
using System;
using System.Collections.Generic;

public class YbhsChuPaiData : IDisposable
{
	private int seatDirection; // 出牌的方位
	private string outCardData = null; //出牌的value
	private List<YbhsCardData> outCardDataList = null; //出牌的列表
	private bool isDisposed; // 资源释放标记
	


	public YbhsChuPaiData()
	{
		this.outCardDataList = new List<YbhsCardData>();
	}
	
	//出牌的类，初始化牌的列表
	public void InitChuPaiDataList(string chuPaiData)
	{
		// Clear drops the previous play's cards without disposing them, unlike
		// ClearChuPaiDataList.
		this.outCardDataList.Clear();
		chuPaiData = chuPaiData.Trim();
		// Deletes the last comma, so the input must end with one. With no comma at all,
		// LastIndexOf returns -1 and Remove throws.
		chuPaiData = chuPaiData.Remove(chuPaiData.LastIndexOf(','),1);
		//"151|302,312,102,103"  or   "332" or " 已出过12,302,312,102,103
		// 已出:由 结算的 服务器 返回了 已出的牌"已出过12,202,312,102,103"
		string[] outItemData = chuPaiData.Trim().Split('|');
		this.seatDirection = (int)YbhsGameConfigData.GetPlayerDirection(int.Parse(outItemData[0].Trim()));
		this.outCardData = outItemData[1].Trim();
		
		// Every item must parse as an int, or int.Parse throws partway through and leaves the list
		// partly filled.
		string[] itemList = this.outCardData.Split(',');
		
		YbhsCardData item = null;
		foreach(string elem in itemList)
		{
			item = new YbhsCardData(int.Parse(elem));
			this.outCardDataList.Add(item);
		}
		
		item = null;
	}
	
	/// <summary>
	/// Gets the count ren ten. 计算出牌中红十的张数
	/// </summary>
	public int GetCountRenTen(ref string cardId)
	{
		int countHongShu = 0;
		
		foreach(YbhsCardData elem in this.outCardDataList)
		{
			if(elem.Id == 310)
			{
				// Matching ids are appended to the caller's string with a trailing comma, and the
				// string is added to rather than reset. For example, a play holding both ids
				// yields "310,110," in list order and returns 2.
				cardId += elem.Id + ",";
				countHongShu ++;
			}
			else if(elem.Id == 110)
			{
				cardId += elem.Id + ",";
				countHongShu ++;
			}
		}

		return countHongShu;
	}
	
	/// <summary>
	/// Clears the out card data list.
	/// </summary>
	public void ClearChuPaiDataList()
	{
		while(outCardDataList.Count > 0)
		{
			outCardDataList[0].Dispose();
			outCardDataList.Remove(outCardDataList[0]);
		}
		
		outCardDataList.Clear();
	}//Public End Of ClearChuPaiDataList();
	

	
	
	//-----------------↓属性（encapsulation）↓---------------------

	public int SeatDirection
		{ get{ return seatDirection; } set{ seatDirection = value; } }
	
	public string OutCardData
		{ get{ return outCardData; }  set{ outCardData = value; } }
	
	public List<YbhsCardData> OutCardDataList
		{ get{ return outCardDataList; } set{ outCardDataList = value; } }
	
	public int Count
		{ get{ return outCardDataList.Count; } }
	
	public bool IsDisposed
		{ get{ return isDisposed; } }
	
	public void Dispose()
	{
//		此处调用Dispose(true);主要是处理客户资源
		Dispose(true);
		
//		个人理解：本类是否派生别的类或本类是否被其他类继承，若如此，调用GC.SuppressFinalize(this);能提高运行效率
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

			YbhsCardData item = null;
			while(this.outCardDataList.Count > 0)
			{
				item = this.outCardDataList[0];
				item.Dispose();
				this.outCardDataList.Remove(item);
				outCardDataList.TrimExcess();				
				item = null;
			}
			
			this.outCardDataList = null;
		}
		
		isDisposed = true;
	}
	
	~YbhsChuPaiData() {Dispose(false);}
	
}
