/*
 * Holds game-wide static state and layout tables. Start copies prefabs and textures assigned in
 * the inspector into statics and fills tables of positions, rotations and depths indexed by seat 0
 * to 4, which other scripts such as DealCardAnim read. CreateCoins uses these tables to spawn chip
 * stacks and a signed money label for one player under UI Root/Chips. The tables stay null until
 * Start has run.
 */
using UnityEngine;

public class GlobalGameStateScript : MonoBehaviour {
	/// <summary>
	/// Count of raised cards, changed by CardAnimation.IOAnim; 0 when no card is up.
	/// </summary>
	public static int selectedCardCount = 0;
	/// <summary>
	/// Thirty deal targets in blocks of six per seat, indexed by seat*6+card.
	/// </summary>
	public static UnityEngine.Vector3[] animCardsTargetPos;
	/// <summary>
	/// Three rotations: index 0 for seats 1 and 2, index 1 for seats 3 and 4, index 2 for seat 0.
	/// </summary>
	public static UnityEngine.Vector3[] animCardsTargetRot;
	public static UnityEngine.Vector3[] timeCounterPos;
	/// <summary>
	/// Chip stack origins per [seat, slot], five seats by six slots.
	/// </summary>
	public static UnityEngine.Vector3[,] initchipPos;
	/// <summary>
	/// Sprite depth per [seat, slot], matching initchipPos, with values from 14 to 16.
	/// </summary>
	public static int[,] initchipDepth;
	public static UnityEngine.Vector3[] lastchipPos;//thema chip po
	public static UnityEngine.Vector3[] initObtainMoneyPos;//player's obtain money init po
	public static UnityEngine.Texture[] deskTex = new UnityEngine.Texture[5];//desk color texture
	public static int currentdeskcolorIdx = 0;//desk color of current (default 0)

	/// <summary>
	/// Each static prefab has an underscored instance field set in the inspector, and Start copies
	/// it across.
	/// </summary>
	public static UnityEngine.GameObject chip;
	public UnityEngine.GameObject _chip;
	public static UnityEngine.GameObject chip1;
	public UnityEngine.GameObject _chip1;
	public static UnityEngine.GameObject obtmoneyLbl;
	public UnityEngine.GameObject _obtmoneyLbl;
	public static UnityEngine.GameObject obtmoneyLbl1;
	public UnityEngine.GameObject _obtmoneyLbl1;
	public static UnityEngine.GameObject bombParticle;
	public UnityEngine.GameObject _bombParticle;
	public static UnityEngine.Vector3[] bombInitPos = new UnityEngine.Vector3[5];
	public UnityEngine.Texture[] _deskTex = new UnityEngine.Texture[5];//desk color texture

	public static bool isPreDeal = false;
	//after clicking pre deal button, we should have this value true or false
	public static int winnerPos = -1;//win coins should be gathered to this site

