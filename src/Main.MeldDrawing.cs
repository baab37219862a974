/*
 * Builds and lays out the 3D tile objects for melds and for the end-of-hand display at each of the
 * four seats. The meld methods pick a seat by DeskDircetion and place each tile at that seat's
 * fixed origin, offset by the seat's running LanPaiLength counter. That counter keeps growing
 * across calls, so each new meld continues the same row. They then register the tile in the seat's
 * name-keyed dictionary, remove tiles from the seat's hand and pass the inactive objects to
 * HandLanPai. The added-kong and winning-hand helpers reuse the positions of tiles already placed,
 * and the hand-layout coroutines re-space and rename hand objects after a delay.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class Main : GameParent
{
	/// <summary>
	/// Instantiates a copy of mj and names it. The position is assigned before the parent, so pos
	/// is a world position, and Unity keeps the object there when it is parented.
	/// </summary>
	GameObject CloneOneMj(GameObject mj,Vector3 pos,Quaternion quater ,string tab,string name,Transform parent)
	{
		GameObject lv_obj=(GameObject)Instantiate(mj);
		lv_obj.name=name;
		lv_obj.tag=tag;
		lv_obj.transform.localRotation=MyRotation;
		lv_obj.transform.position=pos;	
		lv_obj.transform.parent=parent;
		return lv_obj;
	}

	/// <summary>
	/// 把牌放到碰杠的位置
	/// </summary>
	/// <param name="type">碰或杠的类型</param>
	/// <param name="playDirection">玩家的方位</param>
	/// <param name="deskDesk">碰杠玩家的座位号</param>
	/// <param name="mj">麻将属性</param>
	IEnumerator DrawPengOrGangPaiMjs(int type,DeskDircetion playDirection,int deskDesk,MaJiang mj)
	{
		// For a kong (type 1) the flag is cleared before the 0.7614 s wait, so it is already off
		// while this coroutine is suspended.
		if(type==1)
			IsShowZhuaPaiAtOnce=false;
		yield return new WaitForSeconds(0.7614f);
		List<GameObject> mjObjList = new List<GameObject>();
		// Type 0 (pong) lays three tiles; any other type lays four.
		int num = type == 0 ? 3 : 4;

		// 出牌人的位置
		int outPlayer = 0;

		// outPlayer is the index, within the meld, of the tile taken from the discarder, chosen
		// from the seat difference. Example: discarder seat 3 and melding seat 1 give temp 2, so
		// the middle tile (index 1) is the taken one. A temp of −1 or 3 gives index 2, a temp of 1
		// or −3 gives 0, and a temp of 0 leaves 0.
		int temp = LastOutPlayerDeskIndex - deskDesk;
		if (Math.Abs(temp) == 2) 
		{
			outPlayer = 1;
		}
		else if (temp == 3 || temp == -1) 
		{
			outPlayer = 2;
		}
		else if (temp == 1 || temp == -3) 
		{
			outPlayer = 0;
		}
        Vector3 pos;
		GameObject peng;
		switch(playDirection)
		{
		    case DeskDircetion.左边:   //相对于对面玩家 是左侧 即座位排名为3 的玩家 碰或杠的牌的方位是在面对手拿手机的人的位置的屏幕的右侧
			for(int i = 0;i<num;i++)
			{
				// Every tile starts from the seat origin. The taken tile is turned 90° on y,
				// pushed 0.3 outward and advances the row by 2.38 instead of 2, then by a further
				// 0.38 after its position is set, so it takes up 2.76 units. Trace with outPlayer
				// 1 and LeftLanPaiLength 0: z = −15, −12.62, then −10.24, leaving the length at
				// 6.76.
				MyRotation.eulerAngles = new Vector3(0f,90f,180f);
				pos = new Vector3(-26.13f,0.7614f,-17f);
                mj.PengEd = false;
				if(i == outPlayer)
				{
					MyRotation.eulerAngles = new Vector3(0f,0f,180f);
					pos.x = -26.43f;
					LeftLanPaiLength+=2.38f;
                    mj.PengEd = true;
				}
				else
				{
					LeftLanPaiLength+=2f;
				}
				// The fourth kong tile cancels its 2-unit advance and sits 2 units inward from the
				// taken tile, at that tile's z, so a kong adds no more length to the row than a
				// pong. mjObjList[outPlayer] already exists here because outPlayer is at most 2.
				if(type == 1&&i == 3)
				{
					MyRotation.eulerAngles = new Vector3(0f,0f,180f);
					LeftLanPaiLength-=2f;
					pos.x = -24.43f;
					pos.z = mjObjList[outPlayer].transform.position.z;
				}
				else
				{
					pos.z = pos.z + LeftLanPaiLength;

				}
				if(i == outPlayer)
				{
					LeftLanPaiLength+=0.38f;
				}
				// Names carry the dictionary count, so each new meld tile gets a fresh key as long
				// as entries are only ever added.
				peng = CreatePai(pos,MyRotation,LeftLanPaiParent.transform,"LeftLanPai","LeftLanPai_" + LeftLanPaiMJs.Count);
				peng.layer = 15;
				peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
				MJCreater.Draw(mj,peng,Texture_MaJiang);
				peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
				LeftLanPaiMJs.Add(peng.name,peng);

				// One tile came from the discarder, so only the other two (pong) or three (kong)
				// are taken off this seat's hand, each from the end of the list.
				if(i<2&&type==0||type==1&&i<3)
				{
					Destroy(LeftShouPai[LeftShouPai.Count-1]);
					LeftShouPai.RemoveAt(LeftShouPai.Count-1);
				}
				PengOrGaneFlash(pos,type,i);
				// Tiles are created inactive and collected in mjObjList, which is passed to
				// HandLanPai after the switch.
				peng.SetActive(false);
				mjObjList.Add(peng);
			}

			break;
            case DeskDircetion.对面:
			// Same layout as the left seat, except that the row runs along +x from x = −17 and the
			// taken tile is pushed out to z = 26.43.
			for(int i = 0;i<num;i++)
			{
				MyRotation.eulerAngles = new Vector3(0f,180f,180f);
				pos = new Vector3(-17f,0.7614f,26.13f);
                mj.PengEd = false;
				if(i == outPlayer)
				{
                    mj.PengEd = true;
					MyRotation.eulerAngles = new Vector3(0f,90f,180f);
					pos.z = 26.43f;
					DmLanPaiLength+=2.38f;
				}
				else
				{
					DmLanPaiLength+=2f;
				}
				if(type == 1&&i == 3)
				{
					MyRotation.eulerAngles = new Vector3(0f,90f,180f);
					DmLanPaiLength-=2f;
					pos.z = 24.43f;
					pos.x = mjObjList[outPlayer].transform.position.x;
				}
				else
				{
					pos.x = pos.x + DmLanPaiLength;
				}
				if(i == outPlayer)
				{
					DmLanPaiLength+=0.38f;
				}
				peng = CreatePai(pos,MyRotation,DmLanPaiParent.transform,"DmLanPai","DmLanPai_" + DmLanPaiMJs.Count);
				peng.layer = 15;
				peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
				DmLanPaiMJs.Add(peng.name,peng);
				MJCreater.Draw(mj,peng,Texture_MaJiang);
				peng.AddComponent<MjValueAttribute>().MjAttribute = mj;

				if(i<2&&type==0||type==1&&i<3)
				{
					Destroy(DmShouPai[DmShouPai.Count-1]);
					DmShouPai.RemoveAt(DmShouPai.Count-1);
				}
				PengOrGaneFlash(pos,type,i);
				peng.SetActive(false);
				mjObjList.Add(peng);
			}
			break;
            case DeskDircetion.右边:
			// Mirror of the left seat: the row runs toward −z from z = 17, and the fourth kong
			// tile sits at x = 24.43.
			for(int i = 0;i<num;i++)
			{
				MyRotation.eulerAngles = new Vector3(0f,270f,180f);
				pos = new Vector3(26.13f,0.7614f,17f);
                mj.PengEd = false;
				if(i == outPlayer)
				{
					MyRotation.eulerAngles = new Vector3(0f,180f,180f);
					pos.x = 26.43f;
					RightLanPaiLength+=2.38f;
                    mj.PengEd = true;
				}
				else
				{
					RightLanPaiLength+=2f;
				}
				if(type == 1&&i == 3)
				{
					MyRotation.eulerAngles = new Vector3(0f,180f,180f);
					RightLanPaiLength-=2f;
					pos.x = 24.43f;
					pos.z = mjObjList[outPlayer].transform.position.z;
				}
				else
				{
					pos.z = pos.z - RightLanPaiLength;
				}
				if(i == outPlayer)
				{
					RightLanPaiLength+=0.38f;
				}
				peng = CreatePai(pos,MyRotation,RightLanPaiParent.transform,"RightLanPai","RightLanPai_" + RightLanPaiMJs.Count);
				peng.layer = 15;
				peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
				RightLanPaiMJs.Add(peng.name,peng);
				MJCreater.Draw(mj,peng,Texture_MaJiang);
				peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
				if(i<2&&type==0||type==1&&i<3)
				{
					Destroy(RightShouPai[RightShouPai.Count-1]);
					RightShouPai.RemoveAt(RightShouPai.Count-1);
				}
				PengOrGaneFlash(pos,type,i);
				peng.SetActive(false);
				mjObjList.Add(peng);
			}
			
			break;
            case DeskDircetion.当前:

            // The local seat's row runs toward −x from x = 17. Besides placing the objects, this
            // loop updates the hand data. Each of the first num − 1 iterations removes one tile
            // whose ToInt matches mj from MyListMajiang. Every iteration adds mj to
            // MyListLanPaiMJs, so a pong adds three entries and a kong adds four.
            for (int i = 0; i < num; i++)
			{
				MyRotation.eulerAngles = new Vector3(0f,0f,180f);
				pos = new Vector3(17f,0.7614f,-26.13f);
                mj.PengEd = false;
				//这三行语句即画出碰杠出的那张牌的样子
				if(i == outPlayer)
				{
                    mj.PengEd = true;
					MyRotation.eulerAngles = new Vector3(0f,270f,180f);
					pos.z = -26.43f;
					MyLanPaiLength+=2.38f;
				}
				else
				{
					MyLanPaiLength+=2f;
				}
				if(type == 1&&i == 3)
				{
					MyRotation.eulerAngles = new Vector3(0f,270f,180f);
					MyLanPaiLength-=2f;
					pos.z = -24.43f;
					pos.x = mjObjList[outPlayer].transform.position.x;
				}
				else
				{
                    pos.x = pos.x - MyLanPaiLength;
				}
				if(i == outPlayer)
				{
					MyLanPaiLength+=0.38f;
				}
				peng = CreatePai(pos,MyRotation,MyLanPaiParent.transform,"MyLanPai","MyLanPai_" + MyLanPaiMJs.Count);
				peng.layer = 15;
				peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
				MJCreater.Draw(mj,peng,Texture_MaJiang);
				peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
				MyLanPaiMJs.Add(peng.name,peng);
                
				if(i<num-1)
				{
					// 删除这一刻的牌，相当与手牌中剩下的牌
					{
						MyListMajiang.Remove(MyListMajiang.Find(delegate(MaJiang item){return item.ToInt() == mj.ToInt();}));
						
						
					}
				}
				// Records the meld kind on mj: Peng for type 0, MingGang for type 1.
				if(type == 0)
				{
					mj.Peng = true;
				}
				else if(type == 1)
				{
					mj.MingGang = true;
				}
				MyListLanPaiMJs.Add(mj);
				PengOrGaneFlash(pos,type,i);
				peng.SetActive(false);
				mjObjList.Add(peng);
            }
			// After a kong while a ting state is active (PiaoTingIngType is not −1, or
			// IsTingPaiIng is set), Firewall is cleared and Firework(false) is called.
			if(type == 1)
			{
                if (PiaoTingIngType != -1 || IsTingPaiIng)
                {

					Firewall = null; 
					Firework(false);
				
				}
			}
			// Re-sorts the remaining hand after the meld tiles have been taken out of
			// MyListMajiang.
			ShouPaiPaiXu(false);
			if(type == 0)
			{
				//碰牌何时允许出牌
				if(!OpenDoorPiaoTing())
				{
					// After a pong, if OpenDoorPiaoTing returns false, the discard timer starts
					// after a 1.5 s delay with a default tile.
					StartCoroutine(DelayeChuPaiTimer(
						default(MaJiang),1.5f));
				}

				Common.Log("================================暗杠判断飘听>" + OpenDoorPiaoTing());
			}
			break;
		}
		// Only kongs are counted in GangNum here.
		if(type == 1)
		{
			GangNum++;
		}

		//补之前已经碰出来的杠
        StartCoroutine(HandLanPai(playDirection, mjObjList, outPlayer, type));
		Common.Log("==> in DrawPengOrGangPaiMjs ,LastPlayerOutMjName:" + LastPlayerOutMjName);
		// The discarded tile is looked up by name. GameObject.Find returns null when no active
		// object has that name, and the next line would then throw. So LastPlayerOutMjName must
		// name a live object that carries MjValueAttribute. That tile is marked LanPai and faded
		// to alpha 0.4 rather than destroyed.
		var lastOutMj =GameObject.Find (LastPlayerOutMjName);
		
		lastOutMj.GetComponent<MjValueAttribute> ().MjAttribute.LanPai = true;
		
		Color objectColor = lastOutMj.renderer.material.color;
		lastOutMj.renderer.material.color  = new Color(objectColor.r,objectColor.g,objectColor.b,0.4f);
	}

	/// <summary>
	/// Plays an animation once per meld, at the second tile (i == 1): style 1 for type 0 and style
	/// 2 for type 3. Every other type, including 1 and 2, plays nothing.
	/// </summary>
	void PengOrGaneFlash(Vector3 pos,int type,int i)
	{
		if(type==0&&i==1)
		{
			StartCoroutine(LanPaiAnimation(1, pos, 0.7614f));
		}
		if(type==3&&i==1)
		{
			StartCoroutine(LanPaiAnimation(2, pos, 0.7614f));
		}
	}

	/// <summary>
	/// 绘制暗杠样式
	/// </summary>
	/// <param name="playDirection">玩家方位PlayDirection.</param>
	void DrawAnGang(DeskDircetion playDirection,bool isKoutingAngang)
	{

		// Concealed kong. Remote seats get four tiles valued MaJiang(0), flagged AnGang and not
		// drawn with MJCreater. Their rotation lacks the 180° z roll that open melds use. Four
		// hand tiles are removed from the end of the seat's list, so that list must hold at least
		// four.
		GameObject peng;
		Vector3 pos;

		List<GameObject> mjObjList = new List<GameObject> ();
		switch (playDirection)
		{
            case DeskDircetion.左边:

			MyRotation.eulerAngles = new Vector3(0f,90f,0f);
			for(int i = 0;i<4;i++)
			{
				pos = new Vector3(-26.13f,0.7614f,-17f);
				LeftLanPaiLength+=2f;
				pos.z = pos.z + LeftLanPaiLength;
				peng = CreatePai(pos,MyRotation,LeftLanPaiParent.transform,"LeftLanPai","LeftLanPai_" + LeftLanPaiMJs.Count);
				peng.layer = 15;
				peng.AddComponent<MjValueAttribute>().MjAttribute = new MaJiang(0);
				peng.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
				LeftLanPaiMJs.Add(peng.name,peng);

				Destroy(LeftShouPai[LeftShouPai.Count-1]);
				LeftShouPai.RemoveAt(LeftShouPai.Count-1);
				// Type 2 means PengOrGaneFlash plays no animation.
				PengOrGaneFlash(pos,2,i);
				peng.SetActive(false);
				mjObjList.Add(peng);
			}
			break;
            case DeskDircetion.对面:
			MyRotation.eulerAngles = new Vector3(0f,180f,0f);
			for(int i = 0;i<4;i++)
			{
				pos = new Vector3(-17f,0.7614f,26.13f);
				DmLanPaiLength+=2f;
				pos.x = pos.x + DmLanPaiLength;
				peng = CreatePai(pos,MyRotation,DmLanPaiParent.transform,"DmLanPai","DmLanPai_" + DmLanPaiMJs.Count);
				peng.layer = 15;
				peng.AddComponent<MjValueAttribute>().MjAttribute = new MaJiang(0);
				peng.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
				DmLanPaiMJs.Add(peng.name,peng);
				Destroy(DmShouPai[DmShouPai.Count-1]);
				DmShouPai.RemoveAt(DmShouPai.Count-1);
				PengOrGaneFlash(pos,2,i);
				peng.SetActive(false);
				mjObjList.Add(peng);
			}
			break;
              case DeskDircetion.右边:
			MyRotation.eulerAngles = new Vector3(0f,270f,0f);
			for(int i = 0;i<4;i++)
			{
				pos = new Vector3(26.13f,0.7614f,17f);
				RightLanPaiLength+=2f;
				pos.z = pos.z - RightLanPaiLength;
				peng = CreatePai(pos,MyRotation,RightLanPaiParent.transform,"RightLanPai","RightLanPai_" + RightLanPaiMJs.Count);
				peng.layer = 15;
				peng.AddComponent<MjValueAttribute>().MjAttribute = new MaJiang(0);
				peng.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
				RightLanPaiMJs.Add(peng.name,peng);
				Destroy(RightShouPai[RightShouPai.Count-1]);
				RightShouPai.RemoveAt(RightShouPai.Count-1);
				PengOrGaneFlash(pos,2,i);
				peng.SetActive(false);
				mjObjList.Add(peng);
			}
			
			break;
              case DeskDircetion.当前:
			// The local seat shows the real KtAnGang value. The first and last tiles use
			// LeftRotation, which is overwritten here with a zero rotation and is shared with
			// DrawLeftShouPai; the middle two use MyRotation. Each pass removes one tile matching
			// KtAnGang by ToInt from MyListMajiang, four in total, and adds KtAnGang to
			// MyListLanPaiMJs.
			MyRotation.eulerAngles = new Vector3(0f,0f,180f);
			LeftRotation.eulerAngles = new Vector3(0f,0f,0f);
			MaJiang angang = KtAnGang;
			for(int i = 0;i<4;i++)
			{
				pos = new Vector3(17f,0.7614f,-26.13f);
				MyLanPaiLength+=2f;
				pos.x = pos.x - MyLanPaiLength;
				MyListMajiang.Remove(MyListMajiang.Find(delegate(MaJiang item){return item.ToInt() == angang.ToInt();}));
				if(i==0||i==3)
				{
					peng = CreatePai(pos,LeftRotation,MyLanPaiParent.transform,"MyLanPai","MyLanPai_" + MyLanPaiMJs.Count);
				}
				else
				{
					peng = CreatePai(pos,MyRotation,MyLanPaiParent.transform,"MyLanPai","MyLanPai_" + MyLanPaiMJs.Count);
				}
				peng.layer = 15;
				angang.AnGang = true;
				MyListLanPaiMJs.Add(angang);
				MyLanPaiMJs.Add(peng.name,peng);
				MJCreater.Draw(angang,peng,Texture_MaJiang);
				peng.SetActive(false);
				mjObjList.Add(peng);
			}
			ShouPaiPaiXu(false);
			break;
		}
		// HandLanPai receives outPlayer 0 and type 2, and GangNum counts this kong.
		StartCoroutine(HandLanPai(playDirection, mjObjList, 0, 2));

		GangNum++;
	}
	
	/// <summary>
	/// Upgrades an existing pong to a kong. Remote seats first drop one tile from the end of their
	/// hand list, so that list must not be empty. DrawPengGang then places the fourth tile, which
	/// is added to the seat's meld dictionary unless it is null or its name is already a key. The
	/// local seat removes no hand tile here, and it adds mj to MyListLanPaiMJs even when no
	/// matching pong was found.
	/// </summary>
	GameObject DrawPlayerPengGang(DeskDircetion playDirection,MaJiang mj)
	{
		GameObject mjObj = null;  
		switch (playDirection)
		{
               case DeskDircetion.左边:
			Destroy(LeftShouPai[LeftShouPai.Count-1]);
			LeftShouPai.RemoveAt(LeftShouPai.Count-1);
			mjObj =	DrawPengGang(mj,LeftLanPaiMJs,playDirection);  //发现碰杠的牌自动补牌

			if(mjObj != null && !LeftLanPaiMJs.ContainsKey(mjObj.name))
			{ 
				
				LeftLanPaiMJs.Add(mjObj.name,mjObj);
			}
			break;
               case DeskDircetion.对面:
			Destroy(DmShouPai[DmShouPai.Count-1]);
			DmShouPai.RemoveAt(DmShouPai.Count-1);
			mjObj =	DrawPengGang(mj,DmLanPaiMJs,playDirection);
			
			if(mjObj != null && !DmLanPaiMJs.ContainsKey(mjObj.name))
			{
				
				DmLanPaiMJs.Add(mjObj.name,mjObj);
				
				
			}
			break;
             case DeskDircetion.右边:
			Destroy(RightShouPai[RightShouPai.Count-1]);
			RightShouPai.RemoveAt(RightShouPai.Count-1);
			mjObj =	DrawPengGang(mj,RightLanPaiMJs,playDirection);
			
			if(mjObj != null && !RightLanPaiMJs.ContainsKey(mjObj.name))
			{
				
				RightLanPaiMJs.Add(mjObj.name,mjObj);
				
				
			}
			
			break;
             case DeskDircetion.当前:
			mjObj =	DrawPengGang(mj, MyLanPaiMJs, playDirection);

			if (mjObj != null && !MyLanPaiMJs.ContainsKey(mjObj.name))
            {
				
				MyLanPaiMJs.Add(mjObj.name,mjObj);

			}
			MyListLanPaiMJs.Add(mj);
			break;
		}
		return mjObj;
	}
	
	
	/// <summary>
	/// Finds the first meld tile whose value Equals mj and whose PengEd flag is set; that flag is
	/// set while drawing the taken tile of a meld. It places a new tile with the same rotation 2
	/// units toward the table centre (left: +x, opposite: −z, right: −x, local: +z), which matches
	/// the fourth-tile offset of an open kong. The new tile goes into PengGangList under a
	/// count-based name, and its position into PengGangPos. With no match the method returns null,
	/// but GangNum is still incremented.
	/// </summary>
	GameObject DrawPengGang(MaJiang mj,Dictionary<string,GameObject>MjObjects,DeskDircetion dir)
	{
		GameObject objGang = null;  
		
		foreach (GameObject mjObj in MjObjects.Values)
		{
			
			if(mjObj.GetComponent<MjValueAttribute>()!=null)
			{
				MaJiang mja= mjObj.GetComponent<MjValueAttribute>().MjAttribute;
				if(mja.Equals(mj)&&mja.PengEd)
				{
					Vector3 pos = Vector3.zero;
					switch(dir)
					{
                    case DeskDircetion.左边:
						pos = new Vector3(mjObj.transform.position.x + 2f, mjObj.transform.position.y, mjObj.transform.position.z);
						break;
                    case DeskDircetion.对面:
						pos = new Vector3(mjObj.transform.position.x, mjObj.transform.position.y, mjObj.transform.position.z - 2f);
						break;
                    case DeskDircetion.右边:
						pos = new Vector3(mjObj.transform.position.x - 2f, mjObj.transform.position.y, mjObj.transform.position.z);
						break;
                    case DeskDircetion.当前:
						pos = new Vector3(mjObj.transform.position.x, mjObj.transform.position.y, mjObj.transform.position.z + 2f);
						break;
					}
					// This CreatePai overload takes no parent transform, unlike the one used for
					// the meld rows.
					objGang = CreatePai(pos,mjObj.transform.rotation,"PengGang_" + (PengGangList.Count));
					
					mj.MingGang = true;
					objGang.AddComponent<MjValueAttribute>().MjAttribute = mj;
					PengGangPos = pos;
					objGang.layer = 15;
					PengGangList.Add(objGang.name,objGang);
					MJCreater.Draw(mj,objGang,Texture_MaJiang);
					
					
					break;
				}
				
				
			}
			
		}
		GangNum++;
		return objGang;
	}

	/// <summary>
	/// Lays out a concealed kong with its real tile values, one tile per list entry, using the
	/// open-meld rotations; each tile is flagged AnGang and drawn. Remote seats lose one hand tile
	/// per entry. The local seat removes each entry from MyListMajiang by equality, adds it to
	/// MyListLanPaiMJs and re-sorts the hand. HandLanPai receives type 3, and GangNum is
	/// incremented.
	/// </summary>
	void DrawKouTingAnGang(DeskDircetion direction,List<MaJiang> list)
	{
		Vector3 pos;
		GameObject an;
		List<GameObject> mjObjList = new List<GameObject>();
		switch (direction) {
            case DeskDircetion.左边:

			MyRotation.eulerAngles = new Vector3(0f,90f,180f);
			for(int i = 0;i<list.Count;i++)
			{
				pos = new Vector3(-26.13f,0.7614f,-17f);
				LeftLanPaiLength+=2f;
				pos.z = pos.z + LeftLanPaiLength;
				an = CreatePai(pos,MyRotation,LeftLanPaiParent.transform,"LeftLanPai","LeftLanPai_" + LeftLanPaiMJs.Count);
				an.layer = 15;
				an.AddComponent<MjValueAttribute>().MjAttribute = list[i];
				an.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
				LeftLanPaiMJs.Add(an.name,an);
				MJCreater.Draw(list[i],an,Texture_MaJiang);
				Destroy(LeftShouPai[LeftShouPai.Count-1]);
				LeftShouPai.RemoveAt(LeftShouPai.Count-1);
				an.SetActive(false);
				mjObjList.Add(an);
			}
			break;
            case DeskDircetion.对面:
			MyRotation.eulerAngles = new Vector3(0f,180f,180f);
			for(int i = 0;i<list.Count;i++)
			{
				pos = new Vector3(-17f,0.7614f,26.13f);
				DmLanPaiLength+=2f;
				pos.x = pos.x + DmLanPaiLength;
				an = CreatePai(pos,MyRotation,DmLanPaiParent.transform,"DmLanPai","DmLanPai_" + DmLanPaiMJs.Count);
				an.layer = 15;
				an.AddComponent<MjValueAttribute>().MjAttribute = list[i];
				an.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
				DmLanPaiMJs.Add(an.name,an);
				MJCreater.Draw(list[i],an,Texture_MaJiang);
				Destroy(DmShouPai[DmShouPai.Count-1]);
				DmShouPai.RemoveAt(DmShouPai.Count-1);
				an.SetActive(false);
				mjObjList.Add(an);
			}
			break;
            case DeskDircetion.右边:
			MyRotation.eulerAngles = new Vector3(0f,270f,180f);
			for(int i = 0;i<list.Count;i++)
			{
				pos = new Vector3(26.13f,0.7614f,17f);
				RightLanPaiLength+=2f;
				pos.z = pos.z - RightLanPaiLength;
				an = CreatePai(pos,MyRotation,RightLanPaiParent.transform,"RightLanPai","RightLanPai_" + RightLanPaiMJs.Count);
				an.layer = 15;
				an.AddComponent<MjValueAttribute>().MjAttribute = list[i];
				an.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
				RightLanPaiMJs.Add(an.name,an);
				MJCreater.Draw(list[i],an,Texture_MaJiang);
				Destroy(RightShouPai[RightShouPai.Count-1]);
				RightShouPai.RemoveAt(RightShouPai.Count-1);
				an.SetActive(false);
				mjObjList.Add(an);
			}
			break;
            case DeskDircetion.当前:
			MyRotation.eulerAngles = new Vector3(0f,0f,180f);
			for(int i = 0;i<list.Count;i++)
			{
				pos = new Vector3(17f,0.7614f,-26.13f);
				MyLanPaiLength+=2f;
				pos.x = pos.x - MyLanPaiLength;
				MyListMajiang.Remove(list[i]);

				an = CreatePai(pos,MyRotation,MyLanPaiParent.transform,"MyLanPai","MyLanPai_" + MyLanPaiMJs.Count);
				an.layer = 15;
				MaJiang mj = list[i];
				mj.AnGang = true;
				MyListLanPaiMJs.Add(mj);
				MyLanPaiMJs.Add(an.name,an);
				MJCreater.Draw(list[i],an,Texture_MaJiang);
				an.SetActive(false);
				mjObjList.Add(an);
			}
			ShouPaiPaiXu(false);
			break;
		}
		StartCoroutine(HandLanPai(direction,mjObjList,0,3));
		GangNum++;

	}

	/// <summary>
	/// 胡牌后又牌形成的列表
	/// </summary>
	/// <param name="shouPai">Shou pai.</param>
	/// <param name="lanPaiList">Lan pai list.</param>
	/// <param name="huMj">胡的牌</param>
	void DrawHuPaiList(List<MaJiang> shouPai,List<MaJiang> lanPaiList,MaJiang huMj)
	{
		// 牌桌起始坐标 -17.944 0.05 -28.76367
		// 转换后：-17.944 20.19164 -33.40831
		Vector3 pos = new Vector3(-17.944f,20.19164f,-33.40831f);
		
		// Lays out the winning hand from left to right on layer 12: meld tiles first, then the
		// hand sorted in place (this reorders the caller's list), then the winning tile. cardCount
		// counts all of them. Below 17, tiles use scale 0.8 and a 1.67 step; otherwise they use
		// 0.7 and a 1.454 step. Example: 12 meld tiles, 5 hand tiles and the winning tile make 18,
		// so the small layout is used.
		MyRotation.eulerAngles = new Vector3(270f,180f,0f);
		Vector3 Original = new Vector3(0.8f,0.8f,0.8f);
		Vector3 small = new Vector3(0.7f, 0.7f, 0.7f);

        int cardCount = shouPai.Count + lanPaiList.Count + 1;
		for(int i = 0;i<lanPaiList.Count;i++)
		{
			// Names are "HuPaiFanXing_" plus the dictionary size, and later lookups rebuild the
			// last name from Count − 1. HuPaiList must therefore hold only these names, numbered
			// from 0, before the call.
			GameObject mj = CreatePai(pos,MyRotation,"HuPaiFanXing_" + HuPaiList.Count);
			MJCreater.Draw(lanPaiList[i],mj,Texture_MaJiang);
			mj.layer = 12;
			if (cardCount < 17)
			{
				pos.x += 1.67f;
				mj.transform.localScale = Original;
			}
			else
			{
				pos.x += 1.454f;
				mj.transform.localScale = small;
			}
			HuPaiList.Add(mj.name,mj);

		}
		shouPai.Sort();

		// Adds a gap between groups: the hand starts 2.6 (or 1.688) past the last meld tile
		// instead of one step, which is 0.93 extra at normal size. With no meld tiles, the hand
		// starts at the initial position.
		if (HuPaiList.Count > 0)
		{
			if (cardCount < 17)
			{
				pos = new Vector3(HuPaiList["HuPaiFanXing_" + (HuPaiList.Count - 1)].transform.position.x + 2.6f, 20.19164f, -33.40831f);
			}
            else
			{
				pos = new Vector3(HuPaiList["HuPaiFanXing_" + (HuPaiList.Count - 1)].transform.position.x + 1.6882873f, 20.19164f, -33.40831f);
			}
		}
		for(int i = 0;i<shouPai.Count;i++)
		{
			GameObject mj = CreatePai(pos,MyRotation,"HuPaiFanXing_" + HuPaiList.Count);
			MJCreater.Draw(shouPai[i],mj,Texture_MaJiang);
			mj.layer = 12;
			if (cardCount < 17)
			{
				pos.x += 1.67f;
				mj.transform.localScale = Original;
			}
			else
			{
				pos.x += 1.454f;
				mj.transform.localScale = small;
			}
			HuPaiList.Add(mj.name,mj);

		}
		// The same gap comes before the winning tile. This lookup needs at least one tile already
		// in HuPaiList, so a call with no meld or hand tiles fails here.
		if (cardCount < 17)
		{
			pos = new Vector3(HuPaiList["HuPaiFanXing_" + (HuPaiList.Count - 1)].transform.position.x + 2.6f, 20.19164f, -33.40831f);
		}
		else
		{
			pos = new Vector3(HuPaiList["HuPaiFanXing_" + (HuPaiList.Count - 1)].transform.position.x + 1.6882873f, 20.19164f, -33.40831f);
		}

		// 最后一张：胡的牌

		GameObject hu = CreatePai(pos,MyRotation,"HuPaiFanXing_" + HuPaiList.Count);
		MJCreater.Draw(huMj,hu,Texture_MaJiang);


		if (cardCount < 17)
		{
			hu.transform.localScale = Original;
		}

		else
		{
			hu.transform.localScale = small;
		}

		hu.layer = 12;
		HuPaiList.Add(hu.name,hu);

	}

	/// <summary>
	/// Turns the last object in shoupai into the displayed winning tile. It is shifted 3 units
	/// further along that seat's row, rotated for the seat, reset to ConstString.Scale, given a
	/// BoxCollider and the tile value, drawn, and then passed to ZiMoZaPai. shoupai must not be
	/// empty.
	/// </summary>
	void HuPaiLaiZi(MaJiang mj,DeskDircetion direction,List<GameObject> shoupai,bool JintouTexiao)
	{
		GameObject hupai = shoupai[shoupai.Count-1];
		Transform trans = hupai.transform;
		Vector3 vector3 = trans.position;
		
		switch(direction)
		{
              case DeskDircetion.当前:
			vector3.x += 3f;
			MyRotation.eulerAngles = new Vector3(180f,180f,0f);
			break;
              case DeskDircetion.右边:
			MyRotation.eulerAngles = new Vector3(0f,270f,180f);
			vector3.z += 3f;
			break;
              case DeskDircetion.对面:
			MyRotation.eulerAngles = new Vector3(0f,180f,180f);
			vector3.x -= 3f;
			break;
              case DeskDircetion.左边:
			MyRotation.eulerAngles = new Vector3(0f,90f,180f);
			vector3.z -= 3f;
			break;
		}
		hupai.transform.position = vector3;
		hupai.transform.localRotation = MyRotation;
		//这是设置之前界面上的放大了的麻将相当于没放大的
		hupai.transform.localScale = ConstString.Scale;
		hupai.AddComponent<BoxCollider>();
		hupai.AddComponent<MjValueAttribute>().MjAttribute = mj;
		MJCreater.Draw(mj,hupai,Texture_MaJiang);
		
		ZiMoZaPai(hupai,direction, JintouTexiao);
	}
	
	#region 右边家手牌 上下波动 每局开始预置
	/// <summary>
	/// After the delay, places the right seat's hand objects in a row along +z, starting at z = −12
	/// and 2 units apart. They are renamed RightSP_ by index and parented; for example, 13 tiles
	/// end at z = 12. Positions are set before parenting, so they are world positions.
	/// </summary>
	IEnumerator DrawRightShouPai(float seconds)
	{
		
		yield return new WaitForSeconds(seconds);
		Vector3 rightPos = new Vector3(25f, 1.35f, -12f);
		
		RightRotation.eulerAngles = new Vector3(270f,90f,0f);
		for (int i=0; i<RightShouPai.Count; i++)
		{
			RightShouPai[i].transform.position=rightPos;
			RightShouPai[i].name="RightSP_"+i;
			RightShouPai[i].transform.parent=RightSPParent.transform;
			rightPos.z+=2f;
			
		}
	}
	#endregion
	
	#region 对面家手牌 上下波动 每局开始预置
	/// <summary>
	/// Same layout for the opposite seat, running along −x from x = 12, with DmSP_ names.
	/// </summary>
	IEnumerator DrawDmShouPai(float seconds)
	{
		
		yield return new WaitForSeconds(seconds);
		Vector3 dmPos = new Vector3(12f, 1.35f,25f);
		DmRotation.eulerAngles = new Vector3(270f,0f,0f);
		for (int i=0; i<DmShouPai.Count; i++)  
		{
			DmShouPai[i].transform.position=dmPos;
			DmShouPai[i].name="DmSP_"+i;
			DmShouPai[i].transform.parent=DmSPParent.transform;
			dmPos.x-=2f;
			
		}
	}
	#endregion
	#region 左边家手牌 上下波动 每局开始预置
	/// <summary>
	/// Same layout for the left seat, running along −z from z = 12. Renaming by index keeps the
	/// LeftSP_ numbers contiguous after tiles have been removed from the list.
	/// </summary>
	IEnumerator DrawLeftShouPai(float seconds)
	{
		
		yield return new WaitForSeconds(seconds);
		Vector3 leftPos = new Vector3(-25, 1.35f,12f);
		LeftRotation.eulerAngles = new Vector3(270f,270f,0f);
		for (int i=0; i<LeftShouPai.Count; i++)
		{
			LeftShouPai[i].transform.position=leftPos;
			LeftShouPai[i].name="LeftSP_"+i;
			LeftShouPai[i].transform.parent=LeftSPParent.transform;
			leftPos.z-=2f;
			
			
		}
	}
	#endregion
}
