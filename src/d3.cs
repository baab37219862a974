/*
 * Holds a component that slides a renderer's main and bump textures sideways over time, and a
 * helper that groups mahjong tiles by the suit codes 0x10, 0x20 and 0x30. The helper does all its
 * work in the constructor: for shoupai it keeps, per suit, each tile that starts a run of three
 * consecutive values, and it splits lanpai into per-suit lists, counting all other suits in
 * ziPaiCount.
 */
using UnityEngine;
using System.Collections.Generic;


public class UVScrollerrotoy1 : MonoBehaviour
{
    public float ScrollSpeed = 1.0f;
    void Update()
    {
        // Grows without bound; divided by 10 below, so at ScrollSpeed 1 both textures move one
        // full offset unit every 10 seconds.
        float offset = Time.time * ScrollSpeed;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(offset/10, 0));
        renderer.material.SetTextureOffset("_BumpMap", new Vector2(offset/10, 0));
    }
}



public class CountPointsHelper
{
    public List<MaJiang> wanShunziList;
    public List<MaJiang> tiaoShunziList;
    public List<MaJiang> tongShunziList;
    public List<MaJiang> wanList;
    public List<MaJiang> tiaoList;
    public List<MaJiang> tongList;
    public int ziPaiCount;

    public CountPointsHelper(List<MaJiang> shoupai, List<MaJiang> lanpai)
    {
        wanList = new List<MaJiang>();
        tiaoList = new List<MaJiang>();
        tongList = new List<MaJiang>();
        wanShunziList = new List<MaJiang>();
        tiaoShunziList = new List<MaJiang>();
        tongShunziList = new List<MaJiang>();

        // These assignments replace the empty lists created above; only the lanpai lists are
        // filled in place.
        this.wanShunziList = findSuiteShuiziList(shoupai, 0x10);
        this.tiaoShunziList = findSuiteShuiziList(shoupai, 0x20);
        this.tongShunziList = findSuiteShuiziList(shoupai, 0x30);

        this.ziPaiCount = 0;
        List<MaJiang> list = new List<MaJiang>();
        list.AddRange(lanpai);
        foreach (MaJiang stone in list)
        {
            if (stone.Suite == 0x10)
            {
                this.wanList.Add(stone);
            }
            else if (stone.Suite == 0x20)
            {
                this.tiaoList.Add(stone);
            }
            else if (stone.Suite == 0x30)
            {
                this.tongList.Add(stone);
            }
            else
            {
                this.ziPaiCount++;
            }
        }
    }
    private List<MaJiang> findSuiteShuiziList(List<MaJiang> shoupai, int suite)
    {
        List<MaJiang> list = new List<MaJiang>();
        List<MaJiang> list2 = new List<MaJiang>();
        foreach (MaJiang stone in shoupai)
        {
            if (stone.Suite == suite)
            {
                list2.Add(stone);
            }
        }
        list2.Sort();
        for (int i = 0; i < list2.Count; i++)
        {
            // In a sorted list the last two tiles cannot start a run, so the loop ends there.
            if ((i + 2) < list2.Count)
            {
                MaJiang stone2 = list2[i];
                // Example: sorted 2,3,4,5 gives starts 2 and 3; the list check keeps a repeated
                // start tile from being added twice.
                if (!list.Contains(stone2) && list2.Contains(new MaJiang(stone2.ToInt() + 1)) && list2.Contains(new MaJiang(stone2.ToInt() + 2)))
                {
                    list.Add(stone2);
                }
            }
            else
            {
                break;
            }
        }
        list.Sort();
        return list;
    }
}
