/*
 * Animates one dealt card from a packed parameter whose seat, card index and first-deal flag
 * choose its depth, rotation target and end position before its tweens start. ReverseCards sends
 * the same packed value to UI Root and resets the card so it can be reused.
 */
using UnityEngine;

public class DealCardAnim : MonoBehaviour {
	public UISprite us;
	public TweenPosition tp0;
	public TweenPosition tp1;
	public TweenRotation tr;
	public TweenScale ts;
	public int siteNum = -1;
	public int cardIdx = -1;
	private int firstDealSite = -1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartDealAnimaiotn(int param)
	{
		// The parameter packs seat*100 + card*10 + flag; for example, 231 gives seat 2, card 3,
		// flag 1.
		siteNum = param/100;
		cardIdx = (param%100)/10;
		firstDealSite = param%100%10;
		if(siteNum == 1 || siteNum == 2)
		{
			// On seats 1 and 2, later cards get a lower depth (card 0 gets 13, card 5 gets 3); on
			// the other seats, later cards get a higher depth.
			us.depth = 13-cardIdx*2;
		}
		else if(siteNum == 3 || siteNum == 4)
		{
			us.depth = cardIdx*2+4;
		}
		else
		{
			us.depth = cardIdx*2+3;
		}
		us.enabled = true;
		tp0.enabled = true;
		
		switch(siteNum)
		{
		case 1:
			tr.to = GlobalGameStateScript.animCardsTargetRot[0]; break;
		case 2:
			tr.to = GlobalGameStateScript.animCardsTargetRot[0]; break;
		case 3:
			tr.to = GlobalGameStateScript.animCardsTargetRot[1]; break;
		case 4:
			tr.to = GlobalGameStateScript.animCardsTargetRot[1]; break;
		case 0:
			tr.to = GlobalGameStateScript.animCardsTargetRot[2]; break;
		}
		
		tr.enabled = true;
		// There are six target slots per seat, so seat 2 card 3 reads index 15.
		tp1.to = GlobalGameStateScript.animCardsTargetPos[siteNum*6+cardIdx];
		if(firstDealSite == 0)
		{
			// When the flag is zero, the end position moves 15 units to the right.
			tp1.to += new Vector3(15, 0, 0);
		}
		tp1.enabled = true;
		if(siteNum == 0)
		{
			ts.enabled = true;
		}
	}

	public void ReverseCards()
	{
		// The value is rebuilt before siteNum and cardIdx are cleared to -1 below; firstDealSite
		// keeps its value.
		int param = siteNum*100+cardIdx*10+firstDealSite;
		UnityEngine.GameObject.Find("UI Root").SendMessage("ReverseCardMessage", param);
		siteNum = -1;
		cardIdx = -1;
		transform.localPosition = Vector3.zero;
		transform.localScale = new Vector3(1, 1, 1);
		us.enabled = false;
		
		tp0.ResetToBeginning ();
		tp0.enabled = false;
		tp1.ResetToBeginning ();
		tp1.enabled = false;
		tr.ResetToBeginning();
		tr.enabled = false;
		ts.ResetToBeginning();
		ts.enabled = false;
		us.depth = 6;
	}
}
