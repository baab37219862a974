/*
 * Applies mahjong tile textures to scene objects. Every overload turns its input into a MaJiang
 * and ends in the MaJiang overload. That overload looks up a face texture and a normal map by suit
 * and number and sets both on the object's MeshRenderer material. The collection overloads pair
 * objects with tiles by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MJCreater
{
    public static void Draw(int mjnum, GameObject go, Dictionary<string, Texture> texture_MaJiang)
    {
        // The byte value is split into suit and number by the MaJiang constructor before drawing.
        MaJiang mj = new MaJiang(mjnum);
        MJCreater.Draw(mj, go, texture_MaJiang);
    }
    public static void Draw(int num, int suite, GameObject go, Dictionary<string, Texture> texture_MaJiang)
    {
        // The initializer overwrites both Suite and Num, so the constructor argument only matters
        // for the flags, which are all false.
        MJCreater.Draw(new MaJiang(17) { Num = num, Suite = suite }, go, texture_MaJiang);
    }
    public static void Draw(int num, MaJiangSuite suite, GameObject go, Dictionary<string, Texture> texture_MaJiang)
    {
        // The enum is cast to its underlying int, so the enum values must match the suit values
        // used in the texture keys.
        MJCreater.Draw(num, (int)suite, go, texture_MaJiang);
    }
    public static void Draw(ICollection<GameObject> golist, Dictionary<string, Texture> texture_MaJiang, params int[] mjnumarr)
    {
        //当麻将牌数量和对象数量相同时才创建
        if (golist.Count == mjnumarr.Length)
        {
            // i walks the array in step with the collection's enumeration order, so the nth object
            // gets the nth value; a count mismatch throws before any object is changed.
            int i = 0;
            foreach (GameObject go in golist)
            {
                MJCreater.Draw(mjnumarr[i], go, texture_MaJiang);
                i++;
            }
        }
        else
        {
            throw new Exception("场景对象数量与牌值数量不符！");
        }
    }
    public static void Draw(ICollection<GameObject> golist, Dictionary<string, Texture> texture_MaJiang, params MaJiang[] mjs)
    {
        //当麻将牌数量和对象数量相同时才创建
        if (golist.Count == mjs.Length)
        {
            int i = 0;
            foreach (GameObject go in golist)
            {
                MJCreater.Draw(mjs[i], go, texture_MaJiang);
                i++;
            }
        }
        else
        {
            throw new Exception("场景对象数量与牌值数量不符！");
        }
    }
    public static void Draw(ICollection<GameObject> golist, List<MaJiang> mjs, Dictionary<string, Texture> texture_MaJiang)
    {
        //当麻将牌数量和对象数量相同时才创建
        if (golist.Count == mjs.Count)
        {
            int i = 0;
            foreach (GameObject go in golist)
            {
                MJCreater.Draw(mjs[i], go, texture_MaJiang);
                i++;
            }
        }
        else
        {
            throw new Exception("场景对象数量与牌值数量不符！");
        }
    }
    public static void Draw(MaJiang mj, GameObject go, Dictionary<string, Texture> texture_MaJiang)
    {
        // Keys are built from the decimal Suite and Num: a tile from byte 0x25 has Suite 32 and
        // Num 5, so "32_5" and "32_5_n" are read, and a missing key makes the dictionary indexer
        // throw.
        bool enable = false;
        // An inactive object is switched on while its material changes and switched off again at
        // the end; already active objects are left active.
        if (go.active == false)
        {
            go.active = enable = true;
        }
        //读取primary图片
        Texture mjtex = texture_MaJiang[mj.Suite.ToString() + "_" + mj.Num.ToString()];
        //读取normal图片
        Texture mjnortex = texture_MaJiang[mj.Suite.ToString() + "_" + mj.Num.ToString() + "_n"];
        //更换材质贴图
        (go.GetComponent<MeshRenderer>()).material.SetTexture("_MjTex", mjtex);
        (go.GetComponent<MeshRenderer>()).material.SetTexture("_BumpMap", mjnortex);
        if (enable == true)
        {
            go.active = false;
        }
    }
}
