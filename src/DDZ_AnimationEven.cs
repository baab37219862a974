/*
 * Drives the card-dealing sequence against the shared DDZ_Main found on the main camera.
 * CountFaPai tracks how many cards each seat has received, and the on-screen counters are updated
 * from it. Cards for the local seat are drawn as short-lived flying cards. When the right seat's
 * count reaches 16, the deal is torn down: the dealing objects are hidden, the music is stopped,
 * and sorting and the base-card reveal are started. The reveal then hands off to M.FapaiEndAni.
 * The remaining methods play one-off animations, sounds or clean-up on the same shared objects.
 */
using UnityEngine;
using System.Collections;

public class DDZ_AnimationEven : MonoBehaviour {
	
	DDZ_Main M;

	/// <summary>
	/// Rows 0, 1 and 2 count cards dealt to the left, middle (own) and right seats. The second
	/// dimension has length 1, so every access is [row,0]. The rows are zeroed here and again when
	/// the deal ends.
	/// </summary>
	public int[,] CountFaPai = new int[3,1];

	// Use this for initialization
	void Start () {
		M = Camera.mainCamera.GetComponent<DDZ_Main>();
		CountFaPai[0,0] = 0;
		CountFaPai[1,0] = 0;
		CountFaPai[2,0] = 0;
		// JiShuQi[1] shows the left seat's count and JiShuQi[0] shows the right seat's, as
		// FaPaiLeft and FaPaiRight show.
		M.JiShuQi[0].GetComponent<SpriteText>().Text = string.Empty;
		M.JiShuQi[1].GetComponent<SpriteText>().Text = string.Empty;

	}
	
	//为左侧玩家发牌时调用
	void FaPaiLeft()
	{
		// The text shows the count plus one before the increment, so the first left card displays
		// "1". CardsDown plays only on that first card.
		M.JiShuQi[1].GetComponent<SpriteText>().Text = (CountFaPai[0,0]+ 1).ToString();
		if(CountFaPai[0,0] == 0)
		{
			M.FaPaiJi["Card_Modle"].animation.Play("CardsDown");
		}
		CountFaPai[0,0]++;
	}
	//为中间玩家发牌
	void FaPaiMiddle()
	{
		MoveCardSelfHelper();
		
		// The helper runs at once with the current count. The coroutine increments the count only
		// after 0.1 s, so the card back it reveals uses the same index.
		StartCoroutine(ShowMiddlCard());
	}
	
	IEnumerator ShowMiddlCard()
	{
		yield return new WaitForSeconds(0.1f);
		M.MyPaiBeiList[CountFaPai[1,0]].active = true;
		CountFaPai[1,0]++;
	}
	
	
	//为右侧玩家发牌时调用
	void FaPaiRight()
	{
		
		M.JiShuQi[0].GetComponent<SpriteText>().Text = (CountFaPai[2,0] + 1).ToString();

		// Calls 1 to 16 raise the count from 0 to 16. The 17th call sees 16, displays "17", and
		// ends the deal instead of incrementing.
		if(CountFaPai[2,0] >= 16)
		{
			gameObject.animation.Stop();
			CountFaPai[0,0] = 0;
			CountFaPai[1,0] = 0;
			CountFaPai[2,0] = 0;
			M.FaPaiJi["SendCard_0"].SetActiveRecursively(false);
			M.FaPaiJi["SendCard_1"].SetActiveRecursively(false);
			M.FaPaiJi["SendCard_2"].SetActiveRecursively(false);
			M.FaPaiJi["SendCardOut"].active = false;
			// Clearing the clip and stopping both sources ends the looping deal sound that
			// FaPaiOut started.
			M.MusicObjects["Animation_Music"].audio.clip = null;
			M.MusicObjects["Animation_Music"].audio.Stop();
			M.MusicObjects["Others_Music"].audio.clip = null;
			M.MusicObjects["Others_Music"].audio.loop = false;
			M.MusicObjects["Others_Music"].audio.Stop();
			// These coroutines run on this component, so Unity stops them if this object is
			// disabled or destroyed.
			StartCoroutine(M.LiPai_Ani());
			StartCoroutine(ShowDiPai());
		}
		else
		{
		
			CountFaPai[2,0]++;
		}
	}
	
	void ShowPai()
	{
	}
	