	// Use this for initialization
	void Start () {

		chip = _chip;
		chip1 = _chip1;
		obtmoneyLbl = _obtmoneyLbl;
		obtmoneyLbl1 = _obtmoneyLbl1;
		bombParticle = _bombParticle;
		//approximate position calculate
		bombInitPos[0] = new Vector3 (0, -0.175f, 0);
		bombInitPos[1] = new Vector3 (0.342f, 0, 0);
		bombInitPos[2] = new Vector3 (0.342f, 0.5164f, 0);
		bombInitPos[3] = new Vector3 (-0.3654f, 0.5164f, 0);
		bombInitPos[4] = new Vector3 (-0.3654f, 0, 0);
		
		// Copies exactly five textures, so _deskTex needs at least five entries.
		for(int s = 0; s < 5; s++)
		{
			deskTex[s] = _deskTex[s];
		}

		animCardsTargetPos = new Vector3[30];

		for(int i = 0; i < 6; i++)
		{
			// Seat 0's column at x -638 steps down 30 per card, so card 2 lands at y 8; the other
			// seats step 14 per card.
			animCardsTargetPos[i] = new Vector3(-638, 68-i*30, 0);
			animCardsTargetPos[i+6] = new Vector3(-364, -356+i*14, 0);
			animCardsTargetPos[i+12] = new Vector3(-172, -356+i*14, 0);
			animCardsTargetPos[i+18] = new Vector3(-172, 345-i*14, 0);
			animCardsTargetPos[i+24] = new Vector3(-364, 345-i*14, 0);
		}

		animCardsTargetRot = new Vector3[3];
		animCardsTargetRot[0] = new Vector3(0, 0, -270);
		animCardsTargetRot[1] = new Vector3(0, 0, 270);
		animCardsTargetRot[2] = new Vector3(0, 0, -90);

		timeCounterPos = new Vector3[5];
		timeCounterPos[0] = new Vector3(0, -60, 0);
		timeCounterPos[1] = new Vector3(150, 0, 0);
		timeCounterPos[2] = new Vector3(150, 200, 0);
		timeCounterPos[3] = new Vector3(-150, 200, 0);
		timeCounterPos[4] = new Vector3(-150, 0, 0);

		// Rows 0 to 4 follow the first-to-fifth user comments below.
		initchipPos = new Vector3[5,6];
		//first user
		initchipPos[0,0] = new Vector3(2, -189, 0);
		initchipPos[0,1] = new Vector3(-39, -190, 0);
		initchipPos[0,2] = new Vector3(-25, -151, 0);
		initchipPos[0,3] = new Vector3(17, -151, 0);
		initchipPos[0,4] = new Vector3(45, -190, 0);
		initchipPos[0,5] = new Vector3(-59, -150, 0);
		//second user
		initchipPos[1,0] = new Vector3(197, 12, 0);
		initchipPos[1,1] = new Vector3(200, 52, 0);
		initchipPos[1,2] = new Vector3(151, 28, 0);
		initchipPos[1,3] = new Vector3(155, 67, 0); 
		initchipPos[1,4] = new Vector3(153, -12, 0);
		initchipPos[1,5] = new Vector3(197, -26, 0);
		//third user
		initchipPos[2,0] = new Vector3(197, 198, 0);
		initchipPos[2,1] = new Vector3(198, 239, 0);
		initchipPos[2,2] = new Vector3(155, 221, 0);
		initchipPos[2,3] = new Vector3(155, 182, 0);
		initchipPos[2,4] = new Vector3(197, 160, 0);
		initchipPos[2,5] = new Vector3(155, 262, 0);
		//fourth user
		initchipPos[3,0] = new Vector3(-202, 221, 0);
		initchipPos[3,1] = new Vector3(-201, 183, 0);
		initchipPos[3,2] = new Vector3(-159, 198, 0);
		initchipPos[3,3] = new Vector3(-158, 240, 0);
		initchipPos[3,4] = new Vector3(-201, 262, 0);
		initchipPos[3,5] = new Vector3(-159, 157, 0);
		//fifth user
		initchipPos[4,0] = new Vector3(-202, 35, 0);
		initchipPos[4,1] = new Vector3(-201, -3, 0);
		initchipPos[4,2] = new Vector3(-159, 13, 0);
		initchipPos[4,3] = new Vector3(-158, 54, 0);
		initchipPos[4,4] = new Vector3(-201, 76, 0);
		initchipPos[4,5] = new Vector3(-159, -26, 0);
		
		initchipDepth = new int[5,6];
		initchipDepth[0,0] = 15;
		initchipDepth[0,1] = 15;
		initchipDepth[0,2] = 14;
		initchipDepth[0,3] = 14;
		initchipDepth[0,4] = 15;
		initchipDepth[0,5] = 14;
		
		initchipDepth[1,0] = 15;
		initchipDepth[1,1] = 14;
		initchipDepth[1,2] = 15;
		initchipDepth[1,3] = 14;
		initchipDepth[1,4] = 16;
		initchipDepth[1,5] = 16;
		
		initchipDepth[2,0] = 15;
		initchipDepth[2,1] = 14;
		initchipDepth[2,2] = 15;
		initchipDepth[2,3] = 16;
		initchipDepth[2,4] = 16;
		initchipDepth[2,5] = 14;
		
		initchipDepth[3,0] = 15;
		initchipDepth[3,1] = 16;
		initchipDepth[3,2] = 15;
		initchipDepth[3,3] = 14;
		initchipDepth[3,4] = 14;
		initchipDepth[3,5] = 16;
		
		initchipDepth[4,0] = 15;
		initchipDepth[4,1] = 16;
		initchipDepth[4,2] = 15;
		initchipDepth[4,3] = 14;
		initchipDepth[4,4] = 14;
		initchipDepth[4,5] = 16;
		
		lastchipPos = new Vector3[5];
		lastchipPos[0] = new Vector3(0, -180, 0);
		lastchipPos[1] = new Vector3(210, 6, 0);
		lastchipPos[2] = new Vector3(210, 189, 0);
		lastchipPos[3] = new Vector3(-206, 188, 0);
		lastchipPos[4] = new Vector3(-206, 6, 0); 

		initObtainMoneyPos = new Vector3[5];
		initObtainMoneyPos[0] = new Vector3(95, -187, 0);
		initObtainMoneyPos[1] = new Vector3(196, -60, 0);
		initObtainMoneyPos[2] = new Vector3(196, 136, 0);
		initObtainMoneyPos[3] = new Vector3(-191, 136, 0);
		initObtainMoneyPos[4] = new Vector3(-191, -56, 0);
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Spawns heaps chips stacked 7 units apart at slot coinPos of playerPos, with sprite
	/// "ch"+(coinKind+1). A loser's chips and label get a spring target at lastchipPos of the
	/// winner; a winner's chips come from the second prefab and get no target here. The winnerPos
	/// parameter hides the static field of the same name.
	/// </summary>
	public void CreateCoins(int winnerPos, int playerPos, int coinPos, int heaps, int coinKind, bool isWinner, int money)
	{
		if(!isWinner)
		{
			for(int j = 0; j < heaps; j++)
			{
				//create coin
				GameObject chipobj = (GameObject)Instantiate(chip);
				chipobj.transform.parent = GameObject.Find("UI Root/Chips").transform;
				// Each heap sits 7 units above the one before it; heap j=2 is 14 units above the
				// slot.
				chipobj.transform.localPosition =  initchipPos[playerPos, coinPos]+new Vector3(0, j*7, 0);
				chipobj.transform.localScale = new Vector3(1, 1, 1);
				chipobj.GetComponent<UISprite>().spriteName = ("ch"+(coinKind+1).ToString());
				chipobj.GetComponent<UISprite>().depth = initchipDepth[playerPos, coinPos];
				chipobj.GetComponent<SpringPosition>().target = lastchipPos[winnerPos];
			}

			//obtainmoneyLbl
			GameObject obtmoneyobj = (GameObject)Instantiate(obtmoneyLbl);
			obtmoneyobj.transform.parent = GameObject.Find("UI Root/Chips").transform;
			obtmoneyobj.transform.localPosition = initObtainMoneyPos[playerPos];
			obtmoneyobj.transform.localScale = new Vector3(1, 1, 1);
			// The "#,###" format groups thousands, so 1234567 gives "-1,234,567원", and 0 formats
			// as empty, giving "-원".
			obtmoneyobj.GetComponent<UILabel>().text = "-"+string.Format("{0:#,###}", money)+"원";
			obtmoneyobj.GetComponent<SpringPosition>().target = lastchipPos[winnerPos];
		}
		else 
		{
			for(int j = 0; j < heaps; j++)
			{
				GameObject chipobj = (GameObject)Instantiate(chip1);
				chipobj.transform.parent = GameObject.Find("UI Root/Chips").transform;
				chipobj.transform.localPosition =  initchipPos[playerPos, coinPos]+new Vector3(0, j*7, 0);
				chipobj.transform.localScale = new Vector3(1, 1, 1);
				chipobj.GetComponent<UISprite>().spriteName = ("ch"+(coinKind+1).ToString());
				chipobj.GetComponent<UISprite>().depth = initchipDepth[playerPos, coinPos];
			}
			//obtainmoneyLbl
			GameObject obtmoneyobj = (GameObject)Instantiate(obtmoneyLbl1);
			obtmoneyobj.transform.parent = GameObject.Find("UI Root/Chips").transform;
			obtmoneyobj.transform.localPosition = initObtainMoneyPos[playerPos];
			obtmoneyobj.transform.localScale = new Vector3(1, 1, 1);
			// The winner's label shows "+" and gets no spring target.
			obtmoneyobj.GetComponent<UILabel>().text = "+"+string.Format("{0:#,###}", money)+"원";
		}
	}
}
