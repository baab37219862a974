/*
 * Decides mahjong hand outcomes on lists of MaJiang tiles: whether a hand plus one tile wins,
 * which discards leave a hand waiting, which tiles can be claimed as runs, triplets or four-tile
 * groups, and a set of stricter PiaoTing variants. Most queries come down to IsHuPai, which
 * filters by tile count, pairs and suit spread, then passes to IsPingHu and CheckHu. Those two
 * turn tiles into a 38-slot count array and backtrack over triplets and runs. Waiting checks call
 * IsHuPai once for each candidate value in 17–25, 33–41, 49–57, 65–68 and 81–83. No per-instance
 * state is kept, but several helpers sort the list they are given in place, so callers see the
 * order of their own lists change.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The only fields are the shared-instance pair, so every instance answers the same way; the public
/// constructor still lets callers create their own instances besides Default.
/// </summary>
public class HuPaiRule
{
    /// <summary>
    /// Marked volatile so the unlocked read in Default sees a fully built object once another
    /// thread has assigned it.
    /// </summary>
    private static volatile HuPaiRule _default;
    /// <summary>
    /// Used only to guard the lazy creation in Default.
    /// </summary>
    private static object lockObj = new object();

    public HuPaiRule()
    {
    }

    /// <summary>
    /// The first null check skips the lock once an instance exists; the second check, inside the
    /// lock, ensures that threads racing on first access create at most one instance.
    /// </summary>
    public static HuPaiRule Default
    {
        get
        {
            if (_default == null)
            {
                lock (lockObj)
                {
                    if (_default == null)
                    {
                        _default = new HuPaiRule();
                    }
                }
            }
            return _default;
        }
    }

    /// <summary>
    /// Decides whether hand spList plus the new tile mj wins, given the exposed tiles lpList. Both
    /// input lists are only read; the work happens on copies. The checks run in order: tile count,
    /// at least one pair, suit spread, a seven-pairs shortcut, an honor-pair rule, and then the
    /// triplet and run decomposition.
    /// </summary>
    public bool IsHuPai(List<MaJiang> spList, List<MaJiang> lpList, MaJiang mj)
    {
        // An empty or null hand never wins, whatever mj and the exposed tiles are.
        if (spList == null || spList.Count <= 0)
        {
            return false;
        }
        List<MaJiang> allPaiList = new List<MaJiang>();
        List<MaJiang> spRemoveList = new List<MaJiang>();
        allPaiList.Add(mj);
        allPaiList.AddRange(spList);
        // The listed totals all fail, so among totals up to 14 only 2, 5, 8, 11 and 14 (one pair
        // plus whole groups of three) go on. Totals above 14 are not listed and continue to the
        // later checks.
        switch (allPaiList.Count)
        {
            case 1:
            case 3:
            case 4:
            case 6:
            case 7:
            case 9:
            case 10:
            case 12:
            case 13:
                return false;
        }
        spRemoveList.AddRange(allPaiList);
        // FindShouPaiKanZi and FindDuiZi sort allPaiList in place, so from here on it is ordered
        // by value with the same contents.
        List<MaJiang> minggang = CountMingGang(lpList);
        List<MaJiang> anggang = CountAnGang(lpList);
        List<MaJiang> shoupaiKanZi = FindShouPaiKanZi(allPaiList);
        List<MaJiang> landiKanzi = FindLanPaiKanZi(lpList);
        List<MaJiang> duizi = FindDuiZi(allPaiList);
        // True when any of 17, 25, 33, 41, 49 or 57 (the first and last values of each nine-value
        // range) is in hand or exposed.
        bool containYaoJiu = IsContainYaoJiu(allPaiList, lpList);
        // True when a hand pair or an exposed Peng tile has a value above 64.
        bool ziPaiDuiZiOrPengPai = ZiPaiDuiZiOrPengPai(duizi, landiKanzi);
        if (duizi.Count <= 0)
        {
            return false;
        }
        // Passes when SuiteKinds reports a single group (0) or one suit plus honors (1), or when
        // Suite 16, 32 and 48 all appear. Anything else, such as two numbered suits without the
        // third, fails here.
        if (SuiteKinds(allPaiList, lpList) == -1 && !IsContainThreeSuite(allPaiList, lpList))
        {
            return false;
        }
        // Seven pairs wins only with exactly 14 tiles and one of the two flags above. It returns
        // before the honor-pair rules below.
        if (IsQiXiaoDui(allPaiList, containYaoJiu, ziPaiDuiZiOrPengPai))
        {
            return true;
        }
        // isLoulu can only become true when nothing is exposed. It then means the hand holds
        // triplets but no pair above 80, so a win is searched for with one triplet set aside.
        bool isLoulu = false;
        // With no exposed Peng, MingGang or AnGang, a pair above 80 (81–83) is needed. Without
        // hand triplets, lacking one ends the check. Example: pairs 18 and 82 make the loop break
        // at 82, so the check goes on.
        if (landiKanzi.Count <= 0 && minggang.Count <= 0 && anggang.Count <= 0)
        {
            if (shoupaiKanZi.Count <= 0)
            {
                for (int i = 0; i < duizi.Count; i++)
                {
                    MaJiang item = duizi[i];
                    if (item.ToInt() > 80)
                    {
                        break;
                    }
                    else
                    {
                        if (duizi.Count - 1 == i)
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                // With hand triplets present, reaching the last pair without finding one above 80
                // sets isLoulu; finding one breaks out with isLoulu false.
                for (int i = 0; i < duizi.Count; i++)
                {
                    MaJiang item = duizi[i];
                    if (item.ToInt() > 80)
                    {
                        isLoulu = false;
                        break;
                    }
                    else
                    {
                        if (duizi.Count - 1 == i)
                        {
                            isLoulu = true;
                        }
                    }
                }
            }
        }
        // Taken when there is no end value from the list above, no honor pair or Peng, and no
        // exposed gang above 64. In that case the winning tile itself must supply the pair.
        if (!containYaoJiu && !ziPaiDuiZiOrPengPai && !IsZiPaiGang(minggang, anggang))
        {
            List<MaJiang> jiangpaiList = new List<MaJiang>(allPaiList);
            // A win tile below 65 cannot be that pair, so the hand fails at once.
            if (mj.ToInt() < 65)
            {
                return false;
            }
            // Removes one tile equal to mj, then needs a second equal tile to form the pair. If
            // only the pair remains, the hand wins; otherwise the rest must split fully into
            // triplets and runs.
            jiangpaiList.Remove(mj);
            if (jiangpaiList.Contains(mj))
            {
                jiangpaiList.Remove(mj);
            }
            else
            {
                return false;
            }
            if (jiangpaiList.Count == 0)
            {
                return true;
            }
            short[] jiangpaiMJData = SetMJData(jiangpaiList);
            if (CheckHu(jiangpaiMJData))
            {
                return true;
            }
        }
        else
        {
            // With isLoulu set, each hand triplet is taken out in turn and the remaining tiles,
            // pair included, must still decompose.
            if (isLoulu)
            {
                foreach (MaJiang item in shoupaiKanZi)
                {
                    allPaiList.Remove(item);
                    allPaiList.Remove(item);
                    allPaiList.Remove(item);
                    if (IsPingHu(allPaiList))
                    {
                        return true;
                    }
                    // Puts the three tiles back so the next triplet is tried against the full
                    // hand; the order changes but the contents do not.
                    allPaiList.Add(item);
                    allPaiList.Add(item);
                    allPaiList.Add(item);
                }
            }
            else
            {
                // Without isLoulu, the whole hand goes to IsPingHu, which picks the pair itself.
                if (IsPingHu(allPaiList))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Lists tiles of a 13-tile hand plus drawn tile mj whose discard leaves a hand that waits on
    /// at least one tile, with nothing exposed. Any other hand size returns an empty list.
    /// </summary>
    public List<MaJiang> TingPai(List<MaJiang> spList, MaJiang mj)
    {
        List<MaJiang> tingshipaiList = new List<MaJiang>();
        if (spList.Count != 13)
        {
            return tingshipaiList;
        }
        List<MaJiang> spCopyList = new List<MaJiang>();
        List<MaJiang> spRemoveList = new List<MaJiang>();
        spCopyList.AddRange(spList);
        spCopyList.Add(mj);
        spRemoveList.AddRange(spCopyList);
        // Each tile is removed, tested and appended back. A value already accepted is skipped, so
        // it appears once in the result; a value that failed is tested again for each copy.
        foreach (MaJiang item in spCopyList)
        {
            if (tingshipaiList.Contains(item))
            {
                continue;
            }
            // List.Remove drops the first tile equal to item, so one copy of that value leaves the
            // hand for the test.
            spRemoveList.Remove(item);
            if (IsTingPai(spRemoveList))
            {
                tingshipaiList.Add(item);
            }
            spRemoveList.Add(item);
        }
        return tingshipaiList;
    }

    /// <summary>
    /// Tries every tile value as the next draw with no exposed tiles and stops at the first win, so
    /// it says whether any wait exists, not which tiles.
    /// </summary>
    public bool IsTingPai(List<MaJiang> spList)
    {
        List<MaJiang> spCopyList = new List<MaJiang>(spList);
        List<MaJiang> lanpai = new List<MaJiang>();
        for (int i = 17; i < 84; i++)
        {
            MaJiang mj = new MaJiang(i);
            if (IsHuPai(spCopyList, lanpai, mj))
            {
                return true;
            }
            // Skips values that are not tiles. After 25, i becomes 32 and the loop step makes it
            // 33; likewise 41 leads to 49 and 57 to 65. After 68 the jump to 80 makes the next
            // value 81, and the loop ends after 83.
            if (i == 25 || i == 41 || i == 57)
            {
                i = i + 7;
            }
            if (i == 68)
            {
                i = i + 12;
            }
        }
        return false;
    }

    /// <summary>
    /// Same search as the one-argument overload, but the given exposed tiles take part in each
    /// IsHuPai call.
    /// </summary>
    public bool IsTingPai(List<MaJiang> spList, List<MaJiang> lanPai)
    {
        List<MaJiang> spCopyList = new List<MaJiang>(spList);
        for (int i = 17; i < 84; i++)
        {
            MaJiang mj = new MaJiang(i);
            if (IsHuPai(spCopyList, lanPai, mj))
            {
                return true;
            }
            if (i == 25 || i == 41 || i == 57)
            {
                i = i + 7;
            }
            if (i == 68)
            {
                i = i + 12;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns hand tiles whose discard leaves a waiting hand that also meets a PiaoTing condition:
    /// one group (shape 0), one suit plus honors (shape 1), or a completed hand that IsPiaoTing
    /// accepts. Unlike TingPai, no hand size is required.
    /// </summary>
    public List<MaJiang> PiaoTing(List<MaJiang> spList, List<MaJiang> lanPai)
    {
        List<MaJiang> tingshipaiList = new List<MaJiang>();
        List<MaJiang> spCopyList = new List<MaJiang>();
        List<MaJiang> spRemoveList = new List<MaJiang>();
        spCopyList.AddRange(spList);
        spRemoveList.AddRange(spCopyList);
        foreach (MaJiang item in spCopyList)
        {
            if (tingshipaiList.Contains(item))
            {
                continue;
            }
            spRemoveList.Remove(item);
            List<MaJiang> piaoTingMajiang = IsPiao(spRemoveList, lanPai);
            for (int j = 0; j < piaoTingMajiang.Count; j++)
            {
                // The shape depends only on the remaining hand and the exposed tiles, so it is the
                // same for every j. Shape 0 or 1 accepts the discard on the first waiting tile.
                int shape = SuiteKinds(spRemoveList, lanPai);
                List<MaJiang> ss = new List<MaJiang>(spRemoveList);
                ss.Add(piaoTingMajiang[j]);
                // ss is the remaining hand completed by one winning tile; IsPiaoTing is reached
                // only when the shape is -1.
                if (shape == 0 || shape == 1 || IsPiaoTing(ss, lanPai))
                {
                    tingshipaiList.Add(item);
                    break;
                }
            }
            // Restores the tile before the next candidate, so spRemoveList never lacks more than
            // one tile.
            spRemoveList.Add(item);
        }
        return tingshipaiList;
    }

    /// <summary>
    /// Classifies the hand after discarding outmj into the codes that PiaoTingHu and PiaoTingAnGang
    /// use, by combining SuiteKinds with whether some winning tile makes IsPiaoTing true. Example:
    /// shape 0 without such a tile gives 0, shape 1 with one gives 4, and shape -1 without one
    /// gives -1.
    /// </summary>
    public int PiaoTingKind(List<MaJiang> spList, List<MaJiang> lanPai, MaJiang outmj)
    {
        List<MaJiang> lanpaiCopy = new List<MaJiang>(lanPai);
        List<MaJiang> spListCopy = new List<MaJiang>(spList);
        List<MaJiang> spRemoveList = new List<MaJiang>(spList);
        // Removes only the first tile equal to outmj; if none is held, the whole hand is
        // classified.
        spRemoveList.Remove(outmj);
        int spShapePoint = SuiteKinds(spRemoveList, lanpaiCopy);
        List<MaJiang> piaoTingMajiang = IsPiao(spRemoveList, lanpaiCopy);
        bool isPiaoTing = false;
        // If the hand waits on nothing, the list is empty and isPiaoTing stays false.
        for (int i = 0; i < piaoTingMajiang.Count; i++)
        {
            List<MaJiang> ss = new List<MaJiang>(spRemoveList);
            ss.Add(piaoTingMajiang[i]);
            isPiaoTing = IsPiaoTing(ss, lanpaiCopy);
            if (isPiaoTing)
            {
                break;
            }
        }
        if (spShapePoint == 0 && !isPiaoTing)
        {
            return 0;
        }
        else if (spShapePoint == 1 && !isPiaoTing)
        {
            return 1;
        }
        else if (spShapePoint == -1 && isPiaoTing)
        {
            return 2;
        }
        else if (spShapePoint == 0 && isPiaoTing)
        {
            return 3;
        }
        else if (spShapePoint == 1 && isPiaoTing)
        {
            return 4;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Collects every tile value, in ascending order, that IsHuPai accepts as completing the hand;
    /// the result is empty when the hand does not wait.
    /// </summary>
    public List<MaJiang> IsPiao(List<MaJiang> spList, List<MaJiang> lanPai)
    {
        List<MaJiang> spCopyList = new List<MaJiang>(spList);
        MaJiang mj;
        List<MaJiang> piaoTingPaiList = new List<MaJiang>();
        for (int i = 17; i < 84; i++)
        {
            mj = new MaJiang(i);
            if (IsHuPai(spCopyList, lanPai, mj))
            {
                piaoTingPaiList.Add(mj);
            }
            if (i == 25 || i == 41 || i == 57)
            {
                i = i + 7;
            }
            if (i == 68)
            {
                i = i + 12;
            }
        }
        return piaoTingPaiList;
    }

    /// <summary>
    /// Checks a win under a PiaoTingKind code. -1 adds no restriction; 0 and 1 require that
    /// SuiteKinds result on the completed hand; 2 requires IsPiaoTing; 3 and 4 require both. Any
    /// other code skips the restriction. A failed restriction returns false before IsHuPai runs.
    /// </summary>
    public bool PiaoTingHu(List<MaJiang> spList, List<MaJiang> lpList, MaJiang mj, int piaoTingType)
    {
        if (piaoTingType == -1)
        {
            return IsHuPai(spList, lpList, mj);
        }
        List<MaJiang> spRemoveList = new List<MaJiang>(spList);
        spRemoveList.Add(mj);
        switch (piaoTingType)
        {
            case 0:
                if (SuiteKinds(spRemoveList, lpList) != 0)
                {
                    return false;
                }
                break;
            case 1:
                if (SuiteKinds(spRemoveList, lpList) != 1)
                {
                    return false;
                }
                break;
            case 2:
                if (!IsPiaoTing(spRemoveList, lpList))
                {
                    return false;
                }
                break;
            case 3:
                if (SuiteKinds(spRemoveList, lpList) != 0 || !IsPiaoTing(spRemoveList, lpList))
                {
                    return false;
                }
                break;
            case 4:
                if (SuiteKinds(spRemoveList, lpList) != 1 || !IsPiaoTing(spRemoveList, lpList))
                {
                    return false;
                }
                break;
            default:
                break;
        }
        // IsHuPai gets the original hand and adds mj itself; spRemoveList is used only for the
        // restriction checks.
        return IsHuPai(spList, lpList, mj);
    }

    /// <summary>
    /// Applies the same codes as PiaoTingHu to a hand with nothing added. For codes 2–4, the
    /// IsPiaoTing part passes if any single added tile satisfies it. Passing the restriction still
    /// needs the hand, with its exposed tiles, to wait on some tile.
    /// </summary>
    public bool PiaoTingAnGang(List<MaJiang> spList, List<MaJiang> lpList, int piaoTingType)
    {
        List<MaJiang> spRemoveList = new List<MaJiang>(spList);
        switch (piaoTingType)
        {
            case 0:
                if (SuiteKinds(spRemoveList, lpList) != 0)
                {
                    return false;
                }
                break;
            case 1:
                if (SuiteKinds(spRemoveList, lpList) != 1)
                {
                    return false;
                }
                break;
            case 2:
                if (!PiaoTingAnGangHelp(spRemoveList, lpList))
                {
                    return false;
                }
                break;
            case 3:
                if (SuiteKinds(spRemoveList, lpList) != 0 || !PiaoTingAnGangHelp(spRemoveList, lpList))
                {
                    return false;
                }
                break;
            case 4:
                if (SuiteKinds(spRemoveList, lpList) != 1 || !PiaoTingAnGangHelp(spRemoveList, lpList))
                {
                    return false;
                }
                break;
            default:
                break;
        }
        return IsTingPai(spList, lpList);
    }

    /// <summary>
    /// True when adding some single tile value to spList makes IsPiaoTing accept the result.
    /// </summary>
    private bool PiaoTingAnGangHelp(List<MaJiang> spList, List<MaJiang> lanPai)
    {
        List<MaJiang> ss = new List<MaJiang>();
        ss.AddRange(spList);
        for (int i = 17; i < 84; i++)
        {
            MaJiang mj = new MaJiang(i);
            ss.Add(mj);
            if (IsPiaoTing(ss, lanPai))
            {
                return true;
            }
            // Removing by value works here because IsPiaoTing copies its input, so ss still holds
            // the tile that was added.
            ss.Remove(mj);
            if (i == 25 || i == 41 || i == 57)
            {
                i = i + 7;
            }
            if (i == 68)
            {
                i = i + 12;
            }
        }
        return false;
    }

    /// <summary>
    /// Lists every tile value that PiaoTingHu accepts for this hand under code tingPaiType.
    /// </summary>
    public List<MaJiang> HuTiShiList(List<MaJiang> spList, List<MaJiang> lanPai, int tingPaiType)
    {
        List<MaJiang> huTiShiList = new List<MaJiang>();
        List<MaJiang> spCopyList = new List<MaJiang>(spList);
        for (int i = 17; i < 84; i++)
        {
            MaJiang mj = new MaJiang(i);
            if (PiaoTingHu(spCopyList, lanPai, mj, tingPaiType))
            {
                huTiShiList.Add(mj);
            }
            if (i == 25 || i == 41 || i == 57)
            {
                i = i + 7;
            }
            if (i == 68)
            {
                i = i + 12;
            }
        }
        return huTiShiList;
    }

    /// <summary>
    /// Like TingPai, but takes exposed tiles and accepts any hand size; each discard value that
    /// still leaves a wait is listed once.
    /// </summary>
    public List<MaJiang> KaiMenTingPai(List<MaJiang> spList, List<MaJiang> lanList)
    {
        List<MaJiang> tingshipaiList = new List<MaJiang>();
        List<MaJiang> spCopyList = new List<MaJiang>();
        List<MaJiang> spRemoveList = new List<MaJiang>();
        spCopyList.AddRange(spList);
        spRemoveList.AddRange(spCopyList);
        foreach (MaJiang item in spCopyList)
        {
            if (tingshipaiList.Contains(item))
            {
                continue;
            }
            spRemoveList.Remove(item);
            if (IsTingPai(spRemoveList, lanList))
            {
                tingshipaiList.Add(item);
            }
            spRemoveList.Add(item);
        }
        return tingshipaiList;
    }

    /// <summary>
    /// Tries each distinct pair value as the pair, removing two copies from a fresh copy, and asks
    /// CheckHu whether the rest splits into triplets and runs. Example: 17,17,18,19,20 with pair 17
    /// leaves 18,19,20, a run, so the result is true.
    /// </summary>
    private bool IsPingHu(List<MaJiang> mjlist)
    {
        List<MaJiang> Duizi = FindDuiZi(mjlist);
        if (Duizi.Count <= 0)
            return false;

        for (int i = 0; i < Duizi.Count; i++)
        {
            List<MaJiang> mjdata = new List<MaJiang>();

            mjdata.AddRange(mjlist);
            // FindIndex finds a match both times, because FindDuiZi on this same list only returns
            // values held at least twice.
            mjdata.RemoveAt(mjdata.FindIndex(item => item.Equals(Duizi[i])));
            mjdata.RemoveAt(mjdata.FindIndex(item => item.Equals(Duizi[i])));
            if (mjdata.Count == 0)
            {
                return true;
            }
            // A new array is built for each pair, so CheckHu's in-place edits do not carry over to
            // the next attempt.
            short[] maJiangData = SetMJData(mjdata);

            if (CheckHu(maJiangData))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sorts mjlist in place and counts non-overlapping equal neighbors, so four equal tiles count
    /// as two pairs and three count as one. Fewer than two tiles gives 0.
    /// </summary>
    private int FindDuiZiCounts(List<MaJiang> mjlist)
    {
        if (mjlist.Count < 2)
        {
            return 0;
        }

        int num = 0;
        mjlist.Sort();

        for (int i = 0; i < mjlist.Count; )
        {
            if (i >= mjlist.Count || i + 1 >= mjlist.Count)
            {
                break;
            }

            if (mjlist[i].Equals(mjlist[i + 1]))
            {
                num++;
                i = i + 2;
            }
            else
            {
                i++;
            }
        }
        return num;
    }

    /// <summary>
    /// Returns each value held at least twice, once each, in ascending order, and sorts the
    /// caller's list in place. Example: 17,17,17,17,18 gives [17].
    /// </summary>
    private List<MaJiang> FindDuiZi(List<MaJiang> mjlist)
    {
        List<MaJiang> duizilist = new List<MaJiang>();
        if (mjlist.Count < 2)
        {
            return duizilist;
        }

        mjlist.Sort();

        for (int i = 0; i < mjlist.Count; )
        {
            if (i >= mjlist.Count || i + 1 >= mjlist.Count)
            {
                break;
            }

            if (mjlist[i].Equals(mjlist[i + 1]))
            {
                if (!duizilist.Contains(mjlist[i]))
                {
                    duizilist.Add(mjlist[i]);
                }
                i = i + 2;
            }
            else
            {
                i++;
            }
        }
        return duizilist;
    }


    /// <summary>
    /// True when every pair of neighbors shares a Suite; empty and single-tile lists give true.
    /// </summary>
    private bool IsTheSameSuite(List<MaJiang> mjlist)
    {
        for (int i = 0; i < mjlist.Count - 1; i++)
        {
            if (mjlist[i].Suite == mjlist[i + 1].Suite)
            {
                continue;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Counts the tiles of Suite 64 plus the tiles of Suite 80.
    /// </summary>
    private int ZiPaiCount(List<MaJiang> mjlist)
    {
        int num = 0;

        List<MaJiang> findList = new List<MaJiang>();

        findList = mjlist.FindAll(item => item.Suite == 64);

        List<MaJiang> findList1 = new List<MaJiang>();

        findList1 = mjlist.FindAll(item => item.Suite == 80);

        num = findList.Count + findList1.Count;

        return num;
    }

    /// <summary>
    /// Backtracking test that the count array splits completely into triplets and runs. At each
    /// slot it tries three equal tiles, then a run starting there, recursing and undoing on
    /// failure. Example: counts of 1 in slots 1–3 take one run, leaving all zeros, so the result is
    /// true.
    /// </summary>
    private bool CheckHu(short[] mjCount)
    {
        for (int i = 1; i < 38; i++)
        {
            if (mjCount[i] >= 3)
            {
                mjCount[i] -= 3;
                if (!CheckHu(mjCount))
                    mjCount[i] += 3;
                else
                    return true;
            }
            // Runs start only below slot 30. The always-empty slots 10, 20 and 30 stop a run from
            // spanning two ranges, so slots 31–37 only ever form triplets.
            if (i < 30 && mjCount[i] > 0 && mjCount[i + 1] > 0 && mjCount[i + 2] > 0)
            {
                mjCount[i]--;
                mjCount[i + 1]--;
                mjCount[i + 2]--;
                // The undo restores exactly what was removed, so later slots see the state from
                // before the try.
                if (!CheckHu(mjCount))
                {
                    mjCount[i]++;
                    mjCount[i + 1]++;
                    mjCount[i + 2]++;
                }
                else
                    return true;
            }
        }
        // Reached when no further group fits; the split succeeds only if every count is zero.
        for (int i = 1; i < 38; i++)
        {
            if (mjCount[i] != 0)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Maps values to slots: 17–25 to 1–9, 33–41 to 11–19, 49–57 to 21–29, 65–68 to 31–34, and any
    /// other value minus 46, so 81–83 go to 35–37.
    /// </summary>
    private short[] SetMJData(List<MaJiang> mjlist)
    {
        // Slot 0 and the gap slots 10, 20 and 30 stay zero for these value ranges.
        short[] mjdata = new short[38];
        foreach (MaJiang item in mjlist)
        {
            int mjnum = item.ToInt();
            if (mjnum > 16 && mjnum < 26)
            {
                mjdata[mjnum - 16]++;
            }
            else if (mjnum > 32 && mjnum < 42)
            {
                mjdata[mjnum - 22]++;
            }
            else if (mjnum > 48 && mjnum < 58)
            {
                mjdata[mjnum - 28]++;
            }
            else if (mjnum > 64 && mjnum < 69)
            {
                mjdata[mjnum - 34]++;
            }
            else
            {
                mjdata[mjnum - 46]++;
            }
        }
        return mjdata;
    }

    /// <summary>
    /// Seven pairs needs exactly 14 tiles, one of the two flags, and seven pairs as counted by
    /// FindDuiZiCounts, where four equal tiles count as two. mjlist is sorted in place.
    /// </summary>
    public bool IsQiXiaoDui(List<MaJiang> mjlist, bool isYaoJiu, bool isZiPaiKeZi)
    {
        if (mjlist.Count != 14)
        {
            return false;
        }

        if (!isYaoJiu && !isZiPaiKeZi)
        {
            return false;
        }

        if (FindDuiZiCounts(mjlist) == 7)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Measures how many suit groups appear across hand and exposed tiles, treating Suite 64 and
    /// Suite 80 as one group. It returns 0 for a single group, 1 for exactly one numbered suit plus
    /// honors, and -1 otherwise. a is the first tile and b becomes the first tile found in another
    /// group.
    /// </summary>
    private int SuiteKinds(List<MaJiang> shoupai, List<MaJiang> lanpai)
    {
        List<MaJiang> paiList = new List<MaJiang>(shoupai);
        paiList.AddRange(lanpai);
        // Throws when hand and exposed tiles are both empty; IsHuPai always passes at least mj.
        MaJiang a = paiList[0];
        MaJiang b = a;
        int n = 0;
        foreach (MaJiang item in paiList)
        {
            if (item.Suite != a.Suite && item.Suite != b.Suite)
            {
                if (item.Suite != a.Suite)
                {
                    if (a.Suite == 64 && item.Suite == 80)
                    {
                        continue;
                    }
                    if (a.Suite == 80 && item.Suite == 64)
                    {
                        continue;
                    }
                }
                if (item.Suite != b.Suite)
                {
                    if (b.Suite == 64 && item.Suite == 80)
                    {
                        continue;
                    }
                    if (b.Suite == 80 && item.Suite == 64)
                    {
                        continue;
                    }
                }
                // A tile outside both a's and b's groups raises n to 2, meaning three groups, and
                // returns -1 at once.
                b = item;
                n++;
                if (n >= 2)
                    return -1;
            }
        }
        if (n == 0)
        {
            return 0;
        }
        else if (n == 1)
        {
            // Example: a numbered-suit tile first and then only honors makes b the first honor,
            // above 64, so the result is 1. Two numbered suits leave both a and b below 64, which
            // falls through to -1.
            if ((a.ToInt() > 64 && b.ToInt() < 64) || (a.ToInt() < 64 && b.ToInt() > 64))
            {
                return 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// True only when Suite 16, 48 and 32 each appear in hand or exposed tiles. Each loop fails on
    /// reaching the last index without a match; with no tiles at all, no loop runs and the result
    /// is true.
    /// </summary>
    private bool IsContainThreeSuite(List<MaJiang> shoupai, List<MaJiang> lanpai)
    {
        List<MaJiang> paiList = new List<MaJiang>(shoupai);
        paiList.AddRange(lanpai);
        for (int i = 0; i < paiList.Count; i++)
        {
            if (paiList[i].Suite == 16)
            {
                break;
            }
            if (i == paiList.Count - 1)
            {
                return false;
            }
        }

        for (int i = 0; i < paiList.Count; i++)
        {
            if (paiList[i].Suite == 48)
            {
                break;
            }
            if (i == paiList.Count - 1)
            {
                return false;
            }
        }

        for (int i = 0; i < paiList.Count; i++)
        {
            if (paiList[i].Suite == 32)
            {
                break;
            }
            if (i == paiList.Count - 1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Tests hand and exposed tiles together for any of six fixed values, using Contains against
    /// freshly built tiles.
    /// </summary>
    private bool IsContainYaoJiu(List<MaJiang> shoupai, List<MaJiang> lanpai)
    {
        List<MaJiang> allpai = new List<MaJiang>(shoupai);
        allpai.AddRange(lanpai);
        if (allpai.Contains(new MaJiang(17)) || allpai.Contains(new MaJiang(25)) || allpai.Contains(new MaJiang(33)) || allpai.Contains(new MaJiang(41)) || allpai.Contains(new MaJiang(49)) || allpai.Contains(new MaJiang(57)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sorts shoupai in place and returns each distinct value held three or more times, found as
    /// three equal tiles in a row, plus each distinct exposed tile flagged Peng. After a match the
    /// scan jumps three places, so four equal tiles are reported once.
    /// </summary>
    private List<MaJiang> FindKanZi(List<MaJiang> shoupai, List<MaJiang> lanpai)
    {
        List<MaJiang> kanZiList = new List<MaJiang>();

        shoupai.Sort();

        if (shoupai.Count >= 3)
        {
            for (int i = 0; i < shoupai.Count; )
            {
                if (i + 2 >= shoupai.Count)
                {
                    break;
                }

                if (shoupai[i].Equals(shoupai[i + 2]))
                {
                    if (shoupai[i + 1].Equals(shoupai[i + 2]))
                    {
                        if (!kanZiList.Contains(shoupai[i]))
                        {
                            kanZiList.Add(shoupai[i]);
                        }
                        i = i + 3;
                        continue;
                    }
                }
                i++;
            }
        }


        foreach (var item in lanpai)
        {
            if (item.Peng)
            {
                if (!kanZiList.Contains(item))
                {
                    kanZiList.Add(item);
                }
            }
        }
        return kanZiList;
    }

    /// <summary>
    /// Hand-only view of FindKanZi; its argument gets sorted in place.
    /// </summary>
    private List<MaJiang> FindShouPaiKanZi(List<MaJiang> shoupai)
    {
        List<MaJiang> lanpai = new List<MaJiang>();
        return FindKanZi(shoupai, lanpai);
    }

    /// <summary>
    /// With an empty hand part, only the distinct exposed tiles flagged Peng come back.
    /// </summary>
    private List<MaJiang> FindLanPaiKanZi(List<MaJiang> lanpai)
    {
        List<MaJiang> shoupai = new List<MaJiang>();
        return FindKanZi(shoupai, lanpai);
    }

    /// <summary>
    /// True when any pair or Peng tile has a value above 64, which is the 65–68 or 81–83 range.
    /// </summary>
    private static bool ZiPaiDuiZiOrPengPai(List<MaJiang> duiZi, List<MaJiang> pengPai)
    {
        foreach (var item in duiZi)
        {
            if (item.ToInt() > 64)
            {
                return true;
            }
        }

        foreach (var item in pengPai)
        {
            if (item.ToInt() > 64)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Distinct exposed tiles carrying the MingGang flag; CountAnGang does the same for AnGang.
    /// </summary>
    private static List<MaJiang> CountMingGang(List<MaJiang> lanpai)
    {
        List<MaJiang> linggangpaiList = new List<MaJiang>();
        foreach (var item in lanpai)
        {
            if (!item.MingGang)
            {
                continue;
            }
            else
            {
                if (linggangpaiList.Contains(item))
                {
                    continue;
                }
                linggangpaiList.Add(item);
            }
        }
        return linggangpaiList;
    }

    private static List<MaJiang> CountAnGang(List<MaJiang> lanpai)
    {
        List<MaJiang> linggangpaiList = new List<MaJiang>();
        foreach (var item in lanpai)
        {
            if (!item.AnGang)
            {
                continue;
            }
            else
            {
                if (linggangpaiList.Contains(item))
                {
                    continue;
                }
                linggangpaiList.Add(item);
            }
        }
        return linggangpaiList;
    }

    /// <summary>
    /// True when any exposed gang tile, open or concealed, has a value above 64.
    /// </summary>
    private bool IsZiPaiGang(List<MaJiang> mingGang, List<MaJiang> anGang)
    {
        foreach (var item in mingGang)
        {
            if (item.ToInt() > 64)
            {
                return true;
            }
        }

        foreach (var item in anGang)
        {
            if (item.ToInt() > 64)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Lists hand tiles that form a run with mj, two entries per option, in the order (mj+2, mj+1),
    /// (mj+1, mj-1), (mj-1, mj-2), using Num within mj's Suite. Example: mj with Num 5 and hand
    /// Nums 4, 6 and 7 in that suit gives [7, 6, 6, 4].
    /// </summary>
    public List<MaJiang> ChiPai(List<MaJiang> spList, MaJiang mj)
    {
        List<MaJiang> tempList = new List<MaJiang>();
        tempList.AddRange(spList);

        List<MaJiang> chipaiList = new List<MaJiang>();

        // Suites 64, 80 and 96 never form runs, so an empty list is returned.
        if (mj.Suite == 64 || mj.Suite == 96 || mj.Suite == 80)
        {
            return chipaiList;
        }

        List<MaJiang> removePaiList = new List<MaJiang>();
        // Tiles of other suites are gathered first and removed afterwards, because tempList cannot
        // change while it is being enumerated.
        foreach (var item in tempList)
        {
            if (item.Suite != mj.Suite)
            {
                removePaiList.Add(item);
            }
        }

        foreach (var item in removePaiList)
        {
            tempList.Remove(item);
        }


        List<MaJiang> findList1 = new List<MaJiang>();
        List<MaJiang> findList2 = new List<MaJiang>();
        List<MaJiang> findList3 = new List<MaJiang>();
        List<MaJiang> findList4 = new List<MaJiang>();

        foreach (var item in tempList)
        {
            if (item.Num - mj.Num == 2)
            {
                findList1.Add(item);
            }
            else if (item.Num - mj.Num == 1)
            {
                findList2.Add(item);
            }
            else if (item.Num - mj.Num == -1)
            {
                findList3.Add(item);
            }
            else if (item.Num - mj.Num == -2)
            {
                findList4.Add(item);
            }
        }

        // Only the first tile of each bucket is used, so duplicate tiles in the hand do not add
        // extra options.
        if (findList1.Count > 0 && findList2.Count > 0)
        {
            chipaiList.Add(findList1[0]);
            chipaiList.Add(findList2[0]);
        }

        if (findList2.Count > 0 && findList3.Count > 0)
        {
            chipaiList.Add(findList2[0]);
            chipaiList.Add(findList3[0]);
        }

        if (findList3.Count > 0 && findList4.Count > 0)
        {
            chipaiList.Add(findList3[0]);
            chipaiList.Add(findList4[0]);
        }
        return chipaiList;
    }

    public bool PengPai(List<MaJiang> spList, MaJiang mj)
    {
        List<MaJiang> findList = new List<MaJiang>();
        foreach (var item in spList)
        {
            if (item.Equals(mj))
            {
                findList.Add(item);
            }
        }

        if (findList.Count >= 2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断手牌中是否有杠牌
    /// </summary>
    public List<MaJiang> GangPai(List<MaJiang> spList, MaJiang mj, int type)
    {
        // Builds a flat list of the hand tiles that mj could complete into groups; mj itself is
        // never added. Three or more equal copies are all returned. With type 1, an mj of Suite 64
        // combines with the three other Suite-64 values, and an mj of Suite 80 combines with mixed
        // sets of 81, 82 and 83.
        List<MaJiang> gangPaiList = new List<MaJiang>();
        List<MaJiang> addGangPaiList = new List<MaJiang>();
        List<MaJiang> fenggangpai = new List<MaJiang>();
        List<MaJiang> jiangangpai = new List<MaJiang>();
        int numZhong = 0;
        int numFa = 0;
        int numBai = 0;

        foreach (var item in spList)
        {
            if (item.ToInt() == mj.ToInt())
            {
                addGangPaiList.Add(item);
            }

            // Keeps at most two copies each of 81, 82 and 83 from the hand.
            if (type == 1 && mj.Suite == 80)
            {
                if (item.ToInt() == 81)
                {
                    if (item.ToInt() == mj.ToInt() && numZhong < 1)
                    {
                        jiangangpai.Add(item);
                        numZhong++;
                    }
                    else if (numZhong < 2)
                    {
                        jiangangpai.Add(item);
                        numZhong++;
                    }
                }
                else if (item.ToInt() == 82)
                {
                    if (item.ToInt() == mj.ToInt() && numFa < 1)
                    {
                        jiangangpai.Add(item);
                        numFa++;
                    }
                    else if (numFa < 2)
                    {
                        jiangangpai.Add(item);
                        numFa++;
                    }
                }
                else if (item.ToInt() == 83)
                {
                    if (item.ToInt() == mj.ToInt() && numBai < 1)
                    {
                        jiangangpai.Add(item);
                        numBai++;
                    }
                    else if (numBai < 2)
                    {
                        jiangangpai.Add(item);
                        numBai++;
                    }
                }
            }
            else if (type == 1 && mj.Suite == 64 && item.Suite == 64)
            {
                // Collects distinct Suite-64 values other than mj; three of them, together with
                // mj, cover all four values.
                if (!fenggangpai.Contains(item) && item.ToInt() != mj.ToInt())
                {
                    fenggangpai.Add(item);
                }
            }
        }

        if (addGangPaiList.Count >= 3)
        {
            gangPaiList.AddRange(addGangPaiList);
        }

        if (fenggangpai.Count >= 3)
        {
            gangPaiList.AddRange(fenggangpai);
        }

        // The hand set plus mj must contain 81, 82 and 83. One copy of each of the two values
        // unlike mj becomes ss1, and each remaining tile is output after ss1. Example: mj 81 with
        // hand 81, 81, 82, 83 leaves [81, 81] and gives [82, 83, 81, 82, 83, 81].
        if (jiangangpai.Count >= 3)
        {
            MaJiang zhong = new MaJiang(81);
            MaJiang fa = new MaJiang(82);
            MaJiang bai = new MaJiang(83);
            List<MaJiang> ss = new List<MaJiang>(jiangangpai);
            ss.Add(mj);
            if (ss.Contains(zhong) && ss.Contains(fa) && ss.Contains(bai))
            {
                List<MaJiang> ss1 = new List<MaJiang>();
                if (mj.ToInt() == 81)
                {
                    jiangangpai.Remove(fa);
                    jiangangpai.Remove(bai);
                    ss1.Add(fa);
                    ss1.Add(bai);
                }
                else if (mj.ToInt() == 82)
                {
                    jiangangpai.Remove(zhong);
                    jiangangpai.Remove(bai);
                    ss1.Add(zhong);
                    ss1.Add(bai);
                }
                else if (mj.ToInt() == 83)
                {
                    jiangangpai.Remove(zhong);
                    jiangangpai.Remove(fa);
                    ss1.Add(zhong);
                    ss1.Add(fa);
                }

                foreach (var item in jiangangpai)
                {
                    gangPaiList.AddRange(ss1);
                    gangPaiList.Add(item);
                }
            }
        }
        return gangPaiList;
    }

    //检查听牌杠哈底杠
    public List<MaJiang> JianGang(List<MaJiang> lpList, List<MaJiang> shouPai)
    {
        // Returns each distinct hand tile that matches an exposed tile flagged Peng, one entry per
        // value.
        List<MaJiang> canGang = new List<MaJiang>();
        List<MaJiang> lpPengList = new List<MaJiang>();
        foreach (var item in lpList)
        {
            if (item.Peng && !lpPengList.Contains(item))
            {
                lpPengList.Add(item);
            }
        }

        foreach (var item in shouPai)
        {
            if (lpPengList.Contains(item))
            {
                if (!canGang.Contains(item))
                {
                    canGang.Add(item);
                }
            }
        }
        return canGang;
    }

    //检查其他人出牌时能哈底杠
    public List<MaJiang> JianGang(MaJiang zhuaPai, List<MaJiang> lpList)
    {
        // Returns zhuaPai alone when it matches an exposed Peng tile, and an empty list otherwise.
        List<MaJiang> canGang = new List<MaJiang>();
        List<MaJiang> lpPengList = new List<MaJiang>();
        foreach (var item in lpList)
        {
            if (item.Peng && !lpPengList.Contains(item))
            {
                lpPengList.Add(item);
            }
        }

        if (lpPengList.Contains(zhuaPai))
        {
            canGang.Add(zhuaPai);
        }
        return canGang;
    }

    /// <summary>
    /// Collects concealed four-tile groups and sorts shouPai in place. Four equal tiles add four
    /// copies. Holding all four Suite-64 values adds one mixed group. With at least four Suite-80
    /// tiles covering 81, 82 and 83, each value held twice adds that value doubled with the other
    /// two.
    /// </summary>
    public List<MaJiang> ShouPaiAnGang(List<MaJiang> shouPai)
    {
        List<MaJiang> anGangList = new List<MaJiang>();
        shouPai.Sort();
        for (int i = 0; i < shouPai.Count; i++)
        {
            // Stops once fewer than four tiles remain from index i.
            if (i + 3 >= shouPai.Count)
            {
                break;
            }

            if (shouPai[i].Equals(shouPai[i + 1]))
            {
                if (shouPai[i].Equals(shouPai[i + 2]))
                {
                    if (shouPai[i].Equals(shouPai[i + 3]))
                    {
                        anGangList.Add(shouPai[i]);
                        anGangList.Add(shouPai[i]);
                        anGangList.Add(shouPai[i]);
                        anGangList.Add(shouPai[i]);
                        // Together with the loop step, this moves i to the fourth copy, so the
                        // group is not found again from its second or third tile.
                        i = i + 2;
                    }
                }
            }
        }

        MaJiang fengdong = new MaJiang(65);
        MaJiang fengnan = new MaJiang(66);
        MaJiang fengxi = new MaJiang(67);
        MaJiang fengbei = new MaJiang(68);
        MaJiang zhong = new MaJiang(81);
        MaJiang fa = new MaJiang(82);
        MaJiang bai = new MaJiang(83);

        if (shouPai.Contains(fengdong) && shouPai.Contains(fengxi) && shouPai.Contains(fengnan) && shouPai.Contains(fengbei))
        {
            anGangList.Add(fengdong);
            anGangList.Add(fengnan);
            anGangList.Add(fengxi);
            anGangList.Add(fengbei);
        }

        List<MaJiang> jianlist = shouPai.FindAll(item => item.Suite == 80);
        if (jianlist.Count >= 4 && jianlist.Contains(zhong) && jianlist.Contains(fa) && jianlist.Contains(bai))
        {
            // Each value is checked on its own, so two values held twice each yield two
            // overlapping groups.
            if (jianlist.FindAll(item => item.Equals(zhong)).Count >= 2)
            {
                anGangList.Add(zhong);
                anGangList.Add(zhong);
                anGangList.Add(fa);
                anGangList.Add(bai);
            }

            if (jianlist.FindAll(item => item.Equals(fa)).Count >= 2)
            {
                anGangList.Add(zhong);
                anGangList.Add(fa);
                anGangList.Add(fa);
                anGangList.Add(bai);
            }

            if (jianlist.FindAll(item => item.Equals(bai)).Count >= 2)
            {
                anGangList.Add(zhong);
                anGangList.Add(fa);
                anGangList.Add(bai);
                anGangList.Add(bai);
            }
        }
        return anGangList;
    }

    /// <summary>
    /// Accepts a completed hand only if, after RemovePair drops one pair, the rest splits into
    /// triplets and runs. It also needs no exposed Chi tile, and each entry e in the helper's three
    /// run lists needs hand triplets of e, e+1 and e+2. Example: a run starting at 17 passes only
    /// when 17, 18 and 19 are each held three times.
    /// </summary>
    public bool IsPiaoTing(List<MaJiang> shouPai, List<MaJiang> lanPai)
    {
        List<MaJiang> notHandleMJDataList = new List<MaJiang>(shouPai);
        // RemovePair edits notHandleMJDataList in place, and CountPointsHelper receives this
        // reduced list.
        RemovePair(notHandleMJDataList);
        List<MaJiang> removePairList1 = new List<MaJiang>(notHandleMJDataList);
        short[] doNotHandleData = SetMJData(removePairList1);

        // CheckHu edits only this array, so removePairList1 stays whole for the triplet and pair
        // lookups.
        if (!CheckHu(doNotHandleData))
        {
            return false;
        }

        CountPointsHelper countPointHelper = new CountPointsHelper(notHandleMJDataList, lanPai);

        List<MaJiang> shouPaiKanZi = FindShouPaiKanZi(removePairList1);

        List<MaJiang> shouPaiDuiZi = FindDuiZi(removePairList1);
        // Exactly six pair values left after the pair is removed fails; FindDuiZi also counts
        // triplet values as pairs here.
        if (shouPaiDuiZi.Count == 6)
        {
            return false;
        }

        // Any exposed tile flagged Chi rules the hand out.
        foreach (var item in lanPai)
        {
            if (item.Chi)
            {
                return false;
            }
        }

        List<MaJiang> shouPaiKanZiNOChi = new List<MaJiang>();

        foreach (var item in shouPaiKanZi)
        {
            if (!item.Chi)
            {
                shouPaiKanZiNOChi.Add(item);
            }
        }

        //检查万顺子
        foreach (var item in countPointHelper.wanShunziList)
        {
            if (!shouPaiKanZiNOChi.Contains(item) || !shouPaiKanZiNOChi.Contains(new MaJiang(item.ToInt() + 1)) || !shouPaiKanZiNOChi.Contains(new MaJiang(item.ToInt() + 2)))
            {
                return false;
            }
        }

        //检查筒顺子
        foreach (var item in countPointHelper.tongShunziList)
        {
            if (!shouPaiKanZiNOChi.Contains(item) || !shouPaiKanZiNOChi.Contains(new MaJiang(item.ToInt() + 1)) || !shouPaiKanZiNOChi.Contains(new MaJiang(item.ToInt() + 2)))
            {
                return false;
            }
        }

        //检查条顺子
        foreach (var item in countPointHelper.tiaoShunziList)
        {
            if (!shouPaiKanZiNOChi.Contains(item) || !shouPaiKanZiNOChi.Contains(new MaJiang(item.ToInt() + 1)) || !shouPaiKanZiNOChi.Contains(new MaJiang(item.ToInt() + 2)))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Sorts shouPai in place and removes two copies of the lowest value held exactly twice; values
    /// held once, three or four times are passed over. Nothing is removed when no such value
    /// exists. Example: 17,17,17,18,18,19 loses the two 18s.
    /// </summary>
    public void RemovePair(List<MaJiang> shouPai)
    {
        int count = 0;
        int targetV = 0;
        int finalV = 0;
        shouPai.Sort();
        for (int i = 0; i < shouPai.Count; i++)
        {
            if (shouPai[i].ToInt() != targetV)
            {
                // A run of equal values closes when the value changes, and a run of exactly two is
                // chosen then. targetV starts at 0, so the first tile opens a run unless its value
                // is 0.
                if (count == 2)
                {
                    finalV = targetV;
                    break;
                }
                count = 1;
                targetV = shouPai[i].ToInt();
            }
            else
            {
                count++;
                // The last run has no following value to close it, so its count is checked here.
                if (i == shouPai.Count - 1 && count == 2)
                {
                    finalV = targetV;
                    break;
                }
            }
        }

        if (finalV > 0)
        {
            MaJiang mj = new MaJiang(finalV);
            shouPai.Remove(mj);
            shouPai.Remove(mj);
        }
    }

    /// <summary>
    /// Finds a group that mj completes from the hand. Exactly three equal copies give four mj.
    /// Otherwise, an mj of Suite 80 or 64 is combined with the other values of its set, which are
    /// cycled by modulo. Returns the first match, or an empty list.
    /// </summary>
    public List<MaJiang> HaiDiAnGang(List<MaJiang> shouPai, MaJiang mj)
    {
        List<MaJiang> gangList = new List<MaJiang>();

        List<MaJiang> tempList = new List<MaJiang>(shouPai);
        if (tempList.FindAll(item => item.Equals(mj)).Count == 3)
        {
            gangList.Add(mj);
            gangList.Add(mj);
            gangList.Add(mj);
            gangList.Add(mj);
            return gangList;
        }

        if (mj.Suite == 80)
        {
            // Cycles through 81–83. Example: mj 82 gives linju1 = (82+1-81)%3+81 = 83 and linju2 =
            // (82+2-81)%3+81 = 81.
            MaJiang linju1 = new MaJiang(((mj.ToInt() + 1 - 81) % 3) + 81);
            MaJiang linju2 = new MaJiang(((mj.ToInt() + 2 - 81) % 3) + 81);
            if (shouPai.Contains(linju1) && shouPai.Contains(linju2))
            {
                // If mj is already in the hand, it gives the doubled value. Otherwise a neighbor
                // value must be held twice among at least three Suite-80 tiles.
                if (shouPai.Contains(mj))
                {
                    gangList.Add(mj);
                    gangList.Add(mj);
                    gangList.Add(linju1);
                    gangList.Add(linju2);
                    return gangList;
                }

                List<MaJiang> findList = shouPai.FindAll(item => item.Suite == 80);

                if (findList.Count >= 3)
                {
                    if (findList.FindAll(item => item.Equals(linju1)).Count >= 2)
                    {
                        gangList.Add(linju1);
                        gangList.Add(linju1);
                        gangList.Add(linju2);
                        gangList.Add(mj);
                        return gangList;
                    }

                    if (findList.FindAll(item => item.Equals(linju2)).Count >= 2)
                    {
                        gangList.Add(linju1);
                        gangList.Add(linju2);
                        gangList.Add(linju2);
                        gangList.Add(mj);
                        return gangList;
                    }
                }
            }
        }
        else if (mj.Suite == 64)
        {
            // Same cycle over 65–68. Example: mj 67 gives 68, 65 and 66.
            MaJiang linju1 = new MaJiang(((mj.ToInt() + 1 - 65) % 4) + 65);
            MaJiang linju2 = new MaJiang(((mj.ToInt() + 2 - 65) % 4) + 65);
            MaJiang linju3 = new MaJiang(((mj.ToInt() + 3 - 65) % 4) + 65);
            if (shouPai.Contains(linju1) && shouPai.Contains(linju2) && shouPai.Contains(linju3))
            {
                gangList.Add(linju1);
                gangList.Add(linju2);
                gangList.Add(linju3);
                gangList.Add(mj);
                return gangList;
            }
        }
        return gangList;
    }

    //判断所有牌中是否有听牌
    public bool TingPaiAnGang(List<MaJiang> shouPai, List<MaJiang> AnGangList)
    {
        // Same search as IsTingPai with exposed tiles, passing AnGangList as the exposed argument;
        // returns true on the first value that wins.
        for (int i = 17; i < 84; i++)
        {
            MaJiang mj = new MaJiang(i);
            if (IsHuPai(shouPai, AnGangList, mj))
            {
                return true;
            }
            if (i == 25 || i == 41 || i == 57)
            {
                i = i + 7;
            }
            if (i == 68)
            {
                i = i + 12;
            }
        }
        return false;
    }
}