	void SendCard()
	{
		M.FaPaiJi["sendcard1"].animation.Play("machine_sendcard");
		M.FaPaiJi["daizi_0"].animation.Play("daizi_sendcard");
		M.FaPaiJi["SendCard_0"].SetActiveRecursively(true);
		M.FaPaiJi["SendCard_1"].SetActiveRecursively(true);
		M.FaPaiJi["SendCard_2"].SetActiveRecursively(true);
		M.FaPaiJi["sendcard_blur"].animation.Play("send111") ;
		M.FaPaiJi["Dummy01"].GetComponent<UVScrollerrotoy1>().ScrollSpeed = 100;
	}
	
	
	void DipaiObjectShow()
	{
		for(int i = 0; i < 3; i++)
		{
			M.DipaiList[i].renderer.enabled = true;
		}
	}
	
	IEnumerator ShowDiPai()
	{
		Vector3 normalScale = new Vector3 (0.5215148f, 0.7391301f, 0.7497841f);
		Vector3 normalPos = new Vector3(-1.017878f, 0.8731575f, -5.388408f);
		Vector3 normalRos = new Vector3(0.0f, 180.0f,0.0f);
		
		// The base cards spawn small and tilted at littlePos. Over 0.5 s they tween to normal
		// scale, upright, at normalPos.
		Vector3 littleScale = new Vector3 (0.3917672f, 0.5552421f, 0.5632455f);
		Vector3 littlePos = new Vector3(-1.002337f, 2.670124f, -5.459895f);
		Vector3 littleRos = new Vector3(319.5f, 180.0f, 90.0f);
		Quaternion qt;
		qt = new Quaternion();
		qt.eulerAngles = littleRos;
	
		for(int i = 0; i < 3; i++)
		{
			GameObject card1 = Instantiate(AssetsLoader.DouDiZhuRes.Prefabs["card2side"]) as GameObject;
			card1.transform.position = littlePos;
			card1.transform.rotation = qt;
			card1.transform.localScale = littleScale;
			M.DipaiList.Add(card1);
			// The tweens address DipaiList[i], which is the card just added only when the list is
			// empty on entry.
			iTween.RotateTo(M.DipaiList[i],normalRos,0.5f);
			iTween.ScaleTo(M.DipaiList[i],normalScale,0.5f);
			iTween.MoveTo(M.DipaiList[i],normalPos,0.5f);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		// This spreads the stacked cards: card 0 moves to x + 0.7, and card 2 to x - 0.7, since
		// 0.7 - 1.4 = -0.7. Card 1 stays centred. With x = -1.017878, they land at -0.317878,
		// -1.017878 and -1.717878.
		normalPos.x += 0.7f;
		iTween.MoveTo(M.DipaiList[0],normalPos,0.5f);
		normalPos.x -= 1.4f;
		iTween.MoveTo(M.DipaiList[2],normalPos,0.5f);
		
		
		M.FaPaiJi["Card_Modle"].active = false;
		StartCoroutine(M.FapaiEndAni());
	}
	
	void FaPaiOut()
	{
		// The object is activated before playing, because Play on an inactive object shows
		// nothing. The looping deal sound starts here.
		M.FaPaiJi["SendCardOut"].renderer.enabled = true;
		if(!(M.FaPaiJi["SendCardOut"].active))
		{
			M.FaPaiJi["SendCardOut"].active = true;
		}
		M.FaPaiJi["SendCardOut"].animation.Play("SendCardOut");
		M.MusicObjects["Animation_Music"].audio.clip = AssetsLoader.DouDiZhuRes.Sounds["FapaiSound"] as AudioClip;
		M.MusicObjects["Animation_Music"].audio.loop = true;
		M.MusicObjects["Animation_Music"].audio.Play();
	}
	
	void Ready()
	{
		M.AutoExit();
	}
	
	void MoveCardSelfHelper()
	{
		// At most 17 own cards, indices 0 to 16, are drawn. Later calls do nothing, and
		// MyListCards and SelfCardsPos are read at the current count.
		if(CountFaPai[1,0] >= 17) return;
		
			GameObject Prefabs = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
			CardCreater.DrawBigCard(Prefabs,M.MyListCards[CountFaPai[1,0]],false);
			GameObject PaiBei = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs["ShouPaiPaiBei"]) as GameObject;
			PaiBei.transform.parent = Prefabs.transform;
			PaiBei.transform.localPosition = new Vector3(0,0,0);
			Quaternion qt;
			qt = new Quaternion();
			qt.eulerAngles = new Vector3(330.1187f,180.0f,270.0f);
			Vector3 Pos0 = new Vector3(-0.9600424f, 1.456385f, -6.651156f);
			
			Prefabs.transform.localPosition = Pos0;
			Prefabs.transform.localRotation = qt;
			iTween.MoveTo (Prefabs, M.SelfCardsPos[CountFaPai[1,0]], 0.09f);
			iTween.ScaleTo (Prefabs, new Vector3(1.21f,1.21f,1.21f), 0.08f);
			iTween.RotateTo (Prefabs, new Vector3(0.0f,0.0f,0.0f), 0.09f);
			// Both temporaries are destroyed 0.3 s later, after their tweens of about 0.09 s
			// finish. The lasting card is the MyPaiBeiList back shown by ShowMiddlCard.
			Destroy (PaiBei, 0.3f);
			Destroy(Prefabs,0.3f);
		
	}
	
