/*
 * Builds and places the 3D tile objects for a four-seat mahjong table. It covers extra kong tiles
 * stacked on an existing pung, concealed kong tiles moved from a hand into a seat's exposed row,
 * the winning-hand display row, the last drawn tile, the opponents' and local hands, and flower
 * tiles. Most methods create tiles with CreatePai, attach the MaJiang data through
 * MjValueAttribute, and paint the face with MJCreater.Draw using Texture_MaJiang. Positions come
 * from fixed table coordinates plus running counters or collection counts, so the shared length
 * fields and dictionaries/lists must grow in step with the objects created and persist between
 * calls. MyRotation and the seat rotation fields are shared and are overwritten by each method
 * before use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class Dzmj_Main: GameParent {

	/// <summary>
	/// 碰杠动作
	/// 生成对应的牌，无躲相
	/// 要生成GameObjet的牌;当前牌对应的方位;被碰的哪家的方位
	/// </summary>
	/// <param name="mj"></param>
	/// <param name="MjObjects"></param>
	/// <param name="dir"></param>
	private GameObject DrawPengGang (MaJiang mj,Dictionary<string,GameObject> MjObjects,DeskDircetion dir)
	{
		// Stays null when no tile in MjObjects both equals mj and has PengEd set; GangNum below is
		// still incremented in that case.
		GameObject pengGang = null;
		// The new tile is offset 2 units from the matched pung tile along the axis for that seat,
		// e.g. for the left seat it goes from x to x+2 with y and z unchanged.
		foreach (GameObject go in MjObjects.Values) {
			if(go.GetComponent<MjValueAttribute>() != null)
			{
				MaJiang mjs = go.GetComponent<MjValueAttribute>().MjAttribute;
				if(mjs.Equals(mj))
				{
					if(mjs.PengEd)
					{
						Vector3 pos=Vector3.zero;
						switch(dir)
						{
						case DeskDircetion.左边:
							pos=new Vector3(go.transform.position.x+2,go.transform.position.y,go.transform.position.z);
							break;
						case DeskDircetion.对面:
							pos=new Vector3(go.transform.position.x,go.transform.position.y,go.transform.position.z-2);
							break;
						case DeskDircetion.右边:
							pos=new Vector3(go.transform.position.x-2,go.transform.position.y,go.transform.position.z);
							break;
						case DeskDircetion.当前:
							pos=new Vector3(go.transform.position.x,go.transform.position.y,go.transform.position.z+2);
							break;
						}
						// The name uses the current PengGangList count so each key is new, e.g.
						// with one earlier kong the tile is PengGang_1; Dictionary.Add would throw
						// on a repeated name.
						pengGang=CreatePai(pos,go.transform.rotation,"PengGang_"+PengGangList.Count);
						// mj is flagged as an exposed kong before it is attached to the new tile.
						mj.MingGang=true;
						pengGang.AddComponent<MjValueAttribute>().MjAttribute=mj;
						// PengGangPos keeps only the position of the most recently placed kong
						// tile.
						PengGangPos=pos;
						//设置layer属性，防止与手牌冲突
						pengGang.layer=15;
						//把碰杠的牌保存在碰杠的字典表中
						PengGangList.Add(pengGang.name,pengGang);
						//将麻将信息与GameObjet绑定在一起
						MJCreater.Draw(mj,pengGang,Texture_MaJiang);
						// Leaving the loop here means at most one kong tile is created per call.
						break;
					}
				}
			}
		}
		GangNum++;
		return pengGang;
	}
	
	/// <summary>
    /// 扣对后，创建暗杠的牌
	/// </summary>
	private void DrawKouTingAnGang(DeskDircetion direction,List<MaJiang> list)
	{
		// Each tile in list first advances that seat's LanPaiLength by 2 and is then placed from
		// the seat's base point, e.g. left seat with LeftLanPaiLength 0 becomes 2, giving z = -17
		// + 2 = -15.
		GameObject AnGangGo = null;
		Vector3 AnGangPos;
		List<GameObject> allAnGangGo=new List<GameObject>();
		switch (direction) {
			case DeskDircetion.左边:
				MyRotation.eulerAngles = new Vector3 (0, 90, 180);
				for(int i=0;i<list.Count;i++)
				{
					AnGangPos=new Vector3(-26.13f,0.8f,-17f);
					LeftLanPaiLength+=2.0f;
					AnGangPos.z=AnGangPos.z+LeftLanPaiLength;
					AnGangGo=CreatePai(AnGangPos,MyRotation,LeftLanPaiParent.transform,"LeftLanPai","LeftLanPai_"+LeftLanPaiMJs.Count);
					AnGangGo.layer=15;
					AnGangGo.AddComponent<MjValueAttribute>().MjAttribute=list[i];
					AnGangGo.GetComponent<MjValueAttribute>().MjAttribute.AnGang=true;
					LeftLanPaiMJs.Add(AnGangGo.name,AnGangGo);
					//将麻将信息与GameObjet绑定在一起
					MJCreater.Draw(list[i],AnGangGo,Texture_MaJiang);
					// For opponent seats, one hand tile object is removed from the end per kong
					// tile, so the hand must hold at least list.Count objects or the index goes
					// out of range.
					Destroy(LeftShouPai[LeftShouPai.Count-1]);
					LeftShouPai.RemoveAt(LeftShouPai.Count-1);
					// Tiles are created inactive and collected in allAnGangGo, which is handed to
					// HandLanPai after the switch.
					AnGangGo.active=false;
					allAnGangGo.Add(AnGangGo);
				}
				break;
			case DeskDircetion.对面:
				MyRotation.eulerAngles = new Vector3 (0, 180, 180);
				for(int i=0;i<list.Count;i++)
				{
					AnGangPos=new Vector3(-17f,0.8f,26.13f);
					DmLanPaiLength+=2.0f;
					AnGangPos.x=AnGangPos.x+DmLanPaiLength;
					AnGangGo=CreatePai(AnGangPos,MyRotation,DmLanPaiParent.transform,"DmLanPai","DmLanPai_"+DmLanPaiMJs.Count);
					AnGangGo.layer=15;
					AnGangGo.AddComponent<MjValueAttribute>().MjAttribute=list[i];
					AnGangGo.GetComponent<MjValueAttribute>().MjAttribute.AnGang=true;
					DmLanPaiMJs.Add(AnGangGo.name,AnGangGo);
					//将麻将信息与GameObjet绑定在一起
					MJCreater.Draw(list[i],AnGangGo,Texture_MaJiang);
					Destroy(DmShouPai[DmShouPai.Count-1]);
					DmShouPai.RemoveAt(DmShouPai.Count-1);
					AnGangGo.active=false;
					allAnGangGo.Add(AnGangGo);
				}
				break;
			case DeskDircetion.右边:
				MyRotation.eulerAngles = new Vector3 (0, 270, 180);
				for(int i=0;i<list.Count;i++)
				{
					AnGangPos=new Vector3(26.13f,0.8f,17f);
					RightLanPaiLength+=2.0f;
					AnGangPos.z=AnGangPos.z-RightLanPaiLength;
					AnGangGo=CreatePai(AnGangPos,MyRotation,RightLanPaiParent.transform,"RightLanPai","RightLanPai_"+RightLanPaiMJs.Count);
					AnGangGo.layer=15;
					AnGangGo.AddComponent<MjValueAttribute>().MjAttribute=list[i];
					AnGangGo.GetComponent<MjValueAttribute>().MjAttribute.AnGang=true;
					RightLanPaiMJs.Add(AnGangGo.name,AnGangGo);
					//将麻将信息与GameObjet绑定在一起
					MJCreater.Draw(list[i],AnGangGo,Texture_MaJiang);
					Destroy(RightShouPai[RightShouPai.Count-1]);
					RightShouPai.RemoveAt(RightShouPai.Count-1);
					AnGangGo.active=false;
					allAnGangGo.Add(AnGangGo);
				}
				break;
			case DeskDircetion.当前:
				MyRotation.eulerAngles = new Vector3 (0, 0, 180);
				for(int i=0;i<list.Count;i++)
				{
					AnGangPos=new Vector3(17f,0.8f,-26.13f);
					MyLanPaiLength+=2.0f;
					AnGangPos.x=AnGangPos.x-MyLanPaiLength;
					// The local seat removes the tile data from MyListMajiang and records it in
					// MyListLanPaiMJs instead of destroying objects; ShouPaiPaiXu then rebuilds
					// the hand objects from the shortened list.
					MyListMajiang.Remove(list[i]);
					AnGangGo=CreatePai(AnGangPos,MyRotation,MyLanPaiParent.transform,"MyLanPai","MyLanPai_"+MyLanPaiMJs.Count);
					AnGangGo.layer=15;
					MaJiang mj=list[i];
					mj.AnGang=true;
					MyListLanPaiMJs.Add(mj);
					MyLanPaiMJs.Add(AnGangGo.name,AnGangGo);
					
					//将麻将信息与GameObjet绑定在一起
					MJCreater.Draw(list[i],AnGangGo,Texture_MaJiang);
					AnGangGo.active=false;
					allAnGangGo.Add(AnGangGo);
				}
				ShouPaiPaiXu(false);
				break;
		}
		//烂牌动作
		StartCoroutine (HandLanPai(direction,allAnGangGo,0,3));
		// GangNum rises once per call, however many tiles list holds.
		GangNum++;
	}
	
	/// <summary>
	/// 创建胡牌的牌
	/// </summary>
	/// <param name="shouPai">Shou pai.</param>
	/// <param name="lanPaiList">Lan pai list.</param>
	/// <param name="huMj">Hu mj.</param>
	private void DrawHuPaiList(List<MaJiang> shouPai,List<MaJiang> lanPaiList,MaJiang huMj)
	{
		//生成位置
		Vector3 pos=new Vector3(-17.944f,20.19164f,-33.40831f);
		// All display tiles share this rotation and the fixed y and z of the starting point; only
		// x advances.
		MyRotation.eulerAngles=new Vector3(270,180,0);
		//如果少于17张麻将，所用的缩放
		Vector3 scaleV3=new Vector3(0.8f,0.8f,0.8f);
		//如果大于等于17张麻将，将所有的麻将进行缩放
		Vector3 haveScaleV3=new Vector3(0.7f,0.7f,0.7f);
		//当前所有正在胡牌显示的牌的张数
		int count=shouPai.Count+lanPaiList.Count+1;
		
		// count includes exposed tiles, hand tiles and the winning tile. At 17 or more the row
		// switches from step 1.67 and scale 0.8 to step 1.454 and scale 0.7, e.g. 13 + 3 + 1 = 17
		// uses the compact layout.
		for(int i=0;i<lanPaiList.Count;i++)
		{
			// Keys follow HuPaiList.Count, so the last tile added can later be looked up as
			// HuPaiFanXing_(Count-1), provided HuPaiList holds only keys from this sequence.
			GameObject go=CreatePai(pos,MyRotation,"HuPaiFanXing_"+HuPaiList.Count);
			MJCreater.Draw(lanPaiList[i],go,Texture_MaJiang);
			go.layer=12;

			if(count<17)
			{
				pos.x+=1.67f;
				go.transform.localScale=scaleV3;
			}
			else
			{
				pos.x+=1.454f;
				go.transform.localScale=haveScaleV3;
			}
			HuPaiList.Add(go.name,go);
		}
		
		//排序
		shouPai.Sort();
		
		// After exposed tiles, the hand starts 2.6 (or 1.688 compact) past the last one, wider
		// than the normal step, which leaves a gap; with no exposed tiles the hand starts at the
		// initial point.
		if(HuPaiList.Count>0)
		{
			if(count<17)
			{
				pos=new Vector3(HuPaiList["HuPaiFanXing_"+(HuPaiList.Count-1)].transform.position.x+2.6f,20.19164f,-33.40831f);
			}
			else
			{
				pos=new Vector3(HuPaiList["HuPaiFanXing_"+(HuPaiList.Count-1)].transform.position.x+1.6882873f,20.19164f,-33.40831f);
			}
			
		}
		for(int i=0;i<shouPai.Count;i++)
		{
			GameObject go=CreatePai(pos,MyRotation,"HuPaiFanXing_"+HuPaiList.Count);
			MJCreater.Draw(shouPai[i],go,Texture_MaJiang);
			go.layer=12;

			if(count<17)
			{
				pos.x+=1.67f;
				//设置胡牌时,背面图上显出的麻将的大小
				go.transform.localScale=scaleV3;
			}
			else
			{
				pos.x+=1.454f;
				//设置胡牌时,背面图上显出的麻将的大小,当张数大于等于17张时
				go.transform.localScale = haveScaleV3;
			}
			HuPaiList.Add(go.name,go);
		}
		if(count<17)
		{
			pos=new Vector3(HuPaiList["HuPaiFanXing_"+(HuPaiList.Count-1)].transform.position.x+2.6f,20.19164f,-33.40831f);
		}
		else
		{
			pos=new Vector3(HuPaiList["HuPaiFanXing_"+(HuPaiList.Count-1)].transform.position.x+1.6882873f,20.19164f,-33.40831f);
		}
		
		// The winning tile is set apart from the hand by the same enlarged gap.
		GameObject hugo=CreatePai(pos,MyRotation,"HuPaiFanXing_"+HuPaiList.Count);
		MJCreater.Draw(huMj,hugo,Texture_MaJiang);
		//设置胡牌的牌大小,显示的位置
		if(count<17)
		{
			hugo.transform.localScale=scaleV3;
		}
		else
		{
			hugo.transform.localScale=haveScaleV3;
		}
		hugo.layer=12;
		HuPaiList.Add(hugo.name,hugo);
	}
	
	/// <summary>
	///胡牌 
	/// 创建最后一张手牌
	/// </summary>
	/// <param name="direction">Direction.</param>
	private void HuPaiLaiZi(MaJiang mj,DeskDircetion direction,List<GameObject> shoupai)
	{		
		// The last object of shoupai is reused rather than created, so shoupai must not be empty.
		GameObject go=shoupai[shoupai.Count-1];
		Transform transform=go.transform;
		Vector3 pos=transform.position;
		// The tile moves 3 units further in the direction that seat's hand runs, e.g. local x+3,
		// right z+3, opposite x-3, left z-3, separating it from the rest of the hand.
		switch (direction) {
			case DeskDircetion.当前:
				pos.x+=3;
				MyRotation.eulerAngles=new Vector3(180,180,0);
				break;
			case DeskDircetion.右边:
				MyRotation.eulerAngles=new Vector3(0,270,180);
				pos.z+=3;
				break;
			case DeskDircetion.对面:
				MyRotation.eulerAngles=new Vector3(0,180,180);
				pos.x-=3;
				break;
			case DeskDircetion.左边:
				MyRotation.eulerAngles=new Vector3(0,90,180);
				pos.z-=3;
				break;
		}
		go.transform.position=pos;
		go.transform.localRotation=MyRotation;
		go.transform.localScale=ConstString.Scale;
		// The collider and data component are added before ZiMoZaPai receives the object.
		go.AddComponent<BoxCollider>();
		go.AddComponent<MjValueAttribute>().MjAttribute=mj;
		//将麻将信息与GameObjet绑定在一起
		MJCreater.Draw(mj,go,Texture_MaJiang);
		ZiMoZaPai(go,direction);	}
	
	
	
	/// <summary>
	/// 排列右边玩家手牌
	/// </summary>
	IEnumerator DrawRightShouPai(float seconds)
	{
		// After the delay, tiles are placed from (25, 1.35, -12) with z rising by 2, and are
		// renamed RightSP_i by their current index; for 13 tiles the last lands at z = 12.
		yield return new WaitForSeconds (seconds);
		//进行右边玩家的手牌的麻将摆放
		Vector3 rightPos=new Vector3(25f,1.35f,-12);
		RightRotation.eulerAngles=new Vector3(270,90,0);
		int i=0;
		while(i<RightShouPai.Count)
		{
			RightShouPai[i].transform.position=rightPos;
			RightShouPai[i].name="RightSP_"+i;
			RightShouPai[i].transform.parent=RightSPParent.transform;
			rightPos.z+=2;
			i=i+1;
		}
	}

	/// <summary>
	/// 排列对面手牌
	/// </summary>
	IEnumerator DrawDmShouPai(float seconds)
	{
		// After the delay, tiles start at x = 12 and step -2, renamed DmSP_i by index and
		// reparented under DmSPParent.
		yield return new WaitForSeconds (seconds);
		//进行对面玩家的手牌的麻将摆放
		Vector3 dmPos=new Vector3(12f,1.35f,25);
		DmRotation.eulerAngles=new Vector3(270,0,0);
		int i=0;
		while(i<DmShouPai.Count)
		{
			DmShouPai[i].transform.position=dmPos;
			DmShouPai[i].name="DmSP_"+i;
			DmShouPai[i].transform.parent=DmSPParent.transform;
			dmPos.x-=2;
			i=i+1;
		}
	}

	/// <summary>
	/// 左边玩家手牌
	/// </summary>
	IEnumerator DrawLeftShouPai(float seconds)
	{
		// After the delay, tiles start at z = 12 and step -2, renamed LeftSP_i by index and
		// reparented under LeftSPParent.
		yield return new WaitForSeconds (seconds);
		//进行左边玩家的手牌的麻将摆放
		Vector3 leftPos=new Vector3(-25f,1.35f,12);
		LeftRotation.eulerAngles=new Vector3(270,270,0);
		int i = 0;
		while(i<LeftShouPai.Count)
		{
			LeftShouPai[i].transform.position=leftPos;
			LeftShouPai[i].name="LeftSP_"+i;
			LeftShouPai[i].transform.parent=LeftSPParent.transform;
			leftPos.z-=2;
			i=i+1;
		}
	}
	
	/// <summary>
	///排序
	/// 重新生成并排列当前玩家的手牌
	/// </summary>
	public void ShouPaiPaiXu(bool isChuPai = false)
	{
		// Each old hand object is destroyed together with the scene object found by the name
		// "zhezhao_" plus its name.
		foreach (GameObject go in MyShouPai) {
			Destroy(GameObject.Find("zhezhao_"+go.name));
			Destroy(go);
		}

		//移除玩家手里剩余的标签是MySp的游戏物体
		MyShouPai.RemoveAll((item)=>{return item.tag=="MySP";});

		//排序
		MyListMajiang.Sort();
		//生成位置
		Vector3 pos=new Vector3(-20,1.35f,-25);
		// The hand is rebuilt from the sorted MyListMajiang starting at x = -20 and stepping 2,
		// e.g. 14 tiles span x = -20 to 6, named MySp_0 onward.
		MyRotation.eulerAngles=new Vector3(270,180,0);
		
		//循环生成手牌
		for(int i=0;i<MyListMajiang.Count;i++)
		{
			//生成手牌
			GameObject go=CreatePai(pos,MyRotation,MySPParent.transform,"MySP","MySp_"+i);
			MJCreater.Draw(MyListMajiang[i],go,Texture_MaJiang);
			go.layer=10;
			MyShouPai.Add(go);
			//设置下张牌的生成位置
			pos.x+=2f;
			go.AddComponent<BoxCollider>();
			go.AddComponent<MjValueAttribute>().MjAttribute=MyListMajiang[i];
			// The click action is added only when neither ting nor tuoguan is active. Under
			// tuoguan the tile is tinted with the KouTing colour and emission and gets
			// DZMJ_TingPaiAction only if ting is also active.
			if(!IsTingPaiIng && !IsTuoGuanIng && go.GetComponent<DZMJ_MjAction>()==null)
			{
				go.AddComponent<DZMJ_MjAction>();
			}
			
			if(IsTuoGuanIng)
			{
				go.renderer.material.SetColor ("_Color", ConstString.KouTingColor);
				go.renderer.material.SetFloat ("_Emission", ConstString.KouTingEmission);
				if(IsTingPaiIng)
				{
					go.AddComponent<DZMJ_TingPaiAction>();
				}
			}
		}
		// Without ting the hu hint is removed; with ting the hupaitishi entry in DuoXuan is only
		// deactivated.
		if(!IsTingPaiIng)
		{
			RemoveHuPaiTiShi();
		}else{
			DuoXuan["hupaitishi"].SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// 创建花牌图片
	/// </summary>
	private GameObject DrawHuaPaiList(DeskDircetion direction,List<MaJiang> huaPaiList)
	{
		// Returns the last flower created, or null when huaPaiList is empty.
		GameObject go=null;
		switch(direction)
		{
			case DeskDircetion.当前:
				foreach(MaJiang mj in huaPaiList)
				{
					// The parent is looked up by scene name on every iteration, so that object
					// must exist in the scene when this runs.
					GameObject selfParent=GameObject.Find("SelfHuaPaiParent");
					// The position uses the seat list's count before the add, so each flower steps
					// 2.07; e.g. the third local flower (Count 2) lands at x = 20.2 - 4.14 =
					// 16.06.
					Vector3 selfPos=new Vector3(20.2f-MyHuaPaiList.Count*2.07f,0.8f,-22.35f);			
					MyRotation.eulerAngles = new Vector3 (0,0, 180);
					GameObject huaPaiPrefab=CreatePai(selfPos,MyRotation,selfParent.transform,"HuaPai","SelfHuaPai_"+MyHuaPaiList.Count,false);
					MJCreater.Draw(mj,huaPaiPrefab,Texture_MaJiang);
					go=huaPaiPrefab;
					MyHuaPaiList.Add(huaPaiPrefab);
				}
				break;
			case DeskDircetion.右边:
				foreach(MaJiang mj in huaPaiList)
				{
					GameObject rightParent=GameObject.Find("RightHuaPaiParent");
					Vector3 rightPos=new Vector3(22.35f,0.8f,20.2f-RightHuaPaiList.Count*2.07f);
					RightRotation.eulerAngles = new Vector3 (0, 270, 180);
					GameObject huaPaiPrefab=CreatePai(rightPos,RightRotation,rightParent.transform,"HuaPai","RightHuaPai_"+RightHuaPaiList.Count,false);
					MJCreater.Draw(mj,huaPaiPrefab,Texture_MaJiang);
					go=huaPaiPrefab;
					RightHuaPaiList.Add(huaPaiPrefab);
				}
				break;
			case DeskDircetion.对面:
				foreach(MaJiang mj in huaPaiList)
				{
					GameObject dmParent=GameObject.Find("DMHuaPaiParent");
					Vector3 dmPos=new Vector3(-20.2f+DmHuaPaiList.Count*2.07f,0.8f,22.35f);
					DmRotation.eulerAngles = new Vector3 (0, 180, 180);
					GameObject huaPaiPrefab=CreatePai(dmPos,DmRotation,dmParent.transform,"HuaPai","DMHuaPai_"+DmHuaPaiList.Count,false);
					MJCreater.Draw(mj,huaPaiPrefab,Texture_MaJiang);
					DmHuaPaiList.Add(huaPaiPrefab);
					go=huaPaiPrefab;
				}
				break;
			case DeskDircetion.左边:
				foreach(MaJiang mj in huaPaiList)
				{
					GameObject leftParent=GameObject.Find("LeftHuaPaiParent");
					Vector3 leftPos=new Vector3(-22.35f,0.8f,-20.2f+LeftHuaPaiList.Count*2.07f);
					LeftRotation.eulerAngles = new Vector3 (0, 90, 180);
					GameObject huaPaiPrefab=CreatePai(leftPos,LeftRotation,leftParent.transform,"HuaPai","LeftHuaPai_"+LeftHuaPaiList.Count,false);
					MJCreater.Draw(mj,huaPaiPrefab,Texture_MaJiang);
					go=huaPaiPrefab;
					LeftHuaPaiList.Add(huaPaiPrefab);
				}
				break;
		}
		return go;
	}
	
	
		
}
