/*
 * Redraws both players' captured-card groups from ';'-separated card strings, animates the count
 * labels next to them, and handles the go and shake server messages. The redraw coroutine picks
 * which on-screen group (the "My" or "DM" side) each string fills by comparing the local desk
 * index with the acting player, then removes the rendered cards under the common-card position.
 * The GO handler offers the banker a yes/no choice on a 10-second countdown and sends the answer,
 * while GO_RESULT shows the resulting go count, plays voice and effect clips and, for one go, runs
 * a tween that spawns and later destroys a prefab. SHAKE records the shaking player's flag and
 * suit, bumps that side's counter and, for the opponent, briefly shows the three cards.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;



public partial class YBHT_Main : GameParent {
	

	/// <summary>
	/// Coroutine that waits 0.9 s and then rebuilds every captured-card group. Each group follows
	/// the same four steps: parse the string into cards, hide all slot renderers of the group,
	/// enable one slot per parsed card, and then hand the whole card array to DrawPiPai.
	/// </summary>
	IEnumerator delayrefreshpiqu(  string  picardString , string  dmpicardString , byte  playerIndex , string  guangcaidstring , string  dicardstring , string  gencardstring  , string  dmguangcardstring , string  dmgencardstring , string  dmdicardstring)
	{
		
		
		yield return new WaitForSeconds(0.9f);

		// The branch taken depends on whether the local seat is the acting player. When it is, the
		// plain strings fill the "My" groups and the dm strings fill the "DM" groups. Otherwise
		// the two pi strings swap sides, the plain guang/di/gen strings go to the "DM" groups, and
		// the three dm strings other than dmpicardString are not read.
		if((byte)GlobalClass.CurrentPlayer.DeskIndex == playerIndex)
		{
			
			if(picardString.Length > 0)
			{
				// The array is fixed at 29 entries. Only the first fpggp.Count entries are filled;
				// the rest stay null when passed to DrawPiPai.
				YBHTCard[] card1 = new YBHTCard[29];  
				List<byte> fpggp = new List<byte>();
				string[] Ggp = picardString.Split(';');
				// Each string is expected to end with ';', so the last split element is empty and
				// is skipped. For example, "3;7;12;" splits into four parts and yields the bytes
				// 3, 7 and 12. Convert.ToByte throws on a non-numeric token or on a value above
				// 255.
				for (int i = 0; i < Ggp.Length-1; i++)
				{
					fpggp.Add(Convert.ToByte(Ggp[i]));
				}
				
				for (int i = 0; i < fpggp.Count; i++)
				{
					card1[i] = new YBHTCard(fpggp[i]);
					
				}
				
				// All 24 named slots are hidden first, so slots left over from a longer previous
				// pile do not stay visible.
				for (int i = 1; i < 25; i++) {
					
					if (FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)			
					{
						FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled = false;
					}
					
				}

				// The slots are 1-based. With "3;7;12;", Ggp.Length is 4, so slots 1, 2 and 3 are
				// shown: one per card.
				for (int i = 1; i < Ggp.Length; i++) {
					
						FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled = true;
						
				}
				DrawPiPai(MyChiCard_pi, card1);
			}
			
			
			if(guangcaidstring.Length > 0)
			{
				YBHTCard[] cardguang = new YBHTCard[20]; 
				List<byte> cardguanglist = new List<byte>();
				string[] guangstrarray  = guangcaidstring.Split(';');
				Debug.Log("========guangstrarray.Length="+guangstrarray.Length);
				// Same parse as the pi group, with extra logging of each token and card.
				for(int i=0; i < guangstrarray.Length-1; i++)
				{
					cardguanglist.Add(Convert.ToByte(guangstrarray[i]));
					Debug.Log("===刷新吃牌区的牌====="+"guangstrarray========"+guangstrarray[i]);
				}

				for(int i=0; i < cardguanglist.Count; i++)
				{
					cardguang[i] = new YBHTCard(cardguanglist[i]);
					Debug.Log("====== 刷新吃牌区的牌======"+"carddilist==="+cardguang[i].ToString()+"====="+"cardguanglist.Count)=="+ cardguanglist.Count);
				}

				// This group has five slots, and the enable loop below caps at five. A string with
				// more than five cards still parses into the 20-entry array, but only slots 1–5
				// become visible.
				for (int i = 1; i < 6; i++) {
					
					if (FindChild(MyChiCard_guang,"MyChiCard_guang"+i).renderer.enabled)			
					{
						FindChild(MyChiCard_guang,"MyChiCard_guang"+i).renderer.enabled = false;
					}
					
				}

				for (int i = 1; i < guangstrarray.Length; i++) {
					if(i <= 5)
					{
						FindChild(MyChiCard_guang,"MyChiCard_guang"+i).renderer.enabled = true;
					}
					
				}
				DrawPiPai(MyChiCard_guang, cardguang);
			}
			
			if(dicardstring.Length > 0)
			{
				// Di groups use an 11-entry card array and hide slots 1–10; gen groups use a
				// 10-entry array and hide slots 1–9.
				YBHTCard[] carddi = new YBHTCard[11]; 
				List<byte> carddilist = new List<byte>();
				string[] distrarray  = dicardstring.Split(';');
				for(int i=0; i < distrarray.Length-1; i++)
				{
					carddilist.Add(Convert.ToByte(distrarray[i]));
				}
				
				for(int i=0; i < carddilist.Count; i++)
				{
					carddi[i] = new YBHTCard(carddilist[i]);
				}
				
				for (int i = 1; i < 11; i++) {
					
					if (FindChild(MyChiCard_di,"MyChiCard_di"+i).renderer.enabled)			
					{
						FindChild(MyChiCard_di,"MyChiCard_di"+i).renderer.enabled = false;
					}
					
				}
				
				for (int i = 1; i < distrarray.Length; i++) {
					
					FindChild(MyChiCard_di,"MyChiCard_di"+i).renderer.enabled = true;
					
				}
				DrawPiPai(MyChiCard_di, carddi);
			}
			
			
			if(gencardstring.Length > 0)
			{
				YBHTCard[] cardgen = new YBHTCard[10]; 
				List<byte> cardgenlist = new List<byte>();
				string[] genstrarray  = gencardstring.Split(';');
				for(int i=0; i < genstrarray.Length-1; i++)
				{
					cardgenlist.Add(Convert.ToByte(genstrarray[i]));
				}
				
				for(int i=0; i < cardgenlist.Count; i++)
				{
					cardgen[i] = new YBHTCard(cardgenlist[i]);
				}
				
				for (int i = 1; i < 10; i++) {
					
					if (FindChild(MyChiCard_gen,"MyChiCard_gen"+i).renderer.enabled)			
					{
						FindChild(MyChiCard_gen,"MyChiCard_gen"+i).renderer.enabled = false;
					}
					
				}
				
				for (int i = 1; i < genstrarray.Length; i++) {
						
						FindChild(MyChiCard_gen,"MyChiCard_gen"+i).renderer.enabled = true;
						
				}
				DrawPiPai(MyChiCard_gen, cardgen);
			}
			
			
			
			// The dm strings are used only in this local-player branch, where they fill the
			// opponent's "DM" groups.
			if(dmguangcardstring.Length > 0)
			{
				YBHTCard[] cardguang = new YBHTCard[20]; 
				List<byte> cardguanglist = new List<byte>();
				string[] guangstrarray  = dmguangcardstring.Split(';');
				for(int i=0; i < guangstrarray.Length-1; i++)
				{
					cardguanglist.Add(Convert.ToByte(guangstrarray[i]));
				}
				
				for(int i=0; i < cardguanglist.Count; i++)
				{
					cardguang[i] = new YBHTCard(cardguanglist[i]);
				}
				
				for (int i = 1; i < 6; i++) {
					
					if (FindChild(DMChiCard_guang,"DMChiCard_guang"+i).renderer.enabled)			
					{
						FindChild(DMChiCard_guang,"DMChiCard_guang"+i).renderer.enabled = false;
					}
					
				}
				
				for (int i = 1; i < guangstrarray.Length; i++) {
					if(i <= 5)
					{
						FindChild(DMChiCard_guang,"DMChiCard_guang"+i).renderer.enabled = true;
					}
					
				}
				DrawPiPai(DMChiCard_guang, cardguang);
			}
			
			
			if(dmgencardstring.Length > 0)
			{
				YBHTCard[] cardgen = new YBHTCard[10]; 
				List<byte> cardgenlist = new List<byte>();
				string[] genstrarray  = dmgencardstring.Split(';');
				for(int i=0; i < genstrarray.Length-1; i++)
				{
					cardgenlist.Add(Convert.ToByte(genstrarray[i]));
				}
				
				for(int i=0; i < cardgenlist.Count; i++)
				{
					cardgen[i] = new YBHTCard(cardgenlist[i]);
				}
				
				for (int i = 1; i < 10; i++) {
					
					if (FindChild(DMChiCard_gen,"DMChiCard_gen"+i).renderer.enabled)			
					{
						FindChild(DMChiCard_gen,"DMChiCard_gen"+i).renderer.enabled = false;
					}
					
				}
				
				for (int i = 1; i < genstrarray.Length; i++) {
					
					FindChild(DMChiCard_gen,"DMChiCard_gen"+i).renderer.enabled = true;
					
				}
				
				DrawPiPai(DMChiCard_gen, cardgen);
			}
			
			
			if(dmdicardstring.Length > 0)
			{
				YBHTCard[] carddi = new YBHTCard[11]; 
				List<byte> carddilist = new List<byte>();
				string[] distrarray  = dmdicardstring.Split(';');
				for(int i=0; i < distrarray.Length-1; i++)
				{
					carddilist.Add(Convert.ToByte(distrarray[i]));
				}
				
				for(int i=0; i < carddilist.Count; i++)
				{
					carddi[i] = new YBHTCard(carddilist[i]);
					
				}
				
				for (int i = 1; i < 11; i++) {
					
					if (FindChild(DMChiCard_di,"DMChiCard_di"+i).renderer.enabled)			
					{
						FindChild(DMChiCard_di,"DMChiCard_di"+i).renderer.enabled = false;
					}
					
				}
				
				for (int i = 1; i < distrarray.Length; i++) {

						FindChild(DMChiCard_di,"DMChiCard_di"+i).renderer.enabled = true;
						
				}
				
				DrawPiPai(DMChiCard_di, carddi);
			}
			
			
			
			
			// An empty pi string still has to clear its group, because the parse block above runs
			// only for non-empty input. This handles both sides in this branch.
			if(picardString.Length == 0)
			{
				for (int i = 1; i < 25; i++) {
					
					if (FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)			
					{
						FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled = false;
					}
					
				}
			}
			
			if(dmpicardString.Length == 0)
			{
				
				for (int i = 1; i < 25; i++) {
					
					if (FindChild(DMChiCard_pi,"DMChiCard_pi"+i).renderer.enabled)			
					{
						FindChild(DMChiCard_pi,"DMChiCard_pi"+i).renderer.enabled = false;
					}
					
				}
			}
			
			
			if(dmpicardString.Length > 0)
			{

				// The opponent's pi pile uses a 27-entry array, unlike the 29 entries used for the
				// local pile above.
				YBHTCard[] card = new YBHTCard[27];  

				List<byte> fpggp = new List<byte>();
				string[] Ggp = dmpicardString.Split(';');
				for (int i = 0; i < Ggp.Length-1; i++)
				{
					fpggp.Add(Convert.ToByte(Ggp[i]));
				}
				
				for (int i = 0; i < fpggp.Count; i++)
				{
					card[i] = new YBHTCard(fpggp[i]);
					
				}
				
				for (int i = 1; i < 25; i++) {
					
					if (FindChild(DMChiCard_pi,"DMChiCard_pi"+i).renderer.enabled)			
					{
						FindChild(DMChiCard_pi,"DMChiCard_pi"+i).renderer.enabled = false;
					}
					
				}
				
				for (int i = 1; i < Ggp.Length; i++) {
					FindChild(DMChiCard_pi,"DMChiCard_pi"+i).renderer.enabled = true;
					
				}
				DrawPiPai(DMChiCard_pi, card);
			}

			
		}else{
			
			
			// Here the acting player is the opponent, so dmpicardString is drawn into the local
			// "My" pi group and picardString into the "DM" pi group.
			if(dmpicardString.Length > 0)
			{

				YBHTCard[] card = new YBHTCard[27];  
				List<byte> fpggp = new List<byte>();
				string[] Ggp = dmpicardString.Split(';');
				for (int i = 0; i < Ggp.Length-1; i++)
				{
					fpggp.Add(Convert.ToByte(Ggp[i]));
				}
				
				for (int i = 0; i < fpggp.Count; i++)
				{
					card[i] = new YBHTCard(fpggp[i]);
					
				}
				
				for (int i = 1; i < 25; i++) {
					
					if (FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)			
					{
						FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled = false;
					}
					
				}
				
				for (int i = 1; i < Ggp.Length; i++) {
				
						FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled = true;
					
				}


				DrawPiPai(MyChiCard_pi, card);
				
			}
			
			// An empty dm pi string clears the local pi slots here, because of the swapped mapping
			// in this branch.
			if(dmpicardString.Length == 0)
			{
				for (int i = 1; i < 25; i++) {
					
					if (FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled)			
					{
						FindChild(MyChiCard_pi,"MyChiCard_pi"+i).renderer.enabled = false;
					}
					
				}
			}
			
			if(picardString.Length == 0)
			{
				
				for (int i = 1; i < 25; i++) {
					
					if (FindChild(DMChiCard_pi,"DMChiCard_pi"+i).renderer.enabled)			
					{
						FindChild(DMChiCard_pi,"DMChiCard_pi"+i).renderer.enabled = false;
					}
					
				}
			}
			
			
			if(picardString.Length > 0)
			{

				YBHTCard[] card = new YBHTCard[27];  

				List<byte> fpggp = new List<byte>();
				string[] Ggp = picardString.Split(';');
				for (int i = 0; i < Ggp.Length-1; i++)
				{
					fpggp.Add(Convert.ToByte(Ggp[i]));
				}
				
				for (int i = 0; i < fpggp.Count; i++)
				{
					card[i] = new YBHTCard(fpggp[i]);
					
				}
				
				for (int i = 1; i < 25; i++) {
					
					if (FindChild(DMChiCard_pi,"DMChiCard_pi"+i).renderer.enabled)			
					{
						FindChild(DMChiCard_pi,"DMChiCard_pi"+i).renderer.enabled = false;
					}
					
				}
				
				for (int i = 1; i < Ggp.Length; i++) {

						FindChild(DMChiCard_pi,"DMChiCard_pi"+i).renderer.enabled = true;
						
				}



				DrawPiPai(DMChiCard_pi, card);
				
			}
			
			
			
			// In this branch the plain guang/di/gen strings describe the acting opponent, so they
			// fill the "DM" groups.
			if(guangcaidstring.Length > 0)
			{


				YBHTCard[] cardguang = new YBHTCard[20]; 
				List<byte> cardguanglist = new List<byte>();
				string[] guangstrarray  = guangcaidstring.Split(';');
				for(int i=0; i < guangstrarray.Length-1; i++)
				{
					cardguanglist.Add(Convert.ToByte(guangstrarray[i]));
				}
				
				for(int i=0; i < cardguanglist.Count; i++)
				{
					cardguang[i] = new YBHTCard(cardguanglist[i]);
				}
				
				for (int i = 1; i < 6; i++) {
					
					if (FindChild(DMChiCard_guang,"DMChiCard_guang"+i).renderer.enabled)			
					{
						FindChild(DMChiCard_guang,"DMChiCard_guang"+i).renderer.enabled = false;
					}
					
				}
				
				for (int i = 1; i < guangstrarray.Length; i++) {
					if(i <= 5)
					{
						FindChild(DMChiCard_guang,"DMChiCard_guang"+i).renderer.enabled = true;
					}
					
				}
				
				DrawPiPai(DMChiCard_guang, cardguang);
			}
			
			if(dicardstring.Length > 0)
			{


				YBHTCard[] carddi = new YBHTCard[11]; 
				List<byte> carddilist = new List<byte>();
				string[] distrarray  = dicardstring.Split(';');
				for(int i=0; i < distrarray.Length-1; i++)
				{
					carddilist.Add(Convert.ToByte(distrarray[i]));
				}
				
				for(int i=0; i < carddilist.Count; i++)
				{
					carddi[i] = new YBHTCard(carddilist[i]);
				}
				
				for (int i = 1; i < 11; i++) {
					
					if (FindChild(DMChiCard_di,"DMChiCard_di"+i).renderer.enabled)			
					{
						FindChild(DMChiCard_di,"DMChiCard_di"+i).renderer.enabled = false;
					}
					
				}
				
				for (int i = 1; i < distrarray.Length; i++) {

						FindChild(DMChiCard_di,"DMChiCard_di"+i).renderer.enabled = true;
					
				}
				
				DrawPiPai(DMChiCard_di, carddi);
			}
			
			if(gencardstring.Length > 0)
			{


				YBHTCard[] cardgen = new YBHTCard[10]; 
				List<byte> cardgenlist = new List<byte>();
				string[] genstrarray  = gencardstring.Split(';');
				for(int i=0; i < genstrarray.Length-1; i++)
				{
					cardgenlist.Add(Convert.ToByte(genstrarray[i]));
				}
				
				for(int i=0; i < cardgenlist.Count; i++)
				{
					cardgen[i] = new YBHTCard(cardgenlist[i]);
				}
				
				for (int i = 1; i < 10; i++) {
					
					if (FindChild(DMChiCard_gen,"DMChiCard_gen"+i).renderer.enabled)			
					{
						FindChild(DMChiCard_gen,"DMChiCard_gen"+i).renderer.enabled = false;
					}
					
				}
				
				for (int i = 1; i < genstrarray.Length; i++) {
						
						FindChild(DMChiCard_gen,"DMChiCard_gen"+i).renderer.enabled = true;
						
				}
				
				DrawPiPai(DMChiCard_gen, cardgen);
			}
		}
		
		//处理剩余牌的
		Transform[] compochild = CommonCard_position.GetComponentsInChildren<Transform>();
		// GetComponentsInChildren puts the root's own Transform at index 0, so starting at 1 keeps
		// the CommonCard_position object itself. By default only active children are returned.
		for (int i = 1; i < compochild.Length; i++) {
			// Only children whose renderer is currently enabled are destroyed.
			if(compochild[i].gameObject.renderer.enabled)
			{
				NGUITools.Destroy(compochild[i].gameObject);
			}
			
		}		
		
		
	}

	/// <summary>
	/// Waits 1.5 s, then shows the count badge and updates its label.
	/// </summary>
	IEnumerator dealysetuppicount(  GameObject go , byte picount  )
	{
		
		yield return new WaitForSeconds(1.5f);

		// The object is activated before the label lookup, because GetComponentInChildren skips
		// inactive objects by default.
		if(!go.activeInHierarchy)
		{
			NGUITools.SetActive(go , true );
		}

		// The count is compared as decimal text, so the animation plays only on a change. With
		// picount 7, a label showing "5" becomes "7" and animates; a label already showing "7" is
		// left alone.
		if(!go.GetComponentInChildren<UILabel >().text.Equals(Convert.ToInt32(picount).ToString())){
			go.GetComponentInChildren<UILabel >().text =  Convert.ToInt32(picount).ToString();
			refreshcountAni(go);
		}

	}
	
	/// <summary>
	/// Same flow as dealysetuppicount, applied to the gen count.
	/// </summary>
	IEnumerator dealysetupgencount(  GameObject go , byte gencount  )
	{
		
		yield return new WaitForSeconds(1.5f);

		if(!go.activeInHierarchy)
		{
			NGUITools.SetActive(go , true);
		}

		if(!go.GetComponentInChildren<UILabel >().text.Equals(Convert.ToInt32(gencount).ToString())){
			go.GetComponentInChildren<UILabel >().text =  Convert.ToInt32(gencount).ToString();
			refreshcountAni(go);
		}
	}

	/// <summary>
	/// Same flow as dealysetuppicount, applied to the di count.
	/// </summary>
	IEnumerator dealysetupdicount(  GameObject go , byte dicount  )
	{
		
		yield return new WaitForSeconds(1.5f);

		if(!go.activeInHierarchy)
		{
			NGUITools.SetActive(go , true);
		}

		if(!go.GetComponentInChildren<UILabel >().text.Equals(Convert.ToInt32(dicount).ToString())){
			go.GetComponentInChildren<UILabel >().text =  Convert.ToInt32(dicount).ToString();
			refreshcountAni(go);
		}
	}
	/// <summary>
	/// Same flow as dealysetuppicount, applied to the guang count.
	/// </summary>
	IEnumerator dealysetupguangcount(  GameObject go , byte guangcount  )
	{
		
		yield return new WaitForSeconds(1.5f);

		if(!go.activeInHierarchy)
		{
			NGUITools.SetActive(go , true);
		}

		if(!go.GetComponentInChildren<UILabel >().text.Equals(Convert.ToInt32(guangcount).ToString())){
			go.GetComponentInChildren<UILabel >().text =  Convert.ToInt32(guangcount).ToString();
			refreshcountAni(go);
		}
	}
	
	
	//Go 操作
	public void  GO(object  message)
	{
		// Converts the raw message bytes into the GO structure. Only totalMoney is passed on;
		// goPoint is only logged.
		YBHTDataClass.GO go = DataParse.AnalysisData<YBHTDataClass.GO>((byte[])message);
		Debug.Log("=====GO.goPoint=========="+go.goPoint+"======="+ "GO.totalMoney=="+ go.totalMoney);
		Debug.Log("======GO==========="+"GO"+"======"+"GO==");
		
		// The loading indicator is hidden right away, while the prompt appears one second later
		// through delayShowGo.
		StartCoroutine( delayShowGo(  go.totalMoney ) );
		//隐藏菊花
		NGUITools.SetActive(JuHuaGen , false);
	}
	
	
	/// <summary>
	/// Shows the go prompt after a one-second delay, and only when IsTuoGuan is false.
	/// </summary>
	IEnumerator  delayShowGo( int  money )
	{
	
		yield return new WaitForSeconds(1f);
		
		if(!IsTuoGuan){
			
				//是对家出公的
				if((byte)GlobalClass.CurrentPlayer.DeskIndex != ZhuangIndex  )
				{
					//提示对家说公
					NGUITools.SetActive(OtherShowGOStop , true);
					//启用倒计时
					EnableTimer();
					Debug.Log("===GOGOGOGOGOGOGOGOGO===1111111111=====");

					
				}
				else{
					//自己出杠的提示
					if(!selectGo.activeInHierarchy)
					{
						NGUITools.SetActive(selectGo , true);
					}
					
					// money is the totalMoney value from the GO message, shown in the "stopmoney"
					// label.
					FindChild(selectGo , "stopmoney").GetComponent<UILabel>().text = money.ToString();

					Debug.Log("===GOGOGOGOGOGOGOGOGO===22222222222222=====");

					
					//倒计时
					//添加时间
					if(!IsTuoGuan)
					{
						// WaitTime is assigned after BeginToCount. When the countdown stops, the
						// handler hides the prompt and clears itself, so one expiry cannot fire a
						// stale handler later.
						TimeCount.GetComponent<HTCountdowntimer>().index = 0;
						TimeCount.GetComponent<HTCountdowntimer>().BeginToCount();
						TimeCount.GetComponent<HTCountdowntimer>().WaitTime = 10f;
						TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = delegate () {

							Debug.Log("=//时间到响应事件======//时间到响应事件====//时间到响应事件===//时间到响应事件=");

							NGUITools.SetActive(selectGo , false);
							TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = null;
						};

					}
					

					
					GameObject yes = FindChild(selectGo, "yes_btn");
					GameObject no = FindChild(selectGo, "no_btn");
					
					// Assigning onClick with "=" replaces any handler left from an earlier round,
					// so repeated go prompts do not stack sends. Yes sends code 3016 and no sends
					// 3017 on channel 302; both hide the prompt and restart the timer.
					UIEventListener.Get(yes).onClick = delegate(GameObject yy) {
						//广播给牌桌的人  我笛子了
						SendData(302, 3016);

						Debug.Log("=======gogogogogogo=========");
						
						NGUITools.SetActive(selectGo , false);
						EnableTimer();
						
					};
					
					
					UIEventListener.Get(no).onClick = delegate(GameObject nn) {
						//广播给牌桌的人  我没有笛子
						SendData(302, 3017);

						Debug.Log("=======nononononono=========");
						
						NGUITools.SetActive(selectGo , false);
						EnableTimer();
						
					};

					
				}
				
				
				//播放声音
				
				
				if(isOpenSound == 0)
				{
				// An isOpenSound of 0 loads the click clip and 1 clears the clip, so the Play
				// below is silent. Any other value keeps whatever clip was set before.
				Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["buttonclick"] as AudioClip;
				}
				if(isOpenSound == 1)
				{
				Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
				}
				Sound_Texiao.GetComponent<UIPlaySound>().Play();
				
				
				
			
		}
		
	}
	
	// GO_RESULT 下发广播 出go
	public  void  GO_RESULT(object message)
	{
		// Handles the server broadcast of a go result: it updates the go-count label for the
		// player who went, plays voice and effect clips, and resets the prompt UI.
		YBHTDataClass.GO_RESULT go_r = DataParse.AnalysisData<YBHTDataClass.GO_RESULT>((byte[])message);
		Debug.Log("=====GR.playerIndex=========="+go_r.playerIndex+"======="+ "GR.goNum=="+ go_r.goNum);
		
		
		//删除隐藏对家的说话提示
		if((byte)GlobalClass.CurrentPlayer.DeskIndex != ZhuangIndex)
		{
			NGUITools.SetActive(OtherShowGOStop  , false);
		}
		
		if((byte)GlobalClass.CurrentPlayer.DeskIndex == go_r.playerIndex)
		{
				//显示说公的数量
				GoPoint_lable_my.GetComponent<UILabel>().text = go_r.goNum.ToString();
			
				//播放对应语音资源
				
				//播放基础
				if(setHuaTusound == 0)
				{
					// The voice key is built from goNum, "GO" and a variant number that the float
					// Random.Range truncates to, normally 0 or 1. For example, goNum 2 with
					// variant 1 gives "2GO1", or "2GO1_labi" when setHuaTusound is 1.
					Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound[go_r.goNum+"GO"+(int)UnityEngine.Random.Range(0f,2f)] as AudioClip;
				}
				//播放蜡笔
				if(setHuaTusound == 1)
				{
					Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound[go_r.goNum+"GO"+(int)UnityEngine.Random.Range(0f,2f)+"_labi"] as AudioClip;
				}
				if(setHuaTusound == 2)
				{
					Sound.GetComponent<UIPlaySound>().audioClip = null;
				}
			
			if(isOpenSound == 0)
			{
			Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["go"] as AudioClip;
			}
			if(isOpenSound == 1)
			{
			Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
			}
			Sound_Texiao.GetComponent<UIPlaySound>().Play();

			
			
		}else{
			

			//显示对家说公的数量
			GoPoint_lable_DM.GetComponent<UILabel>().text = go_r.goNum.ToString();
			
			//播放对应语音资源
			
			//播放基础
			if(setHuaTusound == 0)
			{
			// Opponent clips use the same key with an "OPP_" prefix, for example "OPP_2GO0".
			Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["OPP_"+go_r.goNum+"GO"+(int)UnityEngine.Random.Range(0f,2f)] as AudioClip;
			}
			//播放蜡笔
			if(setHuaTusound == 1)
			{
			Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["OPP_"+go_r.goNum+"GO"+(int)UnityEngine.Random.Range(0f,2f)+"_labi"] as AudioClip;
			}

			if(setHuaTusound == 2)
			{
				Sound.GetComponent<UIPlaySound>().audioClip = null;
			}
		}
		
		// Play runs on both branches. When setHuaTusound is 2, the clip was set to null just
		// above.
		Sound.GetComponent<UIPlaySound>().Play();
		
		
		// The timer restart and the hiding of the prompt and loading indicator run for every
		// result, whoever went.
		EnableTimer();
		NGUITools.SetActive(selectGo , false);
		NGUITools.SetActive(JuHuaGen , false);
		
		//显示go动画
		if(go_r.goNum == 1)
		{
			NGUITools.SetActive(oneGo , true);
			EventDelegate.Add(oneGo.GetComponent<TweenScale>().onFinished ,new EventDelegate.Callback( delaygoanimi ));
			Debug.Log("===1go==1go==1go1go1go1go1go1go1go1go1go1go1go1go1go1go1go=1go=");
		}
		
			
	}
	/// <summary>
	/// Runs after the first scale tween finishes. It adds the "1goani" prefab under oneGo, replays
	/// the scale and "guangquan" alpha tweens, and schedules the cleanup.
	/// </summary>
	private void delaygoanimi()
	{
		// The instance is kept in onegopersion, so destroygoanimi can remove exactly this object.
		onegopersion  =  (GameObject ) GameObject.Instantiate(AssetsLoader.HTRes.prefab["1goani"] as GameObject);
		onegopersion.name = "1goani";
		onegopersion.transform.parent = oneGo.transform;
		onegopersion.transform.localPosition = new Vector3(0 , -92.62f , -1);
		//播放动画
		oneGo.GetComponent<TweenScale>().Play();
		FindChild(oneGo , "guangquan").GetComponent<TweenAlpha>().Play();
		
		Debug.Log("===1go==1go==1go1go1go1go1go1go1go1go1go1go1go1go1go1go1go=1go222222222=");
		// Invoke finds its target by method name, so renaming destroygoanimi would leave the
		// cleanup uncalled without any compile error.
		Invoke("destroygoanimi" , 1.5f);
		
	}
	/// <summary>
	/// Cleanup for delaygoanimi, called by name 1.5 s later. It does nothing if oneGo is gone.
	/// </summary>
	private void destroygoanimi(){
		
		if(oneGo != null)
		{
		// Rewinds both tweens so the next 1-go display starts from the beginning state (before hiding it: the
		// child lookup only sees active objects).
		oneGo.GetComponent<TweenScale>().ResetToBeginning();
		FindChild(oneGo , "guangquan").GetComponent<TweenAlpha>().ResetToBeginning();
		NGUITools.SetActive(oneGo ,false);
		// Destroys the instance created in delaygoanimi, so the next 1-go animation creates a
		// fresh one.
		NGUITools.Destroy(onegopersion);
		}
	}
	//SHAKE 下发广播
	public  void SHAKE(object message)
	{
		// Handles the server broadcast of a shake, carrying three card indices and the player
		// index.
		YBHTDataClass.SHAKE shake = DataParse.AnalysisData<YBHTDataClass.SHAKE>((byte[])message);
		Debug.Log("=======广播晃的信息======"+"cardIndex1==="+shake.cardIndex1+"=="+"cardIndex2="+ shake.cardIndex2+ "=="+ "cardIndex3="+ shake.cardIndex3+ "=playerindex="+ shake.playerindex);
		
		// The flag and the suit of the first shaken card are stored for whichever side shook.
		if((byte)GlobalClass.CurrentPlayer.DeskIndex == shake.playerindex)
		{
			isHuang_MY = true;
			isHuang_MY_Suits = new YBHTCard(shake.cardIndex1).Suits;
		}
		else{
			isHuang_DM = true;
			isHuang_DM_Suits = new YBHTCard(shake.cardIndex1).Suits;
		}
		
		//自己晃牌显示晃的动画
		if((byte)GlobalClass.CurrentPlayer.DeskIndex == shake.playerindex)
		{
			
			// Each shake adds one to this side's counter, and the counter is shown next to the
			// shake icon.
			yaohuangcount_my ++;
			FindChild(shake_my , "shake_icon").GetComponent<UISprite>().spriteName = "yaohuang1";
			FindChild(shake_my , "shake_lable").GetComponent<UILabel>().text = yaohuangcount_my.ToString();  
			//播放晃声音
			
			if(setHuaTusound == 0)
			{
				// Basic shake voices use three variant numbers (Range 0 to 3), and crayon voices
				// use two. For setHuaTusound values other than 0 and 1 the clip is not changed
				// before Play.
				Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["SHAKE"+(int)UnityEngine.Random.Range(0f,3f)] as AudioClip;
			}
			if(setHuaTusound == 1)
			{
				Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["SHAKE"+(int)UnityEngine.Random.Range(0f,2f)+"_labi"] as AudioClip;
			}
			Sound.GetComponent<UIPlaySound>().Play();
		}
		//显示对家的广播
		else{
			
			// For the opponent, the three shaken cards are written into the card slots and drawn
			// large. Hiding them again is left to delayDesotherhuang.
			NGUITools.SetActive(OtherShowHuang , true);
			FindChild(OtherShowHuang , "huangcard1").GetComponent<CardDataValue>().Data = new YBHTCard(shake.cardIndex1);
			FindChild(OtherShowHuang , "huangcard2").GetComponent<CardDataValue>().Data = new YBHTCard(shake.cardIndex2);
			FindChild(OtherShowHuang , "huangcard3").GetComponent<CardDataValue>().Data = new YBHTCard(shake.cardIndex3);

			// Each card is drawn from the Data just assigned on its slot's CardDataValue, so the
			// assignments above must come first.
			YBHTCardStructure.DrawBigCard( FindChild(OtherShowHuang , "huangcard1") , FindChild(OtherShowHuang , "huangcard1").GetComponent<CardDataValue>().Data , false  );
			YBHTCardStructure.DrawBigCard( FindChild(OtherShowHuang , "huangcard2") ,  FindChild(OtherShowHuang , "huangcard2").GetComponent<CardDataValue>().Data , false  );
			YBHTCardStructure.DrawBigCard( FindChild(OtherShowHuang , "huangcard3") , FindChild(OtherShowHuang , "huangcard3").GetComponent<CardDataValue>().Data , false  );

			StartCoroutine( delayDesotherhuang(OtherShowHuang) );

			
			// The opponent counter follows the same increment-and-label pattern as the local one.
			yaohuangcount_DM ++;
			FindChild(shake_DM , "shake_icon").GetComponent<UISprite>().spriteName = "yaohuang1";
			FindChild(shake_DM , "shake_lable").GetComponent<UILabel>().text = yaohuangcount_DM.ToString();  
			
			//播放晃声音
			
			if(setHuaTusound == 0)
			{
				Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["OPP_SHAKE"+(int)UnityEngine.Random.Range(0f,2f)] as AudioClip;
			}
			if(setHuaTusound == 1)
			{
				Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["OPP_SHAKE"+(int)UnityEngine.Random.Range(0f,2f)+"_labi"] as AudioClip;
			}
			Sound.GetComponent<UIPlaySound>().Play();
		}
		
		
		if(isOpenSound == 0)
		{
		// The shake effect clip follows the same isOpenSound rule as the go effect: 0 loads it, 1
		// clears it, and other values keep the previous clip.
		Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["shake"] as AudioClip;
		}
		if(isOpenSound == 1)
		{
		Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
		}
		// The effect sound plays after the voice, whichever side shook.
		Sound_Texiao.GetComponent<UIPlaySound>().Play();
	}
	
}
