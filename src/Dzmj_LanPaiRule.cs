/*
 * Holds static mahjong rule checks over lists of MaJiang tiles: which chow, pung and kong claims a
 * hand allows, whether a hand plus one tile wins, and which tiles complete or can be discarded
 * from a waiting hand. IsHuPai is the hub. It appends the candidate tile and tries IsShiSanYao,
 * IsQiXiaoDui, IsBuKao, IsZuHeLong and then IsPingHu, stopping at the first match. IsTingPai and
 * the TingPai and HuPaiTiShi methods call it once per tile code. FindDuiZi, FindDuiZiCounts,
 * IsLanPaiRule and ShouPaiAnGang sort the list they receive, and CheckHu empties it. Tile identity
 * rests on MaJiang.Equals, Sort and ToInt.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 规则类
/// </summary>
public class Dzmj_LanPaiRule {
	
	/// <summary>
	/// 吃牌
	/// </summary>
	/// <param name="spList">手牌列表</param>
	/// <param name="mj">牌</param>
	/// <returns></returns>
	public static List<MaJiang> ChiPai(List<MaJiang> spList,MaJiang mj){
		// Works on a copy, so the caller's hand is left unchanged. HuaSe, ZiSe and ShiSe tiles
		// return an empty list at once.
		List<MaJiang> prList = new List<MaJiang>();
		prList.AddRange(spList);
		List<MaJiang> cpList = new List<MaJiang>();
		if(mj.Suite==Suite.HuaSe || mj.Suite == Suite.ZiSe || mj.Suite == Suite.ShiSe){
			return cpList;
		}
		List<MaJiang> removeList = new List<MaJiang>();
		foreach(MaJiang m in prList){
			if(m.Suite!=mj.Suite){
				removeList.Add(m);
			}
		}
		foreach(MaJiang m in removeList){
			prList.Remove(m);
		}
		List<MaJiang> list1 = new List<MaJiang>();
		List<MaJiang> list2 = new List<MaJiang>();
		List<MaJiang> list3 = new List<MaJiang>();
		List<MaJiang> list4 = new List<MaJiang>();
		// Buckets same-suit tiles by their offset from mj: list1 holds mj+2, list2 mj+1, list3
		// mj−1 and list4 mj−2.
		foreach(MaJiang m in prList){
			if(m.Num-2==mj.Num ){
				list1.Add(m);
			}else if(m.Num-1==mj.Num){
				list2.Add(m);
			}else if(m.Num+1==mj.Num){
				list3.Add(m);
			}else if(m.Num+2==mj.Num){
				list4.Add(m);
			}
		}

		// Each possible run adds two hand tiles, so the result is a flat list of pairs. For
		// example, mj=5 with 3,4,6,7 in hand yields [7,6,6,4,4,3]; an empty list means no chow.
		if(list1.Count>0 && list2.Count>0){
			cpList.Add(list1[0]);
			cpList.Add(list2[0]);
		}
		if(list2.Count>0 && list3.Count>0){
			cpList.Add(list2[0]);
			cpList.Add(list3[0]);
		}
		if(list3.Count>0 && list4.Count>0){
			cpList.Add(list3[0]);
			cpList.Add(list4[0]);
		}
		return cpList;
	}
	/// <summary>
	/// 碰牌
	/// </summary>
	/// <param name="spList">手牌列表</param>
	/// <param name="mj">牌</param>
	/// <returns></returns>
	public static bool PengPai(List<MaJiang> spList,MaJiang mj){
		List<MaJiang> pengList = new List<MaJiang>();
		foreach(MaJiang m in spList){
			if(m.Equals(mj)){
				pengList.Add(m);
			}
		}
		if(pengList.Count>=2){
			return true;
		}
		return false;
	}
	/// <summary>
	/// 检查碰牌后是否杠牌
	/// </summary>
	/// <param name="lpList">碰牌列表</param>
	/// <param name="shouPai">手牌列表</param>
	/// <returns></returns>
	public static List<MaJiang> JianGang(List<MaJiang> lpList,List<MaJiang> shouPai){
		List<MaJiang> glist = new List<MaJiang>();
		List<MaJiang> lplist = new List<MaJiang>();
		// Collects the distinct tiles flagged Peng. Any hand tile equal to one of them is returned
		// once.
		foreach(MaJiang m in lpList){
			if(m.Peng && !lplist.Contains(m)){
				lplist.Add(m);
			}
		}
		foreach(MaJiang m in shouPai){
			if(lplist.Contains(m) && !glist.Contains(m)){
				glist.Add(m);
			}
		}
		return glist;
	}
	/// <summary>
	/// 检查手牌中的杆牌
	/// </summary>
	/// <param name="shouPai">手牌</param>
	/// <returns></returns>
	public static List<MaJiang> ShouPaiAnGang(List<MaJiang> shouPai){		
		List<MaJiang> gList = new List<MaJiang>();
		// Sorts the caller's list in place so equal tiles sit together, and a run of four adds
		// that tile four times. For example, sorted [a,a,a,a,b] yields [a,a,a,a], after which i+3
		// reaches Count and the loop stops.
		shouPai.Sort();
		for(int i=0;i<shouPai.Count;i++){
			if(i+3>=shouPai.Count){
				break;
			}
			if(shouPai[i].Equals(shouPai[i+1])){
				if(shouPai[i].Equals(shouPai[i+2])){
					if(shouPai[i].Equals(shouPai[i+3])){
						gList.Add(shouPai[i]);
						gList.Add(shouPai[i]);
						gList.Add(shouPai[i]);
						gList.Add(shouPai[i]);
						i = i+3;
					}
				}
			}
		}
		return gList;
	}

	/// <summary>
	/// 检查是否胡牌
	/// </summary>
	/// <param name="spList">手牌列表</param>
	/// <returns></returns>
	public static bool IsHuPai(List<MaJiang> spList,List<MaJiang> lpList, MaJiang mj){
		// An empty hand never wins. The candidate mj is appended to a copy, and the special shapes
		// are tried before the standard one.
		if(spList == null || spList.Count <= 0) return false;

		List<MaJiang> shoupai = new List<MaJiang>(spList);

		shoupai.Add(mj);

		if(IsShiSanYao(shoupai)){
			return true;
		}

		if(IsQiXiaoDui(shoupai)){
			return true;
		}

		if(IsBuKao(shoupai,true)){
			return true;
		}

		List<MaJiang> temp = new List<MaJiang>(spList);
		temp.Add(mj);

		// IsZuHeLong is the only check here that also looks at the melds in lpList.
		if(IsZuHeLong(temp,lpList)){
			return true;
		}

		if(IsPingHu(shoupai)){
			return true;
		}

		return false;
	}
	/// <summary>
	/// 检查是否平胡
	/// </summary>
	/// <param name="mjlist">牌</param>
	/// <returns></returns>
	public static bool IsPingHu(List<MaJiang> mjlist){
		// A standard hand is some sets of three plus one pair, so only sizes 2, 5, 8, 11 and 14
		// are checked.
		int num = mjlist.Count;
		if(num==2||num==5||num==8|| num == 11 || num == 14)
		{			
			List<MaJiang> DZList = FindDuiZi(mjlist);//找出对子牌列表	

			if(DZList.Count <= 0 ){ 
				return false;				
			}else{
				List<MaJiang> tempList;
				// Tries each distinct pair as the eye on a fresh copy. For example, 2,2,3,4,5 of
				// one suit removes 2,2 and leaves 3,4,5, which CheckHu clears as a run.
				for(int j=0; j<DZList.Count;j++)
				{
					tempList = new List<MaJiang>();
					tempList.AddRange(mjlist);
					tempList.Remove(DZList[j]);
					tempList.Remove(DZList[j]);//过滤掉对子
					if(tempList.Count == 0){
						return true;
					}
					tempList.Sort();
					if(CheckHu(tempList)){	 
						return true;
					}
				}	
			}
		}
		return false;
	}
	/// <summary>
	/// 迭带检查平胡
	/// </summary>
	/// <param name="hulist"></param>
	/// <returns></returns>
	public static bool CheckHu(List<MaJiang> hulist){
		// Expects a sorted list and consumes it. Each pass removes a triplet, or failing that a
		// run, starting at the lowest tile, and recurses until the list is empty (win) or no set
		// fits (no win).
		if(hulist.Count == 0)return true;
		if(hulist.Count > 0 && hulist.Count < 3){
			return false;
		}
		if(hulist[0].Equals(hulist[1]) && hulist[0].Equals(hulist[2])){
			//是刻子
			hulist.Remove(hulist[0]);
			hulist.Remove(hulist[0]);
			hulist.Remove(hulist[0]);
			return CheckHu(hulist);
			
		}
		// HuaSe, ZiSe and ShiSe tiles can only leave as triplets, so a lowest tile of those suites
		// that is not a triplet fails the hand.
		if(hulist[0].Suite == Suite.ZiSe || hulist[0].Suite == Suite.ShiSe || hulist[0].Suite == Suite.HuaSe){
			return false;
		}
		MaJiang first = hulist[0];
		// A run is the lowest tile plus the tiles whose ToInt is one and two higher. Remove drops
		// the first equal element of each.
		if(hulist.Contains(new MaJiang(first.ToInt() + 1)) && hulist.Contains(new MaJiang(first.ToInt() + 2))){
			//是顺子
			hulist.Remove(first);
			hulist.Remove(new MaJiang(first.ToInt() + 1));
			hulist.Remove(new MaJiang(first.ToInt() + 2));
			return CheckHu(hulist);
		}
		return false;
		
	}
	
	/// <summary>
	/// 获得麻将列表中的对子牌列表
	/// </summary>
	/// <param name="mjlist"></param>
	/// <returns></returns>
	private static List<MaJiang> FindDuiZi(List<MaJiang> mjlist){
		List<MaJiang> DZList = new List<MaJiang>();//对子牌列表
		if(mjlist.Count < 2){
			return DZList;
		}
		// Sorts the caller's list in place. Each value found in adjacent equal tiles is listed
		// once, so four of a kind still gives one entry.
		mjlist.Sort();
		for(int i=0;i<mjlist.Count;i++)
		{
			if(i+1 >= mjlist.Count){break;}
			if(mjlist[i].Equals(mjlist[i+1])){
				i++;
				if(!DZList.Contains(mjlist[i]))
					DZList.Add(mjlist[i]);
			}
		}
		return DZList;
	}
	/// <summary>
	/// 组合龙规则：1.存在两个对子，且其他牌全部存在龙的组合；2.碰牌三带一，且对子数量为1
	/// </summary>
	/// <param name="spList">手牌</param>
	/// <param name="lpList">碰牌</param>
	/// <returns></returns>
	public static bool IsZuHeLong(List<MaJiang> spList,List<MaJiang> lpList){
		List<MaJiang> duiList = new List<MaJiang>();
		List<MaJiang> tempList; 
		// With melds (four or fewer), the hand must hold exactly one distinct pair. The tiles left
		// after removing it must pass ZulHeLongHelp.
		if(lpList.Count > 0){ //碰牌三张一对，判断该规则满足条件
			if(lpList.Count > 4) return false;
			duiList = FindDuiZi(spList);//找出对子牌列表	
			if(duiList.Count != 1){
				return false;
			}
			tempList = new List<MaJiang>(spList);
			MaJiang mj = duiList[0];
			tempList.Remove(mj);
			tempList.Remove(mj);
			if(ZulHeLongHelp(tempList)){
				return true;
			}
		}else{
			// Without melds there must be exactly two distinct pairs. Each is tried as the eye,
			// then one run or triplet is removed so that nine tiles remain for ZulHeLongHelp.
			duiList = FindDuiZi(spList);//找出对子牌列表	
			
			if(duiList.Count !=2){
				return false;
			}
			for(int i = 0; i<duiList.Count; i++){
				tempList = new List<MaJiang>(spList);
				MaJiang mj = duiList[i];
				
				tempList.Remove(mj);
				tempList.Remove(mj);
				tempList.Sort();
				int count = tempList.Count;
				for(int a = 0;a<count;a++){
				    if(a+2>=tempList.Count || tempList.Count < 9) break;
				
					// In the sorted list, three consecutive ToInt values form a run. After a
					// failed try the tiles are put back and re-sorted, so the scan continues on
					// the same layout.
					if(tempList[a].ToInt()== (tempList[a+2].ToInt() - 2) && tempList[a+1].ToInt() + 1 == tempList[a+2].ToInt()){
					    MaJiang m = tempList[a];
						MaJiang m1 = tempList[a+1];
						MaJiang m2 = tempList[a+2];
						tempList.Remove(m);
						tempList.Remove(m1);
						tempList.Remove(m2);
						if(ZulHeLongHelp(tempList)){
							return true;
						}
						tempList.Add(m);
						tempList.Add(m1);
						tempList.Add(m2);
						tempList.Sort();
					}else if(tempList[a].ToInt() == tempList[a+2].ToInt() && tempList[a+1].ToInt() == tempList[a+2].ToInt()){
						MaJiang m = tempList[a];
						tempList.Remove(m);
						tempList.Remove(m);
						tempList.Remove(m);
						if(ZulHeLongHelp(tempList)){
							return true;
						}
						tempList.Add(m);
						tempList.Add(m);
						tempList.Add(m);
						tempList.Sort();
						// Moves past the rest of the triplet so that the same three tiles are not
						// tried again.
						a = a+2;
					}
				}
			}
		}
		return false;
	}
	
	private static bool ZulHeLongHelp(List<MaJiang> mjlist){//规则是：万、饼、索三门各三张，且每门都是龙牌型
		// Needs exactly nine Wan, Bing and Suo tiles. Each suite must hold three tiles stepping by
		// 3, and the suites must start on different numbers: for example Wan 1,4,7; Bing 2,5,8;
		// Suo 3,6,9.
		if(mjlist.Count != 9) return false;

		bool rt = false;
		List<MaJiang> sList = new List<MaJiang>();
		List<MaJiang> bList = new List<MaJiang>();
		List<MaJiang> wList = new List<MaJiang>();

		mjlist.Sort();
		
		foreach(MaJiang m in mjlist){
			if(m.Suite == Suite.Wan){
				sList.Add(m);
			}else if(m.Suite == Suite.Bing){
				bList.Add(m);
			}else if(m.Suite == Suite.Suo){
				wList.Add(m);
			}else{
				return false;
			}
		}
		
		//分别检查三门牌的情况
		if(sList.Count <= 0 || bList.Count <= 0 || wList.Count <=0) return false;

		if(sList[0].Num == bList[0].Num || sList[0].Num == wList[0].Num || bList[0].Num == wList[0].Num)//如果任意两门牌的起始牌相同，则不是龙牌型
		{
			return false;
		}

		if(IsLanPaiRule(sList) && IsLanPaiRule(bList) && IsLanPaiRule(wList))
		{
			return true;
		}
		
		return rt;
	}
		
	
	/// <summary>
	/// 检查是否全不靠胡牌规则
	/// </summary>
	/// <param name="mjlist"></param>
	/// <param name="isQuanBuKao"></param>
	/// <returns></returns>
	public static bool IsBuKao(List<MaJiang> mjlist, bool isQuanBuKao)
	{
		// Only 14-tile hands qualify. Sorting first lets any duplicate be caught by comparing each
		// ToInt with the previous one.
		if(mjlist.Count != 14) return false;
		
		
		List<MaJiang> swMJList = new List<MaJiang>();  //万牌
		List<MaJiang> btMJList = new List<MaJiang>();  //饼牌
		List<MaJiang> tlMJList = new List<MaJiang>();  //索牌
		
		int count_alltype  = 0;
		
		int prevMJ = 0;
		mjlist.Sort();
		
		foreach(MaJiang m in mjlist){
			
			if(m.ToInt() == prevMJ){//不能有相同的牌
				return false;
			}
			
			prevMJ = m.ToInt();
			
			if(m.Suite == Suite.Wan){
				swMJList.Add(m);
			}else if(m.Suite == Suite.Bing){
				btMJList.Add(m);
			}else if(m.Suite == Suite.Suo){
				tlMJList.Add(m);
			}else if(m.Suite == Suite.ZiSe || m.Suite == Suite.HuaSe){
				count_alltype = count_alltype + 1;
			}
		}
		
		if(swMJList.Count <= 0 || btMJList.Count <= 0 || tlMJList.Count <=0) return false;
		
		//字牌和花牌的数目
		if(isQuanBuKao){
			if(count_alltype < 5) return false;
		}else if(count_alltype != 7) return false;
		
		//各门牌的初值不能一样
		if(swMJList[0].Num == btMJList[0].Num || swMJList[0].Num == tlMJList[0].Num || btMJList[0].Num == tlMJList[0].Num) return false;
		
		
		//判断牌的数值是否有相同的
		List<int> tempArray = new List<int>();
		// Numbers are pooled across the three suits and must all differ, so no number appears in
		// two suits.
		foreach(MaJiang m in swMJList){
			tempArray.Add(m.Num);
		}
		foreach(MaJiang m in btMJList){
			tempArray.Add(m.Num);
		}
		foreach(MaJiang m in tlMJList){
			tempArray.Add(m.Num);
		}
		tempArray.Sort();
		
		for(byte i = 0;i<tempArray.Count-1;i++){
			if(tempArray[i] == tempArray[i+1])
			{
				return false;
			}
		}
		
		
		
		if(isQuanBuKao)
		{
			//检查万牌
			if(!QuanBuKaoHelp(swMJList)) return false;
			if(!QuanBuKaoHelp(btMJList)) return false;
			if(!QuanBuKaoHelp(tlMJList)) return false;
		}else
		{
			// In the other variant the Wan count selects the allowed split of the three suits, and
			// any suit of three must step by 3. A Wan count outside 1 to 3 fails.
			switch(swMJList.Count)
			{
			case 1:
				if(btMJList.Count != 3 || tlMJList.Count != 3) return false;//饼和条的数目必须是3
				if(!IsLanPaiRule(btMJList) || !IsLanPaiRule(tlMJList)) return false;
				break;
			case 2:
				if((btMJList.Count == 2 && tlMJList.Count !=3) || (btMJList.Count == 3 && tlMJList.Count != 2)) return false;
				
				//两张万牌的差值为3或6
				int swd = Math.Abs(swMJList[0].Num - swMJList[1].Num);
				if(swd != 3 && swd != 6) return false;
				
				//第二和第三门牌中，一个门牌数是3，另一个门牌数是2时，判断规则：三张为龙牌型，两张差值为3或6
				if(btMJList.Count == 3){
					if(!IsLanPaiRule(btMJList)) return false;
					
					int tld = Math.Abs(tlMJList[0].Num - tlMJList[1].Num);
					if(tld != 3 && tld != 6) return false;
				}else{
					if(!IsLanPaiRule(tlMJList)) return false;

					int btd = Math.Abs(btMJList[0].Num -btMJList[1].Num);
					if(btd != 3 && btd != 6) return false;
				}
				break;
			case 3:
				if((btMJList.Count == 3 && tlMJList.Count != 1) || (btMJList.Count == 1 && tlMJList.Count != 3)) return false;
				
				if(!IsLanPaiRule(swMJList)) return false;
				
				if(btMJList.Count == 3){
					if(!IsLanPaiRule(btMJList)) return false;					
				}else if(!IsLanPaiRule(tlMJList)) return false;
				
				
				break;
			default:
				return false;
			}
		}		
		
		return true;
	}
	/// <summary>
	/// 全不靠help
	/// </summary>
	/// <param name="mjList"></param>
	/// <returns></returns>
	private static bool QuanBuKaoHelp(List<MaJiang> mjList)
	{
		if(mjList.Count > 3) return false;
	
		if(mjList.Count == 3)//3个的时候判断三张是不是龙牌型
		{
			if(!IsLanPaiRule(mjList)) return false;
		}else if(mjList.Count == 2){//2个的时候判断两个的差值为3或6
			int tlDif = Math.Abs(mjList[0].Num - mjList[1].Num);
			if(tlDif != 3 && tlDif != 6) return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// 判断牌是不是龙牌型，规则：差值为3
	/// </summary>
	/// <param name="mjlist"></param>
	/// <returns></returns>
	private static bool IsLanPaiRule(List<MaJiang> mjlist)
	{
		// Sorts the caller's list in place. The three tiles must rise by exactly 3 each, as in
		// 1,4,7 or 3,6,9.
		if(mjlist.Count  != 3) return false;
		
		
		mjlist.Sort();
		for(int i =0; i<mjlist.Count-1;i++){
			int dif = mjlist[i].Num + 3;
			if(dif != mjlist[i+1].Num){
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// 检查七小对牌规则：2张牌组合，有7组
	/// </summary>
	/// <param name="mjlist"></param>
	/// <returns></returns>
	public static bool IsQiXiaoDui(List<MaJiang> mjlist)
	{
		if(mjlist.Count != 14) return false;
		
		// FindDuiZiCounts counts four identical tiles as two pairs, so such a hand can pass here.
		if(FindDuiZiCounts(mjlist) == 7)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// 判断是不是十三幺规则 
	/// </summary>
	/// <param name="mjlist"></param>
	/// <returns></returns>
	public static bool IsShiSanYao(List<MaJiang> mjlist)
	{
		if(mjlist.Count != 14) return false;
		// Exactly one pair plus all thirteen codes below fills the 14 tiles.
		int countOfDuiZi = FindDuiZiCounts(mjlist);
		if(countOfDuiZi != 1) return false;
		
		
		MaJiang[] neededArray = new MaJiang[13]
		{
			new MaJiang(17),																 //一万 值为1
			new MaJiang(25),																//九万 值为9
			new MaJiang(33),								//一饼 值为1
			new MaJiang(41),								//九饼 值为9
			new MaJiang(49),			//一索 值为1
			new MaJiang(57),			//九索 值为9
			new MaJiang(65),			//东 值为1
			new MaJiang(66),			//西 值为2
			new MaJiang(67),			//南 值为3
			new MaJiang(68),			//北 值为4
			new MaJiang(81),			//中 值为1
			new MaJiang(82),			//发 值为2 
			new MaJiang(83) 			//白板 值为3
		  };
		  

		List<MaJiang> duizi = new List<MaJiang>();
		foreach(MaJiang m in neededArray){
			if(!mjlist.Contains(m)){
				return false;
			}

		}
	   
		return true;
	}
	/// <summary>
	/// 计算该牌的听牌数
	/// </summary>
	/// <param name="spList">手牌列表</param>
	/// <param name="mj">牌</param>
	/// <returns></returns>
	public static List<MaJiang> TingPai(List<MaJiang> spList, MaJiang mj){
		List<MaJiang> rt = new List<MaJiang>();
		List<MaJiang> shouPai = new List<MaJiang>();
		List<MaJiang> all = new List<MaJiang>();
		shouPai.AddRange(spList);
		shouPai.Add(mj);
		all.AddRange(shouPai);
		// For each distinct tile of the hand plus mj, removes one copy and keeps that tile when
		// the rest is waiting. Each tile is added back afterwards, so the list's contents stay the
		// same while its order changes.
		foreach(MaJiang m in shouPai){
			if(rt.Contains(m))continue;
			all.Remove(m);
			if(IsTingPai(all)){
				rt.Add(m);
			}
			all.Add(m);
		}
		return rt;
	}
	/// <summary>
	/// 计算该牌的听牌数
	/// </summary>
	/// <param name="spList">手牌列表</param>
	/// <returns></returns>
	public static List<MaJiang> TingPai(List<MaJiang> spList){
		List<MaJiang> rt = new List<MaJiang>();
		List<MaJiang> shouPai = new List<MaJiang>(spList);
		List<MaJiang> all = new List<MaJiang>(spList);
		foreach(MaJiang m in shouPai){
			if(rt.Contains(m))continue;
			all.Remove(m);
			if(IsTingPai(all,new List<MaJiang>())){
				rt.Add(m);
			}
			all.Add(m);
		}
		return rt;
	}

	/// <summary>
	/// 判断是否听牌
	/// </summary>
	/// <param name="spList">手牌列表</param>
	/// <param name="lpList">碰牌列表</param>
	/// <returns></returns>
	public static bool IsTingPai(List<MaJiang> spList,List<MaJiang> lpList)
	{
		List<MaJiang> useList = new List<MaJiang>(spList);
		List<MaJiang> _lpList = new List<MaJiang>(lpList);
		// Tries every tile code in ascending order and returns at the first win. After 25, 41 and
		// 57, the jump plus the loop increment lands on 33, 49 and 65, and after 68 it lands on
		// 81. The codes visited are therefore 17–25, 33–41, 49–57, 65–68 and 81–83.
		for(int i = 17;i<84;i++){
			MaJiang m = new MaJiang(i);
			if(IsHuPai(useList,_lpList,m)){
				return true;
			}
			if(i==25 || i==41 || i==57){
				i=i+7;
			}
			if(i==68){
				i = i+12;
			}
		}
		return false;
	}
	/// <summary>
	/// 判断是否听牌
	/// </summary>
	/// <param name="spList">手牌列表</param>
	/// <returns></returns>
	public static bool IsTingPai(List<MaJiang> spList)
	{
		List<MaJiang> useList = new List<MaJiang>(spList);
		List<MaJiang> _lpList = new List<MaJiang>();
		
		for(int i = 17;i<84;i++){
			MaJiang m = new MaJiang(i);
			if(IsHuPai(useList,_lpList,m)){
				return true;
			}
			if(i==25 || i==41 || i==57){
				i=i+7;
			}
			if(i==68){
				i = i+12;
			}
		}
		return false;
	}
	
	public static List<MaJiang> TingPai(List<MaJiang> spList, List<MaJiang> lpList){
		List<MaJiang> rt = new List<MaJiang>();
		List<MaJiang> useList = new List<MaJiang>(spList);
		List<MaJiang> _lpList = new List<MaJiang>(lpList);
		// Collects every tile code that completes the hand, rather than stopping at the first.
		for(int i = 17;i<84;i++){
			MaJiang m = new MaJiang(i);
			if(IsHuPai(useList,_lpList,m)){
				rt.Add(m);
			}
			if(i==25 || i==41 || i==57){
				i=i+7;
			}
			if(i==68){
				i = i+12;
			}
		}
		return rt;
	}

	/// <summary>
	/// 胡牌提示：所有可以的手牌
	/// </summary>
	/// <param name="spList">手牌列表</param>
	/// <returns></returns>
	public static List<MaJiang> HuPaiTiShi(List<MaJiang> spList){
		List<MaJiang> rt = new List<MaJiang>();
		List<MaJiang> shouPai = new List<MaJiang>(spList);
		List<MaJiang> all = new List<MaJiang>(shouPai);
		// Iterates a separate copy because shouPai changes inside the loop, and changing the list
		// being enumerated would throw.
		foreach(MaJiang m in all){
			if(rt.Contains(m))continue;
			shouPai.Remove(m);
			if(IsTingPai(shouPai)){
				rt.Add(m);
			}
			shouPai.Add(m);
		}
		return rt;
	}

	
	
	/// <summary>
	/// 检查牌中的对数
	/// </summary>
	/// <param name="mjlist"></param>
	/// <returns></returns>
	private static int FindDuiZiCounts(List<MaJiang> mjlist){
		if(mjlist.Count < 2){
			return 0;
		}
		int counts = 0;
		// Each adjacent equal pair counts once and both tiles are skipped, so [a,a,a] counts 1 and
		// [a,a,a,a] counts 2.
		mjlist.Sort();
		for(int i=0;i<mjlist.Count;i++)
		{
			if(i+1 >= mjlist.Count){break;}
			if(mjlist[i].Equals(mjlist[i+1])){
				counts ++;
				i++;
			}
		}
		return counts;
	}
}
