/*
 * Acts as one clickable choice among several tile combinations listed in its MjValueAttribute. A
 * click sends Main the MORECHI, ANGANG, KOUTINGAANGANG or JIANGANG request built from that list.
 * Hovering tints the hand tiles the combination would use and enlarges the choice by a tenth.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MoreSelectAction : MonoBehaviour
{
    private Main MainHand;
    public int MoreLanPaiType;
    Vector3 scale;
	void Start () 
    {
        MainHand = Camera.mainCamera.GetComponent<Main>();
        // Copied once, so the hover scale is always 1.1 times the starting scale instead of
        // compounding frame after frame.
        scale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
	}
	void Update () 
    {
	
	}
    /// <summary>
    /// 鼠标点中事件
    /// </summary>
    void OnMouseDown()
    {
        List<MaJiang> lmj = this.transform.GetComponent<MjValueAttribute>().MjAttributeList;
        MainHand.DestoryMoreAnGang();
        // MORECHI uses the first two entries and JIANGANG only the first, while both an-gang cases
        // pass the whole list. Each matched case restarts Main's timer; any other type sends
        // nothing, but buttons are still re-enabled below.
        switch (MoreLanPaiType)
        {
            case (int)LanpaiType.MORECHI:

                MainHand.ChiPaiAction(lmj[0], lmj[1]);
                MainHand.EnableTimer();
                break;
            case (int)LanpaiType.ANGANG:
                Debug.Log("an gang duo xuan");
                MainHand.AnGangPaiAction(lmj);
                MainHand.EnableTimer();
                
                break;
            case (int)LanpaiType.KOUTINGAANGANG:
                MainHand.KouTingAnGangPaiAction(lmj);
                MainHand.EnableTimer();
                break;
            case (int)LanpaiType.JIANGANG:
                MainHand.MingGangPaiActionTwo(lmj[0]);
                MainHand.EnableTimer();
                break;
        }

        MainHand.SetAllButtonEnable();
    }
    /// <summary>
    /// 鼠标选中的事件，手里的都变颜色
    /// </summary>
    void OnMouseOver()
    {

        List<MaJiang> lmj = this.transform.GetComponent<MjValueAttribute>().MjAttributeList;
        // Runs every frame the pointer stays on the choice. The types are compared as plain
        // numbers here, not through LanpaiType: 0 tints two tiles, and 1 or 2 tint up to four.
        if (MoreLanPaiType==0)
        {
            // List.Find returns the first match, so when both entries are equal the same hand tile
            // is tinted twice and only one tile changes.
            MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[0])).renderer.material.color = ConstString.LanPaiColor;
            MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[1])).renderer.material.color = ConstString.LanPaiColor;
        }
        else if (MoreLanPaiType == 1||MoreLanPaiType==2)
        {
            // When the first three entries are equal, every hand tile equal to them is tinted,
            // however many there are. Otherwise four different tiles are chosen by excluding names
            // already picked, so tile names must differ. Example: [A, B, B, B] picks the first A,
            // then the first, second and third B.
            if (lmj[0].Equals(lmj[1]) && lmj[0].Equals(lmj[2]))
            {
                MainHand.MyShouPai.FindAll(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[0])).ForEach(item => item.renderer.material.color = ConstString.LanPaiColor);
            }
            else
            {
                GameObject mj1 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[0]));
                GameObject mj2 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[1]) && item.name != mj1.name);
                GameObject mj3 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[2]) && item.name != mj1.name && item.name != mj2.name);
                GameObject mj4 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[3]) && item.name != mj1.name && item.name != mj2.name&&item.name != mj3.name);
                mj1.renderer.material.color = ConstString.LanPaiColor;
                mj2.renderer.material.color = ConstString.LanPaiColor;
                mj3.renderer.material.color = ConstString.LanPaiColor;
                mj4.renderer.material.color = ConstString.LanPaiColor;
            }
        }
        this.transform.localScale = new Vector3(scale.x * 1.1f, scale.y * 1.1f, scale.z * 1.1f);
       
    }
    /// <summary>
    /// 鼠标离开事件
    /// </summary>
    void OnMouseExit()
    {
        List<MaJiang> lmj = this.transform.GetComponent<MjValueAttribute>().MjAttributeList;
        if (MoreLanPaiType == 0)
        {
            // The color currently on LeftShouPai[0]'s material is copied back onto the tinted
            // tiles, so any tint on that tile would be copied too.
            MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[0])).renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
            MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[1])).renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
        }
        else if (MoreLanPaiType ==1||MoreLanPaiType==2)
        {
            if (lmj[0].Equals(lmj[1]) && lmj[0].Equals(lmj[2]))
            {
                MainHand.MyShouPai.FindAll(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[0])).ForEach(item => item.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color);
            }
            else
            {
                GameObject mj1 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[0]));
                GameObject mj2 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[1]) && item.name != mj1.name);
                GameObject mj3 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[2]) && item.name != mj1.name && item.name != mj2.name);
                GameObject mj4 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(lmj[3]) && item.name != mj1.name && item.name != mj2.name && item.name != mj3.name);

                mj1.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
                mj2.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
                mj3.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
                mj4.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
            }
        }
        // Puts back the scale cached in Start.
        this.transform.localScale = new Vector3(scale.x , scale.y, scale.z);
        
    }

}
