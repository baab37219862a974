/*
 * Relays five card-dealing notifications to subscribers: each public On method raises its matching
 * event with this component's gameObject as the argument. When no handler is attached, the method
 * does nothing. All five events share the nested delegate type.
 */
using UnityEngine;

public class YbhsAnimationEvent : MonoBehaviour {
	
	//外部引用的发一张牌的回调
	public event EventHandler DealOneCard;
	//发完一张牌，到达位置0的 biaji 的时候，回调函数
	public event EventHandler DealCardToSeatZero;
	//发完一张牌，到达位置1的 biaji 的时候，回调函数
	public event EventHandler DealCardToSeatOne;
	//发完一张牌，到达位置2的 biaji 的时候，回调函数
	public event EventHandler DealCardToSeatTwo;
	//发完一张牌，到达位置3的 biaji 的时候，回调函数
	public event EventHandler DealCardToSeatThree;
	
	/// <summary>
	/// Common signature for every event here; subscribers receive the sender's GameObject rather
	/// than the component itself.
	/// </summary>
	public delegate void EventHandler(GameObject e);
	// Use this for initialization
	void Start () { 	
	}

	//发完一张牌，到达位置0的时候，回调函数
	public void OnDealCardToSeatZero()
	{
		if(DealCardToSeatZero != null)
		{
			DealCardToSeatZero(gameObject);
		}
	}

	//发完一张牌，到达位置1的时候，回调函数
	public void OnDealCardToSeatOne()
	{
		if(DealCardToSeatOne != null)
		{
			DealCardToSeatOne(gameObject);
		}
	}

	//发完一张牌，到达位置2的时候，回调函数
	public void OnDealCardToSeatTwo()
	{
		if(DealCardToSeatTwo != null)
		{
			DealCardToSeatTwo(gameObject);
		}
	}

	public void OnDealCardToSeatThree()
	{
		if(DealCardToSeatThree != null)
		{
			DealCardToSeatThree(gameObject);
		}
	}

	public void OnDealOneCard()
	{
		if(DealOneCard != null)
		{
			DealOneCard(gameObject);
		}
	}





}