	void MoveCardRightHelper()
	{
		
		// The current count is used without changing it; FaPaiRight increments it.
		// MoveCardLeftHelper does the same with FaPaiLeft.
		M.RightPaiBeiList[CountFaPai[2,0]].active = true;
			Quaternion qt;
			qt = new Quaternion();
			qt.eulerAngles = new Vector3(2.237f,358.721f,25.12038f);
			Vector3 Pos0 = new Vector3(0.016859f, 1.507716f, -6.285651f);
			Vector3 Scale = new Vector3(0.871549f, 0.871549f, 0.871549f);
			M.RightPaiBeiList[CountFaPai[2,0]].transform.localPosition = Pos0;
			M.RightPaiBeiList[CountFaPai[2,0]].transform.localScale = Scale;
			M.RightPaiBeiList[CountFaPai[2,0]].transform.localRotation = qt;
			iTween.ScaleTo (M.RightPaiBeiList[CountFaPai[2,0]], new Vector3(0.917f,0.917f,0.917f), 0.08f);
			iTween.MoveTo (M.RightPaiBeiList[CountFaPai[2,0]], M.RightCardsPos[CountFaPai[2,0]], 0.08f);
			iTween.RotateTo (M.RightPaiBeiList[CountFaPai[2,0]], new Vector3(0.0f,0.0f,0.0f), 0.08f);
	}
	
	void MoveCardLeftHelper()
	{
		M.LeftPaiBeiList[CountFaPai[0,0]].active = true;
			Quaternion qt;
			qt = new Quaternion();
			qt.eulerAngles = new Vector3(9.520347f,356.9136f,348.0254f);
			Vector3 Pos0 = new Vector3(-1.974964f, 1.477276f, -6.349305f);
			Vector3 Scale = new Vector3(0.8319365f, 0.8319365f, 0.8319365f);
			M.LeftPaiBeiList[CountFaPai[0,0]].transform.localPosition = Pos0;
			M.LeftPaiBeiList[CountFaPai[0,0]].transform.localScale = Scale;
			M.LeftPaiBeiList[CountFaPai[0,0]].transform.localRotation = qt;
			
			iTween.ScaleTo (M.LeftPaiBeiList[CountFaPai[0,0]], new Vector3(0.917f,0.917f,0.917f), 0.08f);
			iTween.MoveTo (M.LeftPaiBeiList[CountFaPai[0,0]], M.LeftCardsPos[CountFaPai[0,0]], 0.08f);
			iTween.RotateTo (M.LeftPaiBeiList[CountFaPai[0,0]], new Vector3(0.0f,0.0f,0.0f), 0.08f);
		
	}
	
		void UninstallObject(GameObject tempObject)
		{
			if(tempObject == null) return;
			
			try
			{
				Transform[] TransformList = tempObject.GetComponentsInChildren<Transform>();
				foreach(Transform Tran in TransformList)
				{	
					// GetComponentsInChildren includes the root's own Transform. The name check
					// spares the root, and also any descendant that shares the root's name. Every
					// other descendant is destroyed.
					if(Tran.gameObject.name != tempObject.name)
						Destroy(Tran.gameObject);
				}
				
				
			}catch(System.Exception E){Common.Log("卸载Error" + E.Message);}
		}
		
		
	void FirstShot()
	{
		// PlayOneShot layers these clips over whatever Others_Music is already playing rather than
		// replacing its clip.
		M.MusicObjects["Others_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Boli1"] as AudioClip);
	}
	
	void SecondShot()
	{
		M.MusicObjects["Others_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Boli2"] as AudioClip);
	}
	
	void ThirdShot()
	{
		M.MusicObjects["Others_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Boli3"] as AudioClip);
	}
	
	void GuaiZhang()
	{
		M.MusicObjects["Others_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Dead"] as AudioClip);
	}
}
