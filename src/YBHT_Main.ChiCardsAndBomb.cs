/*
 * Animates cards moving into each side's captured-card area, and handles three parsed server
 * messages: a table refresh, a bomb, and a card grab. Each message arrives as a byte array, is
 * decoded by DataParse, and then drives card clones and sounds. Clones are made from prefabs,
 * placed over a source card and given a TweenTransform target. Captured cards sit in fixed,
 * numbered slot objects per kind, with one set for the local player ("My") and one for the other
 * side ("DM"); the set is chosen by comparing the current player's desk index with the given
 * index. A slot counts as occupied when its Renderer is enabled: ReturnChiCardLocation picks tween
 * targets from this state and showchicard fills the first free slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;



public partial class YBHT_Main : GameParent {
	
	/// <summary>
	/// Shows one card flying toward the capture area. A temporary clone takes the source card's
	/// data, local position and scale, gets its tween target from ReturnChiCardLocation, plays the
	/// capture sound and is destroyed after 0.7 seconds. The real slot is not filled here.
	/// </summary>
	IEnumerator CreatchicardAni(byte card,GameObject golist,byte index,int k)
	{
		 GameObject chicard=null;
		 List<byte> oblist=new List<byte>();
		 // The clone is parented under CommonCard_position and copies golist's local transform
		 // values, so it starts at the same local coordinates as the source card.
		 chicard=Instantiate(AssetsLoader.HTRes.prefab["chicard"] as GameObject) as GameObject;
		 chicard.transform.parent=CommonCard_position.transform;
		 chicard.transform.localPosition=golist.transform.localPosition;
		 chicard.transform.localScale=golist.transform.localScale;
		chicard.GetComponent<CardDataValue>().Data=golist.GetComponent<CardDataValue>().Data;
		 YBHTCardStructure.DrawBigCard(chicard,chicard.GetComponent<CardDataValue>().Data,false); 
		 // Must run before the slot is filled, because the returned slot depends on which slot
		 // renderers are currently enabled.
		 GameObject go=ReturnChiCardLocation(card,index,oblist);
		// When no slot is found (null), the tween keeps whatever target the prefab already had.
		if(go!=null)
		{
		  chicard.GetComponent<TweenTransform>().to=go.transform;
		 }
		// isOpenSound 0 loads the capture clip and 1 clears it before Play. Any other value leaves
		// the previous clip in place, so that clip plays again.
		if(isOpenSound==0)
		{
			  Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["chicard"] as AudioClip;
		}
		if(isOpenSound==1)
		{
			  Sound_Texiao.GetComponent<UIPlaySound>().audioClip =null;
		}
		  Sound_Texiao.GetComponent<UIPlaySound>().Play();
		 // The clone exists for only 0.7 seconds, so any tween on it must finish within that time
		 // to be seen completing.
		 yield return new WaitForSeconds(0.7f);
		 NGUITools.Destroy(chicard);
	}
	/// <summary>
	/// Moves up to five table cards into the capture area one after another. It waits 0.6 seconds,
	/// or 0.9 when isGgchipai is true and isfirstnull is false. It then starts one CreatchicardAni
	/// per card, destroys the original and waits 0.2 seconds before the next card.
	/// </summary>
	IEnumerator chipai_ani(List<GameObject> golist,bool isGgchipai,byte index,bool isfirstnull)
	{
			 if(isGgchipai&&!isfirstnull){
			 	yield return new WaitForSeconds(0.3f);
			 	
			 }
			 yield return new WaitForSeconds(0.6f);
			Debug.Log("=获得桌面的牌,将其放入吃牌区.获得桌面的牌,将其放入吃牌区.获得桌面的牌,将其放入吃牌区.==golist.Count===="+golist.Count);
		 		// The branches are exclusive by count. An empty list does nothing and just ends
		 		// after the initial wait.
		 		if(golist.Count==1)
		 		{
		 			byte card1=System.Convert.ToByte(golist[0].GetComponent<CardDataValue>().Data.Level);
		 			Debug.Log("=======111111111====="+GetYBHTKind(card1));
        			// StartCoroutine runs CreatchicardAni synchronously up to its first yield, so
        			// the clone has already read golist[0]'s position and data before the original
        			// is destroyed on the next line.
        			StartCoroutine(CreatchicardAni(card1,golist[0],index,1));
        			NGUITools.Destroy(golist[0]);
        			// The 0.2 second gap staggers the flights. For example, three cards start at
        			// 0.6, 0.8 and 1.0 seconds after the call.
        			yield return new WaitForSeconds(0.2f); 
		 		}
		 		if(golist.Count==2)
		 		{
		 			byte card1=System.Convert.ToByte(golist[0].GetComponent<CardDataValue>().Data.Level);
		 			byte card2=System.Convert.ToByte(golist[1].GetComponent<CardDataValue>().Data.Level);
        			StartCoroutine(CreatchicardAni(card1,golist[0],index,1));
        			NGUITools.Destroy(golist[0]);
        			yield return new WaitForSeconds(0.2f);
        			StartCoroutine(CreatchicardAni(card2,golist[1],index,2));
        			NGUITools.Destroy(golist[1]);
        			yield return new WaitForSeconds(0.2f);
		 		}
		 		if(golist.Count==3)
		 		{
		 			byte card1=System.Convert.ToByte(golist[0].GetComponent<CardDataValue>().Data.Level);
		 			byte card2=System.Convert.ToByte(golist[1].GetComponent<CardDataValue>().Data.Level);
        			byte card3=System.Convert.ToByte(golist[2].GetComponent<CardDataValue>().Data.Level);
        			StartCoroutine(CreatchicardAni(card1,golist[0],index,1));
        			NGUITools.Destroy(golist[0]);
        			yield return new WaitForSeconds(0.2f);
        			StartCoroutine(CreatchicardAni(card2,golist[1],index,2));
        			NGUITools.Destroy(golist[1]);
        			yield return new WaitForSeconds(0.2f);
        			StartCoroutine(CreatchicardAni(card3,golist[2],index,3));
        			NGUITools.Destroy(golist[2]);
        			yield return new WaitForSeconds(0.2f);
		 		}
		 		if(golist.Count==4)
		 		{
		 			byte card1=System.Convert.ToByte(golist[0].GetComponent<CardDataValue>().Data.Level);
		 			byte card2=System.Convert.ToByte(golist[1].GetComponent<CardDataValue>().Data.Level);
		 			byte card3=System.Convert.ToByte(golist[2].GetComponent<CardDataValue>().Data.Level);
		 			byte card4=System.Convert.ToByte(golist[3].GetComponent<CardDataValue>().Data.Level);
		 			Debug.Log("=======111111111====="+GetYBHTKind(card1)+"=2222222=="+GetYBHTKind(card2)+"=33333=="+GetYBHTKind(card3)+"=444444=="+GetYBHTKind(card4));
        			StartCoroutine(CreatchicardAni(card1,golist[0],index,1));
        			NGUITools.Destroy(golist[0]);
        			yield return new WaitForSeconds(0.2f);
        			StartCoroutine(CreatchicardAni(card2,golist[1],index,2));
        			NGUITools.Destroy(golist[1]);
        			yield return new WaitForSeconds(0.2f);
        			StartCoroutine(CreatchicardAni(card3,golist[2],index,3));
        			NGUITools.Destroy(golist[2]);
        			yield return new WaitForSeconds(0.2f);
        			StartCoroutine(CreatchicardAni(card4,golist[3],index,4));
        			NGUITools.Destroy(golist[3]);
        			yield return new WaitForSeconds(0.2f);
		 		}
		 		// With more than five cards only the first five are animated and destroyed, and
		 		// the rest stay on the table untouched.
		 		if(golist.Count>=5)
		 		{
		 			byte card1=System.Convert.ToByte(golist[0].GetComponent<CardDataValue>().Data.Level);
		 			byte card2=System.Convert.ToByte(golist[1].GetComponent<CardDataValue>().Data.Level);
		 			byte card3=System.Convert.ToByte(golist[2].GetComponent<CardDataValue>().Data.Level);
		 			byte card4=System.Convert.ToByte(golist[3].GetComponent<CardDataValue>().Data.Level);
		 			byte card5=System.Convert.ToByte(golist[4].GetComponent<CardDataValue>().Data.Level);
		 			Debug.Log("=======111111111====="+GetYBHTKind(card1)+"=2222222=="+GetYBHTKind(card2)+"=33333=="+GetYBHTKind(card3)+"=444444=="+GetYBHTKind(card4)+"=55555555=="+GetYBHTKind(card5));
        			StartCoroutine(CreatchicardAni(card1,golist[0],index,1));
        			NGUITools.Destroy(golist[0]);
        			yield return new WaitForSeconds(0.2f);
        			StartCoroutine(CreatchicardAni(card2,golist[1],index,2));
        			NGUITools.Destroy(golist[1]);
        			yield return new WaitForSeconds(0.2f);
        			StartCoroutine(CreatchicardAni(card3,golist[2],index,3));
        			NGUITools.Destroy(golist[2]);
        			yield return new WaitForSeconds(0.2f);
        			StartCoroutine(CreatchicardAni(card4,golist[3],index,4));
        			NGUITools.Destroy(golist[3]);
        			yield return new WaitForSeconds(0.2f);
        			StartCoroutine(CreatchicardAni(card5,golist[4],index,5));
        			NGUITools.Destroy(golist[4]);
        			yield return new WaitForSeconds(0.2f);
		 		}
	}
	/// <summary>
	/// After the given delay, writes the card into the first slot whose Renderer is disabled, in
	/// the area for its kind. The area belongs to the local player when index equals the current
	/// desk index and to the other side otherwise. Afterwards the quepi and queguang icons for both
	/// sides are refreshed.
	/// </summary>
	IEnumerator showchicard(byte card,float time,byte index)
	{
		yield return new WaitForSeconds(time);
		if(GetYBHTKind(card)==YBHTKind.地)
		{
			// Slot capacities differ by kind: 地 uses slots 1 to 10, 根 1 to 9, 光 1 to 5, and 皮/特殊
			// share 1 to 24. When every slot is taken the card is not placed anywhere.
			for(int i=1;i<11;i++)
			{
				if((byte)GlobalClass.CurrentPlayer.DeskIndex==index)
				{
					// Slots are scanned from 1 upward, so cards fill the area left to right and
					// the first disabled renderer marks the next free position.
					if(!FindChild(MyChiCard_di,"MyChiCard_di"+i).GetComponent<Renderer>().enabled)
					{
						 FindChild(MyChiCard_di,"MyChiCard_di"+i).GetComponent<CardDataValue>().Data=new YBHTCard(card);
						 YBHTCardStructure.DrawBigCard(FindChild(MyChiCard_di,"MyChiCard_di"+i),FindChild(MyChiCard_di,"MyChiCard_di"+i).GetComponent<CardDataValue>().Data,false); 
						 break;
					}
				}
				else
				{
					if(!FindChild(DMChiCard_di,"DMChiCard_di"+i).GetComponent<Renderer>().enabled)
					{
						 FindChild(DMChiCard_di,"DMChiCard_di"+i).GetComponent<CardDataValue>().Data=new YBHTCard(card);
						 YBHTCardStructure.DrawBigCard(FindChild(DMChiCard_di,"DMChiCard_di"+i),FindChild(DMChiCard_di,"DMChiCard_di"+i).GetComponent<CardDataValue>().Data,false); 
						break; 
					}
				}
			}
		}
		if(GetYBHTKind(card)==YBHTKind.根)
		{
			for(int i=1;i<10;i++)
			{
				if((byte)GlobalClass.CurrentPlayer.DeskIndex==index)
				{
					if(!FindChild(MyChiCard_gen,"MyChiCard_gen"+i).GetComponent<Renderer>().enabled)
					{
						 FindChild(MyChiCard_gen,"MyChiCard_gen"+i).GetComponent<CardDataValue>().Data=new YBHTCard(card);
						 YBHTCardStructure.DrawBigCard(FindChild(MyChiCard_gen,"MyChiCard_gen"+i),FindChild(MyChiCard_gen,"MyChiCard_gen"+i).GetComponent<CardDataValue>().Data,false); 
						 break;
					}
				}
				else
				{
					if(!FindChild(DMChiCard_gen,"DMChiCard_gen"+i).GetComponent<Renderer>().enabled)
					{
						 FindChild(DMChiCard_gen,"DMChiCard_gen"+i).GetComponent<CardDataValue>().Data=new YBHTCard(card);
						 YBHTCardStructure.DrawBigCard(FindChild(DMChiCard_gen,"DMChiCard_gen"+i),FindChild(DMChiCard_gen,"DMChiCard_gen"+i).GetComponent<CardDataValue>().Data,false); 
						break; 
					}
				}
			}
		}
		if(GetYBHTKind(card)==YBHTKind.光)
		{
			for(int i=1;i<6;i++)
			{
				if((byte)GlobalClass.CurrentPlayer.DeskIndex==index)
				{
					if(!FindChild(MyChiCard_guang,"MyChiCard_guang"+i).GetComponent<Renderer>().enabled)
					{
						 FindChild(MyChiCard_guang,"MyChiCard_guang"+i).GetComponent<CardDataValue>().Data=new YBHTCard(card);
						 YBHTCardStructure.DrawBigCard(FindChild(MyChiCard_guang,"MyChiCard_guang"+i),FindChild(MyChiCard_guang,"MyChiCard_guang"+i).GetComponent<CardDataValue>().Data,false); 
						 break;
					}
				}
				else
				{
					if(!FindChild(DMChiCard_guang,"DMChiCard_guang"+i).GetComponent<Renderer>().enabled)
					{
						 FindChild(DMChiCard_guang,"DMChiCard_guang"+i).GetComponent<CardDataValue>().Data=new YBHTCard(card);
						 YBHTCardStructure.DrawBigCard(FindChild(DMChiCard_guang,"DMChiCard_guang"+i),FindChild(DMChiCard_guang,"DMChiCard_guang"+i).GetComponent<CardDataValue>().Data,false); 
						break; 
					}
				}
			}
		}
		// 特殊 cards are stored in the same pi slots as 皮 cards.
		if(GetYBHTKind(card)==YBHTKind.皮||GetYBHTKind(card)==YBHTKind.特殊)
		{
			for(int i=1;i<25;i++)
			{
				if((byte)GlobalClass.CurrentPlayer.DeskIndex==index)
				{
					if(!FindChild(MyChiCard_pi,"MyChiCard_pi"+i).GetComponent<Renderer>().enabled)
					{
						 FindChild(MyChiCard_pi,"MyChiCard_pi"+i).GetComponent<CardDataValue>().Data=new YBHTCard(card);
						 // A 特殊 card gets its own instantiated copy of the Center_card9 material
						 // before drawing, so changing it does not affect the shared asset.
						 if(GetYBHTKind(card)==YBHTKind.特殊)
						 {
						 	FindChild(MyChiCard_pi,"MyChiCard_pi"+i).GetComponent<Renderer>().sharedMaterial=Instantiate(AssetsLoader.HTRes.materials["Center_card9"] as Material) as Material;
						 }
						 YBHTCardStructure.DrawBigCard(FindChild(MyChiCard_pi,"MyChiCard_pi"+i),FindChild(MyChiCard_pi,"MyChiCard_pi"+i).GetComponent<CardDataValue>().Data,false); 
						 break;
					}
				}
				else
				{
					if(!FindChild(DMChiCard_pi,"DMChiCard_pi"+i).GetComponent<Renderer>().enabled)
					{
						 FindChild(DMChiCard_pi,"DMChiCard_pi"+i).GetComponent<CardDataValue>().Data=new YBHTCard(card);
						 if(GetYBHTKind(card)==YBHTKind.特殊)
						 {
							 FindChild(DMChiCard_pi,"DMChiCard_pi"+i).GetComponent<Renderer>().sharedMaterial=Instantiate(AssetsLoader.HTRes.materials["Center_card9"] as Material) as Material;
						 }
						 YBHTCardStructure.DrawBigCard(FindChild(DMChiCard_pi,"DMChiCard_pi"+i),FindChild(DMChiCard_pi,"DMChiCard_pi"+i).GetComponent<CardDataValue>().Data,false); 
						break; 
					}
				}
			}
		}
		// Each icon's "2" sprite is shown when the first slot of its area is enabled, meaning that
		// side holds at least one card of that kind; otherwise the "1" sprite is shown.
		if(FindChild(MyChiCard_pi,"MyChiCard_pi1").GetComponent<Renderer>().enabled)
		{
			FindChild(zhuangtaiqu_my,"quepi_icon").GetComponent<UISprite>().spriteName="quepi2";
		}
		else
		{
			FindChild(zhuangtaiqu_my,"quepi_icon").GetComponent<UISprite>().spriteName="quepi1";
		}
		if(FindChild(MyChiCard_guang,"MyChiCard_guang1").GetComponent<Renderer>().enabled)
		{
			FindChild(zhuangtaiqu_my,"queguang_icon").GetComponent<UISprite>().spriteName="queguang2";
		}
		else
		{
			FindChild(zhuangtaiqu_my,"queguang_icon").GetComponent<UISprite>().spriteName="queguang1";
		}
		if(FindChild(DMChiCard_pi,"DMChiCard_pi1").GetComponent<Renderer>().enabled)
		{
			FindChild(zhuangtaiqu_DM,"quepi_icon").GetComponent<UISprite>().spriteName="quepi2";
		}
		else
		{
			FindChild(zhuangtaiqu_DM,"quepi_icon").GetComponent<UISprite>().spriteName="quepi1";
		}
		if(FindChild(DMChiCard_guang,"DMChiCard_guang1").GetComponent<Renderer>().enabled)
		{
			FindChild(zhuangtaiqu_DM,"queguang_icon").GetComponent<UISprite>().spriteName="queguang2";
		}
		else
		{
			FindChild(zhuangtaiqu_DM,"queguang_icon").GetComponent<UISprite>().spriteName="queguang1";
		}
		
		
	}
	/// <summary>
	/// Returns the tween target for a newly captured card: the last occupied slot of the card's
	/// kind for the chosen side, or slot 1 if none is occupied. For example, with di1 to di3
	/// enabled and di4 disabled, the loop reaches i=4 and returns di3. With nothing enabled it
	/// returns di1 at i=1.
	/// </summary>
	GameObject ReturnChiCardLocation(byte card,byte index,List<byte> oblist)
	{
		if(GetYBHTKind(card)==YBHTKind.地)
		{
			for(int i=1;i<11;i++)
			{
				if((byte)GlobalClass.CurrentPlayer.DeskIndex==index)
				{
					// The i>1 test runs first, so for later slots the previous, filled slot is
					// returned. At i=1 only the second check can fire, which yields slot 1 for an
					// empty area.
					if(i>1&&!FindChild(MyChiCard_di,"MyChiCard_di"+i).GetComponent<Renderer>().enabled)
					{
						return FindChild(MyChiCard_di,"MyChiCard_di"+(i-1));
					}
					if(!FindChild(MyChiCard_di,"MyChiCard_di"+i).GetComponent<Renderer>().enabled)
					{
						 return FindChild(MyChiCard_di,"MyChiCard_di"+i);
					}
				}
				else
				{
					if(i>1&&!FindChild(DMChiCard_di,"DMChiCard_di"+i).GetComponent<Renderer>().enabled)
					{
						return FindChild(DMChiCard_di,"DMChiCard_di"+(i-1));
					}
					if(!FindChild(DMChiCard_di,"DMChiCard_di"+i).GetComponent<Renderer>().enabled)
					{
						return FindChild(DMChiCard_di,"DMChiCard_di"+i); 
					}
				}
			}
		}
		if(GetYBHTKind(card)==YBHTKind.根)
		{
			for(int i=1;i<10;i++)
			{
				if((byte)GlobalClass.CurrentPlayer.DeskIndex==index)
				{
					if(i>1&&!FindChild(MyChiCard_gen,"MyChiCard_gen"+i).GetComponent<Renderer>().enabled)
					{
						return FindChild(MyChiCard_gen,"MyChiCard_gen"+(i-1));
					}
					if(!FindChild(MyChiCard_gen,"MyChiCard_gen"+i).GetComponent<Renderer>().enabled)
					{
						 return FindChild(MyChiCard_gen,"MyChiCard_gen"+i);
					}
				}
				else
				{
					
					if(i>1&&!FindChild(DMChiCard_gen,"DMChiCard_gen"+i).GetComponent<Renderer>().enabled)
					{
						return FindChild(DMChiCard_gen,"DMChiCard_gen"+(i-1));
					}
					if(!FindChild(DMChiCard_gen,"DMChiCard_gen"+i).GetComponent<Renderer>().enabled)
					{
						return FindChild(DMChiCard_gen,"DMChiCard_gen"+i); 
					}
					
				}
			}
		}
		if(GetYBHTKind(card)==YBHTKind.光)
		{
			Debug.Log("=======YBHTKind.光==");
			for(int i=1;i<6;i++)
			{
				if((byte)GlobalClass.CurrentPlayer.DeskIndex==index)
				{
					if(i>1&&!FindChild(MyChiCard_guang,"MyChiCard_guang"+i).GetComponent<Renderer>().enabled)
					{
						return FindChild(MyChiCard_guang,"MyChiCard_guang"+(i-1));
					}
					if(!FindChild(MyChiCard_guang,"MyChiCard_guang"+i).GetComponent<Renderer>().enabled)
					{
						 return FindChild(MyChiCard_guang,"MyChiCard_guang"+i);
					}
				}
				else
				{
					if(i>1&&!FindChild(DMChiCard_guang,"DMChiCard_guang"+i).GetComponent<Renderer>().enabled)
					{
						return FindChild(DMChiCard_guang,"DMChiCard_guang"+(i-1));
					}
					if(!FindChild(DMChiCard_guang,"DMChiCard_guang"+i).GetComponent<Renderer>().enabled)
					{
						return FindChild(DMChiCard_guang,"DMChiCard_guang"+i); 
					}
				}
			}
		}
		if(GetYBHTKind(card)==YBHTKind.皮||GetYBHTKind(card)==YBHTKind.特殊)
		{
			for(int i=1;i<25;i++)
			{
				if((byte)GlobalClass.CurrentPlayer.DeskIndex==index)
				{
					if(i>1&&!FindChild(MyChiCard_pi,"MyChiCard_pi"+i).GetComponent<Renderer>().enabled)
					{
						return FindChild(MyChiCard_pi,"MyChiCard_pi"+(i-1));
					}
					if(!FindChild(MyChiCard_pi,"MyChiCard_pi"+i).GetComponent<Renderer>().enabled)
					{
						 return FindChild(MyChiCard_pi,"MyChiCard_pi"+i);
					}
				}
				else
				{
					if(i>1&&!FindChild(DMChiCard_pi,"DMChiCard_pi"+i).GetComponent<Renderer>().enabled)
					{
						return FindChild(DMChiCard_pi,"DMChiCard_pi"+(i-1));
					}
					if(!FindChild(DMChiCard_pi,"DMChiCard_pi"+i).GetComponent<Renderer>().enabled)
					{
						return FindChild(DMChiCard_pi,"DMChiCard_pi"+i); 
					}
				}
			}
		}
		// Reached when every slot of the kind is occupied or the card is of none of the listed
		// kinds. The caller then leaves the tween target unchanged.
		return null;
	}
	/// <summary>
	/// Decodes the table card list and re-sorts the common cards through SortCommCardPosion1.
	/// </summary>
	public void REFRESH_TABLE_CARD(object message)
	{
		YBHTDataClass.REFRESH_TABLE_CARD data=DataParse.AnalysisData<YBHTDataClass.REFRESH_TABLE_CARD>((byte[])message);
		Debug.Log("=======REFRESH_TABLE_CARD======"+data.tableCardListString);
		// The fixed-size string is stripped of trailing NUL characters and whitespace, then split
		// on '|'. For example, "3|7|12" followed by NULs gives three entries, while a trailing '|'
		// would add an empty last entry.
		string[] cardlist=new String(data.tableCardListString.ToCharArray()).Trim(new Char[] {'\0'}).Trim().Split(new Char[] {'|'});
        // The delay is 1.2 seconds only when the current player holds ZhuangIndex and IsTuoGuan is
        // set; every other case uses 1 second.
        if((byte)GlobalClass.CurrentPlayer.DeskIndex==ZhuangIndex)
        {
        	if(!IsTuoGuan)
        	{
        		StartCoroutine(SortCommCardPosion1(cardlist,1f));
        	}
        	else
        	{
        		StartCoroutine(SortCommCardPosion1(cardlist,1.2f));
        	}
        }
        else
        {
        	StartCoroutine(SortCommCardPosion1(cardlist,1f));
        }
	}
	/// <summary>
	/// Handles a bomb of three cards played to table column data.location. For the other side,
	/// three card clones replace the end of its hand and fly to the common card planes. For the
	/// local player, a sound plays and, on timeout, the matching hand card is selected
	/// automatically. A bomb effect sound follows in both cases.
	/// </summary>
	public void SHOW_BOMB(object message)
	{
		YBHTDataClass.SHOW_BOMB data=DataParse.AnalysisData<YBHTDataClass.SHOW_BOMB>((byte[])message);
		Debug.Log("=SB.cardindex1="+data.cardindex1+"==SB.cardindex2="+data.cardindex2+"==SB.cardindex3=="+data.cardindex3+"=SB.location=="+data.location+"==boomchaoshi="+data.boomchaoshi);
		EnableTimer();
		// StopAllCoroutines halts every coroutine on this component, including capture animations
		// in progress. It runs before anything below starts a coroutine, so later calls are not
		// affected.
		if(data.boomchaoshi==0)
		{
			StopAllCoroutines();
		}
		int location=System.Convert.ToInt32(data.location);
        // GetComponentsInChildren also returns DMShouPai's own Transform, so Length-1 equals the
        // number of active descendants. For example, with eight hand cards Length is 9, and
        // Dmcard8, Dmcard7 and Dmcard6 are looked up.
        Transform[] t=DMShouPai.GetComponentsInChildren<Transform>();
        int dmIndex=t.Length-1;
        int dmIndexlast=t.Length-2;
        int dmIndexlaster=t.Length-3;
        Debug.Log("=======jjj kkk lll====="+dmIndex+"==="+dmIndexlast+"==="+dmIndexlaster);
		GameObject dmndub5=FindChild(DMShouPai,"Dmcard"+ dmIndex);
		 GameObject dmndub4=FindChild(DMShouPai,"Dmcard"+ dmIndexlast);
		 GameObject dmndub3=FindChild(DMShouPai,"Dmcard"+ dmIndexlaster);
		 // The other-side branch is taken when the current player is not at ZhuangIndex.
		 if((byte)GlobalClass.CurrentPlayer.DeskIndex!=ZhuangIndex)
		 {
		 	Debug.Log("======otherplayer chupai=========");
             GameObject Ydmndub5=Instantiate(AssetsLoader.HTRes.prefab["Dmoutcard"] as GameObject) as GameObject; 
             GameObject Ydmndub4=Instantiate(AssetsLoader.HTRes.prefab["Dmoutcard"] as GameObject) as GameObject; 
             GameObject Ydmndub3=Instantiate(AssetsLoader.HTRes.prefab["Dmoutcard"] as GameObject) as GameObject; 
             Ydmndub5.transform.parent=CommonCard.transform;
             Ydmndub4.transform.parent=CommonCard.transform;
             Ydmndub3.transform.parent=CommonCard.transform;
             // The clones copy the hand cards' scale and x/y position with z fixed at -0.9, so
             // they appear where the hand cards were.
             Ydmndub5.transform.localScale=dmndub5.transform.localScale;
             Ydmndub4.transform.localScale=dmndub4.transform.localScale;
             Ydmndub3.transform.localScale=dmndub3.transform.localScale;
             Ydmndub5.transform.localPosition=new Vector3(dmndub5.transform.localPosition.x,dmndub5.transform.localPosition.y,-0.9f);
             Ydmndub4.transform.localPosition=new Vector3(dmndub4.transform.localPosition.x,dmndub4.transform.localPosition.y,-0.9f);
             Ydmndub3.transform.localPosition=new Vector3(dmndub3.transform.localPosition.x,dmndub3.transform.localPosition.y,-0.9f);
             Ydmndub5.GetComponent<CardDataValue>().Data=new YBHTCard(data.cardindex1);
             Ydmndub4.GetComponent<CardDataValue>().Data=new YBHTCard(data.cardindex2);
             Ydmndub3.GetComponent<CardDataValue>().Data=new YBHTCard(data.cardindex3);
             YBHTCardStructure.DrawBigCard(Ydmndub5,Ydmndub5.GetComponent<CardDataValue>().Data,false);
             YBHTCardStructure.DrawBigCard(Ydmndub4,Ydmndub4.GetComponent<CardDataValue>().Data,false);
             YBHTCardStructure.DrawBigCard(Ydmndub3,Ydmndub3.GetComponent<CardDataValue>().Data,false);
		 	// Only the last hand card object is destroyed here, and the other two remain under
		 	// DMShouPai.
		 	NGUITools.Destroy(dmndub5);
		 	Ydmndub5.name="DMcard"+"11";
		 	Ydmndub4.name="DMcard"+"12";
		 	Ydmndub3.name="DMcard"+"13";
		 	Debug.Log("======GgpList[n].Length==="+GgpList[location].Length+"===nnnnn==="+location);

		 	// location is zero-based while plane names start at 1, so location 0 targets Plane1 in
		 	// each of the three CommonCard columns.
		 	Ydmndub5.GetComponent<TweenTransform>().to=FindChild(CommonCard1,"Plane"+(location+1)).transform;
		 	Ydmndub4.GetComponent<TweenTransform>().to=FindChild(CommonCard2,"Plane"+(location+1)).transform;
		 	Ydmndub3.GetComponent<TweenTransform>().to=FindChild(CommonCard3,"Plane"+(location+1)).transform;
		 	// Appends each card level followed by a comma to the column's record. For example,
		 	// three cards of level 5 add "5,5,5,".
		 	GgpList[location]+=Ydmndub5.GetComponent<CardDataValue>().Data.Level.ToString()+",";
		 	GgpList[location]+=Ydmndub4.GetComponent<CardDataValue>().Data.Level.ToString()+",";
		 	GgpList[location]+=Ydmndub3.GetComponent<CardDataValue>().Data.Level.ToString()+",";
		 	// setHuaTusound 0 picks a plain clip and 1 picks a "_labi" clip. The clip index comes
		 	// from truncating a random float between 0 and 2, and other setting values keep the
		 	// previous clip.
		 	if(setHuaTusound==0)
		 	{
				Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["OPP_BOMB"+(int)UnityEngine.Random.Range(0f,2f)] as AudioClip;
			}
			if(setHuaTusound==1)
			{
				  Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["OPP_BOMB"+(int)UnityEngine.Random.Range(0f,2f)+"_labi"] as AudioClip;
			}
			  Sound.GetComponent<UIPlaySound>().Play();
			
		 }
		 else
		 {
		 	 if(setHuaTusound==0)
		 	{
				Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["BOMB"+(int)UnityEngine.Random.Range(0f,3f)] as AudioClip;
			}
			if(setHuaTusound==1)
			{
				  Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["BOMB"+(int)UnityEngine.Random.Range(0f,2f)+"_labi"] as AudioClip;
			}
			  Sound.GetComponent<UIPlaySound>().Play();
		 	// On timeout (boomchaoshi 1) the first hand card whose level equals cardindex1 is
		 	// selected through SelectShouPai.
		 	if(data.boomchaoshi==1)
		 	{
		 		Transform[] go=MyShouPai.GetComponentsInChildren<Transform>();
				// Starts at 1 to skip MyShouPai's own Transform, which GetComponentsInChildren
				// returns first.
				for(int i=1;i<go.Length;i++)
				{
					if( go[i].gameObject.GetComponent<CardDataValue>().Data.Level==System.Convert.ToInt32(data.cardindex1))
					{
						
		        			SelectShouPai(go[i].gameObject);
						Debug.Log("=====炸弹超时炸弹超时炸弹超时炸弹超时炸弹超时炸弹超时======");
						break;
					}
				}
		 	}
		 }
		// The bomb effect sound plays for both sides and follows the same isOpenSound rule as the
		// capture sound.
		if(isOpenSound==0)
		{
			  Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["boom"] as AudioClip;
		}
		if(isOpenSound==1)
		{
			  Sound_Texiao.GetComponent<UIPlaySound>().audioClip =null;
		}
		  Sound_Texiao.GetComponent<UIPlaySound>().Play();
	}
	/// <summary>
	/// Handles a card grab. A robbed card that appears in misCardlsit raises isRobRenWuCard. For
	/// the other side, its played card is cloned, flown to the first free DM pi slot and written
	/// into the capture area after 1.5 seconds; the local side instead selects the matching hand
	/// card on timeout. Both sides then start the grab, timer and flip follow-up coroutines.
	/// </summary>
	public void LUCKY(object message)
	{
		YBHTDataClass.LUCKY data=DataParse.AnalysisData<YBHTDataClass.LUCKY>((byte[])message);
		Debug.Log("==LY.cardInde="+data.cardIndex+"=LY.robbedCardIndex=="+data.robbedCardIndex+"==LY.handCardIndex="+data.handCardIndex+"==LY.robPlayerIndex="+data.robPlayerIndex+"=LY.robbedPlayerIndex=="+data.robbedPlayerIndex+"==chaoshispecel=="+data.chaoshispecel);
		EnableTimer();
		// As in SHOW_BOMB, coroutines are stopped only when chaoshispecel is 0, and before the new
		// ones below are started.
		if(data.chaoshispecel==0)
		{
			StopAllCoroutines();
		}
		// This only ever sets the flag to true; it is not reset here when the card is absent.
		if(misCardlsit!=null)
		{
			for(int i=0;i<misCardlsit.Count;i++)
			{
				if(misCardlsit[i]==data.robbedCardIndex)
				{
					isRobRenWuCard=true;
				}
			}
		}
        // Length-1 skips DMShouPai's own Transform and names the last hand card. For example,
        // Length 6 gives Dmcard5.
        Transform[] t=DMShouPai.GetComponentsInChildren<Transform>();
        int dmIndex=t.Length-1;
		GameObject dmndub5=FindChild(DMShouPai,"Dmcard"+ dmIndex);
		Debug.Log("==LUCKY====(byte)GlobalClass.CurrentPlayer.DeskIndex ==="+(byte)GlobalClass.CurrentPlayer.DeskIndex);
		 if((byte)GlobalClass.CurrentPlayer.DeskIndex!=ZhuangIndex)
		 {
		 	Debug.Log("==LUCKY====otherplayer LUCKY=========");
             GameObject Ydmndub5=Instantiate(AssetsLoader.HTRes.prefab["Dmoutcard"] as GameObject) as GameObject; 
             Ydmndub5.transform.parent=CommonCard.transform;
             Ydmndub5.transform.localScale=dmndub5.transform.localScale;
             Ydmndub5.transform.localPosition=new Vector3(dmndub5.transform.localPosition.x,dmndub5.transform.localPosition.y,-0.9f);
             Ydmndub5.GetComponent<CardDataValue>().Data=new YBHTCard(data.cardIndex);
             YBHTCardStructure.DrawBigCard(Ydmndub5,Ydmndub5.GetComponent<CardDataValue>().Data,false);
             NGUITools.Destroy(dmndub5);
             Ydmndub5.name="DMcard"+"11";
             byte dmndub5level=System.Convert.ToByte(Ydmndub5.GetComponent<CardDataValue>().Data.Level);
             // The tween target is the first free DM pi slot from 1 to 24. If none is free, the
             // prefab's target stays.
             for(int i=1;i<25;i++)
             {
             	if(!FindChild(DMChiCard_pi,"DMChiCard_pi"+i).GetComponent<Renderer>().enabled)
            	{
             		Ydmndub5.GetComponent<TweenTransform>().to=FindChild(DMChiCard_pi,"DMChiCard_pi"+i).transform;
             		break;
             	}
             }
             // The clone is destroyed at the same moment, 1.5 seconds later, when showchicard
             // places the card into its slot.
             StartCoroutine(delayDestoryspecard(Ydmndub5,1.5f));
		    // Passing ZhuangIndex while the current player is not at ZhuangIndex makes showchicard
		    // choose the DM slots.
		    StartCoroutine(showchicard(dmndub5level,1.5f,ZhuangIndex));
		    StartCoroutine(delayqiangpiOther(data.robbedCardIndex));
		    StartCoroutine(delayseptimecount(5f,5f,1));
		 }
		 else
		 {
		 	// On timeout (chaoshispecel 1) the first hand card whose level equals cardIndex is
		 	// selected through SelectShouPaiChaoShi.
		 	if(data.chaoshispecel==1)
		 	{
				Transform[] go222=MyShouPai.GetComponentsInChildren<Transform>();
				for(int i=1;i<go222.Length;i++)
				{
					if( go222[i].gameObject.GetComponent<CardDataValue>().Data.Level==data.cardIndex)
					{
		        			SelectShouPaiChaoShi(go222[i].gameObject);
						break;
					}
				}
		 	}
		    StartCoroutine(delayqiangpi(data.robbedCardIndex));
			StartCoroutine(delayseptimecount(5f,5f,0));
		 }
		 	
		   // Runs for both sides after either branch, using the hand card index from the message.
		   StartCoroutine(delayspecelcardfanpai(data.handCardIndex));
	}

}
