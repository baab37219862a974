/*
 * Shows up to four cards at DM pile slots, aims each one's TweenTransform at a MyChiCard_pi slot,
 * then lowers the DM pile counter and plays a sound. The coroutine reads the counter label once at
 * the start. It builds one "huangcard" clone per card at the DM slot named by the matching
 * location byte, points the clone at the highest-numbered visible MyChiCard_pi slot, and draws the
 * card face. After 0.4 seconds it destroys the clones and only then rewrites the counter, adjusts
 * gendiguangpoint_DM and plays the clip on Sound_Texiao. Card lists with zero or more than four
 * entries skip the cards and the counter update but still play the sound.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public partial class YBHT_Main:GameParent
{
	/// <summary>
	/// boompilist holds one card byte per card, and boompilocation holds the zero-based DM slot
	/// index for each card. boompilocation needs at least as many entries as boompilist, since each
	/// branch indexes both lists at the same positions. Counts of 1 to 4 each have their own
	/// branch.
	/// </summary>
	IEnumerator delayqiangpiboom(List<byte> boompilist,List<byte> boompilocation){
		// Yields once, so the rest of the body runs on a later frame than the one that started the
		// coroutine.
		yield return new WaitForSeconds(0);
		string s = string.Empty;

		// The counter text is captured before the 0.4 second wait. If DM_pi_count is inactive, s
		// stays empty and every branch skips the counter and gendiguangpoint_DM update.
		if(DM_pi_count.activeInHierarchy)
		{
			s = DM_pi_count.GetComponentInChildren<UILabel>().text;
		}
		
		if(boompilist.Count == 1)
		{
			// Slot children are numbered from 1, so location byte 0 maps to child "DMChiCard_pi1".
			int u = Convert.ToInt32(boompilocation[0])+1;
			GameObject obd = null;
			GameObject qiangpiob = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
			qiangpiob.transform.parent = DMChiCard_pi.transform;
			qiangpiob.transform.localScale = new Vector3(4.7f,1,7.4f);
			// The clone takes the x and y of the chosen DM slot and z -0.9, all in DMChiCard_pi's
			// local space, so it sits over that slot with a z offset.
			qiangpiob.transform.localPosition = new Vector3(FindChild(DMChiCard_pi,"DMChiCard_pi"+u).transform.localPosition.x,FindChild(DMChiCard_pi,"DMChiCard_pi"+u).transform.localPosition.y,-0.9f);
			// Scans MyChiCard_pi24 down to MyChiCard_pi1 and stops at the first slot whose
			// renderer is enabled, so the tween target is the highest-numbered visible slot. For
			// example, if slots 1 to 5 are visible, the target is slot 5.
			for(int i =24;i>0;i--)
			{
					 		if(FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)
							{
								
								obd = FindChild(MyChiCard_pi,"MyChiCard_pi"+i);

								qiangpiob.GetComponent<TweenTransform>().to =FindChild(MyChiCard_pi,"MyChiCard_pi"+i).transform;
								 		break;
							}
			}
			// Card data and face come from the same byte. DrawBigCard is called again after the
			// target fallback with the same arguments.
			qiangpiob.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[0]);
			YBHTCardStructure.DrawBigCard(qiangpiob,new YBHTCard(boompilist[0]),false);
			// When no slot from 1 to 24 has its renderer enabled, the scan leaves the target null
			// and slot 1 is used instead.
			if(qiangpiob.GetComponent<TweenTransform>().to == null)
			{

			qiangpiob.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi,"MyChiCard_pi"+1).transform;
				UnityEngine.Debug.Log("==========抢牌(皮).最多能抢4张皮.============qiangpiob.GetComponent<TweenTransform>().to == null===================");
			}
			YBHTCardStructure.DrawBigCard(qiangpiob,new YBHTCard(boompilist[0]),false);
			// The clone stays up for 0.4 seconds before it is destroyed, and the counter update
			// below also waits for this.
			yield return new WaitForSeconds(0.4f);
			NGUITools.Destroy(qiangpiob);
			if(qiangpiob.activeInHierarchy)
			{
				NGUITools.Destroy (qiangpiob);
				UnityEngine.Debug.Log("===抢牌(皮)==抢牌(皮)====抢牌(皮)===");
			}
			if(s!=string.Empty)
			{
			 	// s must parse as an integer. The label only changes when the value is at least 1;
			 	// for example, "7" becomes "6".
			 	if(Convert.ToInt32(s) - 1 >=0)
				{
					DM_pi_count.GetComponentInChildren<UILabel>().text = (Convert.ToInt32(s) - 1).ToString();
					// gendiguangpoint_DM drops by one only when it is positive and the counter
					// read was 10 or more (s - 10 + 1 > 0). For example, s "12" decrements it and
					// s "5" leaves it alone. The next line keeps it from going below zero.
					if(gendiguangpoint_DM >0 && Convert.ToInt32(s) - 10 + 1 > 0)gendiguangpoint_DM --;
					if(gendiguangpoint_DM <0)gendiguangpoint_DM =0;
					// refreshcountAni runs on DM_pi_count after its new text has been set.
					refreshcountAni(DM_pi_count);
				}
			}
		}else if(boompilist.Count == 2)
		{
			// Same steps as the one-card branch, done twice. Clone n uses boompilist[n] for its
			// face and boompilocation[n] for its DM slot.
			GameObject obd = null;
			GameObject obd2 = null;
			int u = Convert.ToInt32(boompilocation[0])+1;
			int u2 = Convert.ToInt32(boompilocation[1])+1;
			GameObject qiangpiob = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
			GameObject qiangpiob2 = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
			qiangpiob.transform.parent = DMChiCard_pi.transform;
			qiangpiob2.transform.parent = DMChiCard_pi.transform;
			qiangpiob.transform.localScale = new Vector3(4.7f,1,7.4f);
			qiangpiob2.transform.localScale =new Vector3(4.7f,1,7.4f);
			qiangpiob.transform.localPosition = new Vector3(FindChild(DMChiCard_pi,"DMChiCard_pi"+u).transform.localPosition.x,FindChild(DMChiCard_pi,"DMChiCard_pi"+u).transform.localPosition.y,-0.9f);
			qiangpiob2.transform.localPosition = new Vector3(FindChild(DMChiCard_pi,"DMChiCard_pi"+u2).transform.localPosition.x,FindChild(DMChiCard_pi,"DMChiCard_pi"+u2).transform.localPosition.y,-0.9f);
			
			for(int i =24;i>0;i--)
			{
				 		if(FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)
						{
							
							obd = FindChild(MyChiCard_pi,"MyChiCard_pi"+i);
							qiangpiob.GetComponent<TweenTransform>().to =FindChild(MyChiCard_pi,"MyChiCard_pi"+i).transform;
							 		break;
						}
			}//找第一张能动的牌
			// This scan is the same as the one above, so both clones get the same target slot.
			// obd2 holds the slot one above the one found; for example, it is slot 6 when slot 5
			// is the highest visible.
			for(int i=24;i>0;i--)
			{
					 		if(FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)
							{
								
								obd2 = FindChild(MyChiCard_pi,"MyChiCard_pi"+(i+1));
								qiangpiob2.GetComponent<TweenTransform>().to =FindChild(MyChiCard_pi,"MyChiCard_pi"+i).transform;
								break;
							}
			}
			if(qiangpiob.GetComponent<TweenTransform>().to == null)
			{

			qiangpiob.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi,"MyChiCard_pi"+1).transform;
			}
			// Fallbacks differ per clone: when nothing is visible, the second clone targets slot 2
			// instead of slot 1.
			if(qiangpiob2.GetComponent<TweenTransform>().to == null)
			{

				qiangpiob2.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi,"MyChiCard_pi"+2).transform;
			}

			qiangpiob.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[0]);
			YBHTCardStructure.DrawBigCard(qiangpiob,qiangpiob.GetComponent<CardDataValue>().Data,false);

			qiangpiob2.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[1]);
			YBHTCardStructure.DrawBigCard(qiangpiob2,qiangpiob2.GetComponent<CardDataValue>().Data,false);
			yield return new WaitForSeconds(0.4f);
			NGUITools.Destroy(qiangpiob);
			NGUITools.Destroy(qiangpiob2);
			
			
			if(s!=string.Empty)
			{
			 	if(Convert.ToInt32(s) - 1 >=0)
				{
					// The text is set to the count read minus the number of cards; for example,
					// "5" becomes "3".
					DM_pi_count.GetComponentInChildren<UILabel>().text = (Convert.ToInt32(s) - 2).ToString();
					// Here gendiguangpoint_DM drops by the card count whenever it is positive,
					// with no threshold on the counter. A value of 1 minus 2 gives -1, and the
					// next line clamps it to 0.
					if(gendiguangpoint_DM >0)
					gendiguangpoint_DM -= 2;
					if(gendiguangpoint_DM <0)gendiguangpoint_DM =0;
					refreshcountAni(DM_pi_count);
				}
			}
		}else if(boompilist.Count == 3)
		{
			// The three-card branch repeats the pattern with three clones, fallbacks to slots 1, 2
			// and 3, and a counter drop of 3.
			GameObject obd = null;
			GameObject obd2 = null;
			GameObject obd3 = null;
			int u = Convert.ToInt32(boompilocation[0])+1;
			int u2 = Convert.ToInt32(boompilocation[1])+1;
			int u3 = Convert.ToInt32(boompilocation[2])+1;
			GameObject qiangpiob = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
			GameObject qiangpiob2 = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
			GameObject qiangpiob3 = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
			qiangpiob.transform.parent = DMChiCard_pi.transform;
			qiangpiob2.transform.parent = DMChiCard_pi.transform;
			qiangpiob3.transform.parent = DMChiCard_pi.transform;
			qiangpiob.transform.localScale = new Vector3(4.7f,1,7.4f);
			qiangpiob2.transform.localScale = new Vector3(4.7f,1,7.4f);
			qiangpiob3.transform.localScale = new Vector3(4.7f,1,7.4f);
			qiangpiob.transform.localPosition = new Vector3(FindChild(DMChiCard_pi,"DMChiCard_pi"+u).transform.localPosition.x,FindChild(DMChiCard_pi,"DMChiCard_pi"+u).transform.localPosition.y,-0.9f);
			qiangpiob2.transform.localPosition = new Vector3(FindChild(DMChiCard_pi,"DMChiCard_pi"+u2).transform.localPosition.x,FindChild(DMChiCard_pi,"DMChiCard_pi"+u2).transform.localPosition.y,-0.9f);
			qiangpiob3.transform.localPosition = new Vector3(FindChild(DMChiCard_pi,"DMChiCard_pi"+u3).transform.localPosition.x,FindChild(DMChiCard_pi,"DMChiCard_pi"+u3).transform.localPosition.y,-0.9f);
			for(int i =24;i>0;i--)
			{
				 		if(FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)
						{
							
							obd = FindChild(MyChiCard_pi,"MyChiCard_pi"+i);

							qiangpiob.GetComponent<TweenTransform>().to =FindChild(MyChiCard_pi,"MyChiCard_pi"+i).transform;
							 		break;
						}
			}//找第一张能动的牌
			for(int i=24;i>0;i--)
			{
					 		if(FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)
							{
								
								obd2 = FindChild(MyChiCard_pi,"MyChiCard_pi"+(i+1));

								qiangpiob2.GetComponent<TweenTransform>().to =FindChild(MyChiCard_pi,"MyChiCard_pi"+i).transform;
								break;
							}
			}
			// obd3 is the slot two above the highest visible one. All three scans pick the same
			// target, because nothing changes renderer state between them.
			for(int i=24;i>0;i--)
			{
					 		if(FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)
							{
								
								obd3 = FindChild(MyChiCard_pi,"MyChiCard_pi"+(i+2));

								qiangpiob3.GetComponent<TweenTransform>().to =FindChild(MyChiCard_pi,"MyChiCard_pi"+i).transform;
								break;
							}
			}
			if(qiangpiob.GetComponent<TweenTransform>().to == null)
			{

			qiangpiob.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi,"MyChiCard_pi"+1).transform;
			}
			if(qiangpiob2.GetComponent<TweenTransform>().to == null)
			{

				qiangpiob2.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi,"MyChiCard_pi"+2).transform;
			}
			if(qiangpiob3.GetComponent<TweenTransform>().to == null)
			{

				qiangpiob3.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi,"MyChiCard_pi"+3).transform;
			}
			qiangpiob.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[0]);
			YBHTCardStructure.DrawBigCard(qiangpiob,qiangpiob.GetComponent<CardDataValue>().Data,false);

			qiangpiob2.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[1]);
			YBHTCardStructure.DrawBigCard(qiangpiob2,qiangpiob2.GetComponent<CardDataValue>().Data,false);
		  
			qiangpiob3.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[2]);
			YBHTCardStructure.DrawBigCard(qiangpiob3,qiangpiob3.GetComponent<CardDataValue>().Data,false);
			yield return new WaitForSeconds(0.4f);
			NGUITools.Destroy(qiangpiob);
			NGUITools.Destroy(qiangpiob2);
			NGUITools.Destroy(qiangpiob3);

			if(s!=string.Empty)
			{
			 	if(Convert.ToInt32(s) - 1 >=0)
				{
					// For example, counter "9" becomes "6", and gendiguangpoint_DM 2 becomes -1
					// and is then set to 0.
					DM_pi_count.GetComponentInChildren<UILabel>().text = (Convert.ToInt32(s)-3).ToString();
				if(gendiguangpoint_DM >0)
					gendiguangpoint_DM -= 3;
					if(gendiguangpoint_DM <0)gendiguangpoint_DM =0;
					refreshcountAni(DM_pi_count);
				}
			}
		}else if(boompilist.Count==4)
		{
			// The four-card branch uses four clones, fallbacks to slots 1 to 4, and a counter drop
			// of 4.
			GameObject obd = null;
			GameObject obd2 = null;
			GameObject obd3 = null;
			GameObject obd4 = null;
			int u = Convert.ToInt32(boompilocation[0])+1;
			int u2 = Convert.ToInt32(boompilocation[1])+1;
			int u3 = Convert.ToInt32(boompilocation[2])+1;
			int u4 = Convert.ToInt32(boompilocation[3])+1;
			GameObject qiangpiob = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
			GameObject qiangpiob2 = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
			GameObject qiangpiob3 = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
			GameObject qiangpiob4 = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
			qiangpiob.transform.parent = DMChiCard_pi.transform;
			qiangpiob2.transform.parent = DMChiCard_pi.transform;
			qiangpiob3.transform.parent = DMChiCard_pi.transform;
			qiangpiob4.transform.parent = DMChiCard_pi.transform;
			qiangpiob.transform.localScale = new Vector3(4.7f,1,7.4f);
			qiangpiob2.transform.localScale = new Vector3(4.7f,1,7.4f);
			qiangpiob3.transform.localScale = new Vector3(4.7f,1,7.4f);
			qiangpiob4.transform.localScale = new Vector3(4.7f,1,7.4f);
			qiangpiob.transform.localPosition = new Vector3(FindChild(DMChiCard_pi,"DMChiCard_pi"+u).transform.localPosition.x,FindChild(DMChiCard_pi,"DMChiCard_pi"+u).transform.localPosition.y,-0.9f);
			qiangpiob2.transform.localPosition = new Vector3(FindChild(DMChiCard_pi,"DMChiCard_pi"+u2).transform.localPosition.x,FindChild(DMChiCard_pi,"DMChiCard_pi"+u2).transform.localPosition.y,-0.9f);
			qiangpiob3.transform.localPosition = new Vector3(FindChild(DMChiCard_pi,"DMChiCard_pi"+u3).transform.localPosition.x,FindChild(DMChiCard_pi,"DMChiCard_pi"+u3).transform.localPosition.y,-0.9f);
			qiangpiob4.transform.localPosition = new Vector3(FindChild(DMChiCard_pi,"DMChiCard_pi"+u4).transform.localPosition.x,FindChild(DMChiCard_pi,"DMChiCard_pi"+u4).transform.localPosition.y,-0.9f);
		    for(int i=24;i>0;i--)
			{
				 		if(FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)
						{
							
							obd = FindChild(MyChiCard_pi,"MyChiCard_pi"+i);

							qiangpiob.GetComponent<TweenTransform>().to =FindChild(MyChiCard_pi,"MyChiCard_pi"+i).transform;
							 		break;
						}
			}//找第一张能动的牌
			for(int i=24;i>0;i--)
			{
					 		if(FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)
							{
								
								obd2 = FindChild(MyChiCard_pi,"MyChiCard_pi"+(i+1));

								qiangpiob2.GetComponent<TweenTransform>().to =FindChild(MyChiCard_pi,"MyChiCard_pi"+i).transform;
								break;
							}
			}
			for(int i=24;i>0;i--)
			{
					 		if(FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)
							{
								
								obd3 = FindChild(MyChiCard_pi,"MyChiCard_pi"+(i+2));
								
								qiangpiob3.GetComponent<TweenTransform>().to =FindChild(MyChiCard_pi,"MyChiCard_pi"+i).transform;
								break;
							}
			}
			for(int i=24;i>0;i--)
			{
					 		if(FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)
							{
								// obd4 is the slot three above the highest visible one found by
								// the same scan.
								obd4 = FindChild(MyChiCard_pi,"MyChiCard_pi"+(i+3));
								qiangpiob4.GetComponent<TweenTransform>().to =FindChild(MyChiCard_pi,"MyChiCard_pi"+i).transform;
								break;
							}
			}
			if(qiangpiob.GetComponent<TweenTransform>().to == null)
			{
				
				qiangpiob.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi,"MyChiCard_pi"+1).transform;
			}
			if(qiangpiob2.GetComponent<TweenTransform>().to == null)
			{
				
				qiangpiob2.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi,"MyChiCard_pi"+2).transform;
			}
			if(qiangpiob3.GetComponent<TweenTransform>().to == null)
			{
				
				qiangpiob3.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi,"MyChiCard_pi"+3).transform;
			}
			if(qiangpiob4.GetComponent<TweenTransform>().to == null)
			{
				
				qiangpiob4.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi,"MyChiCard_pi"+4).transform;
			}
			qiangpiob.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[0]);
			YBHTCardStructure.DrawBigCard(qiangpiob,qiangpiob.GetComponent<CardDataValue>().Data,false);

			qiangpiob2.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[1]);
			YBHTCardStructure.DrawBigCard(qiangpiob2,qiangpiob2.GetComponent<CardDataValue>().Data,false);

			qiangpiob3.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[2]);
			YBHTCardStructure.DrawBigCard(qiangpiob3,qiangpiob3.GetComponent<CardDataValue>().Data,false);
		  
			qiangpiob4.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[3]);
			YBHTCardStructure.DrawBigCard(qiangpiob4,qiangpiob4.GetComponent<CardDataValue>().Data,false);
			// After the wait, the first two clones are destroyed, then the obd2 slot is made
			// visible, then the other two clones are destroyed.
			yield return new WaitForSeconds(0.4f);
			NGUITools.Destroy(qiangpiob);
			NGUITools.Destroy(qiangpiob2);

			// obd2 is the MyChiCard_pi slot just above the highest visible one at scan time. If
			// FindChild returned it, enabling its renderer makes it the slot a later scan for the
			// highest visible slot will find first.
			if(obd2 != null) obd2.renderer.enabled = true;

			NGUITools.Destroy(qiangpiob3);
			NGUITools.Destroy(qiangpiob4);



			if(s!=string.Empty)
			{
			 	if(Convert.ToInt32(s) - 1 >=0)
				{
					// For example, counter "10" becomes "6", and gendiguangpoint_DM 3 becomes -1
					// and is clamped to 0.
					DM_pi_count.GetComponentInChildren<UILabel>().text = (Convert.ToInt32(s)- 4).ToString();
				if(gendiguangpoint_DM >0)		gendiguangpoint_DM -= 4;
				if(gendiguangpoint_DM <0)gendiguangpoint_DM =0;
					refreshcountAni(DM_pi_count);
				}
			}
		}

		// isOpenSound 0 selects the "chicard" clip from the loaded sound table, and 1 clears the
		// clip. Any other value leaves whatever clip the component already had.
		if(isOpenSound ==0)
		{
			Sound_Texiao.GetComponent<UIPlaySound>().audioClip  = AssetsLoader.HTRes.sound["chicard"] as AudioClip;
		}
		if(isOpenSound ==1)
		{
			Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
		}

		// Play runs in every case, including card counts outside 1 to 4 and a cleared clip.
		Sound_Texiao.GetComponent<UIPlaySound>().Play();

	}
}
