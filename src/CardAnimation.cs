/*
 * Raises a card by 30 units when toggled, keeps a global count of raised cards and switches the
 * throw button's sprite to match. Pressing one card and dragging across its siblings marks them as
 * picked, and on release the picked cards are toggled together. Update reapplies the raised or
 * lowered height every frame from the position captured in Start.
 */
using UnityEngine;
using MagicJoker;

public class CardAnimation : MonoBehaviour {
	/// <summary>
	/// True while the card is raised; IOAnim flips it and Update moves the card to match.
	/// </summary>
	public bool ioFlag = false;
	private Vector3 initPos;
	public bool isPicked;
	// Use this for initialization
	void Start () {
		initPos = transform.localPosition;
	}
	void Update () {
		if(ioFlag){
			transform.localPosition = new Vector3(transform.localPosition.x, initPos.y+30, transform.localPosition.z);
		}
		else{
			transform.localPosition = new Vector3(transform.localPosition.x, initPos.y, transform.localPosition.z);
		}
		
	}
	public void IOAnim()
	{
		ioFlag = !ioFlag;
		if(ioFlag)
			
		{
			GlobalGameStateScript.selectedCardCount++;
		}
		else
		{
			GlobalGameStateScript.selectedCardCount--;
		}
		// The counter moves by one on each toggle, so the throw button shows its active sprite
		// while at least one card is raised.
		if(GlobalGameStateScript.selectedCardCount > 0)
		{
			UnityEngine.GameObject.Find("UI Root").GetComponent<ManageSfs2X>().ChangeThrowButtonSprite(true);
		}
		else
		{
			UnityEngine.GameObject.Find("UI Root").GetComponent<ManageSfs2X>().ChangeThrowButtonSprite(false);
		}
	}

	public void SendSelectedCardInfo()
	{
		UnityEngine.GameObject.Find("UI Root").SendMessage("SendSelectedCardInfo", gameObject, SendMessageOptions.RequireReceiver);
	}
	public void ThrowCards()
	{
		Debug.Log ("ThrowCards");
		UnityEngine.GameObject.Find("UI Root").SendMessage("CardThrowMessage", SendMessageOptions.DontRequireReceiver);
	}
	protected virtual void OnDragOver()
	{
	}
	protected virtual void OnDragOut ()
	{
		// Drags count only while a press is held, which OnPress records; each drag-out flips the
		// picked mark and greys the card while it is picked.
		if (!GlobalEngin.isPickedCard) return;
		isPicked = !isPicked;
		
		if(isPicked)
		{
			GetComponent<UIButtonColor>().defaultColor = new Color(0.80784315f,0.80784315f,0.80784315f,1f);
		}
		else
		{
			GetComponent<UIButtonColor>().defaultColor = new Color(1f,1f,1f,1f);
		}
	}
	protected virtual void OnPress (bool isPressed)
	{
		
		GlobalEngin.isPickedCard = isPressed;
		if(isPressed)
		{
			// Remembers whether the first pressed card was raised; on release, only picked cards
			// in that same state are toggled.
			GlobalEngin.firstPickedCardState = ioFlag;
		}
		else
		{
			// On release, every picked sibling still in the pressed card's old state is toggled,
			// so all end with the opposite state and the counter moves only for cards that change.
			foreach(CardAnimation ca in transform.parent.GetComponentsInChildren<CardAnimation>())
			{
				if(ca.isPicked)
				{
					if(ca.ioFlag == GlobalEngin.firstPickedCardState)
					{
						ca.IOAnim();
						ca.SendSelectedCardInfo();
					}
					ca.isPicked = false;
					ca.transform.GetComponent<UIButtonColor>().defaultColor = new Color(1f,1f,1f,1f);
				}
			}
		}
	}
}
