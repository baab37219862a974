/*
 * Handles clicks and hovering on one selectable tile group whose tiles come from the
 * MjValueAttribute on the same object. MoreLanPaiType picks the branch: a click sends the group to
 * ChiPaiAction (first two tiles) for 0, AnGangPaiAction for 1, KouTingAnGangPaiAction for 2, or
 * MingGangPaiActionTwo (first tile) for 3. These calls go to the Dzmj_Main on the main camera.
 * Hovering colors the matching hand tiles and enlarges the group, and leaving undoes both. Start
 * must run first, since it caches the controller and the baseline scale.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DZMJ_MoreSelectAction : MonoBehaviour
{
    //自己手牌
    private Dzmj_Main MainHand;
    //麻将类型
    public int MoreLanPaiType;

    //缩放比率
    private Vector3 scale;

    /// <summary>
    /// The copied scale is a fixed baseline. OnMouseOver runs every frame while hovered and
    /// multiplies this copy rather than the current scale, so a baseline of 1 stays at 1.1 instead
    /// of growing to 1.21 and beyond, and OnMouseExit restores it exactly.
    /// </summary>
    void Start()
    {
        MainHand = Camera.mainCamera.GetComponent<Dzmj_Main>();
        scale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
    }

    void Update()
    {
    }
    //鼠标按下,开始逻辑判断重复牌组发送不同类型
    void OnMouseDown()
    {
        //获取本身绑定的牌组属性
        List<MaJiang> mjAttributeList = transform.GetComponent<MjValueAttribute>().MjAttributeList;
        // The tile list is read above before DestoryMoreAnGang runs, so the chosen tiles are
        // already held locally when the action is sent.
        MainHand.DestoryMoreAnGang();
        if (MoreLanPaiType == 0)
        {
            //发送吃牌动作到服务器
            MainHand.ChiPaiAction(mjAttributeList[0], mjAttributeList[1]);
            MainHand.EnableTimer();
            MainHand.ChiPengGangHelp();//恢复提示
        }
        else if (MoreLanPaiType == 1)
        {
            MainHand.AnGangPaiAction(mjAttributeList);
            MainHand.EnableTimer();
        }
        else if (MoreLanPaiType == 2)
        {
            MainHand.KouTingAnGangPaiAction(mjAttributeList);
            MainHand.EnableTimer();
        }
        else if (MoreLanPaiType == 3)
        {
            MainHand.MingGangPaiActionTwo(mjAttributeList[0]);
            MainHand.EnableTimer();
        }
        // This runs after every branch, including when MoreLanPaiType is outside 0 to 3; in that
        // case no action is sent but the buttons are still enabled.
        MainHand.SetAllButtonEnable();
    }

    //鼠标悬浮,重复牌组变色
    private void OnMouseOver()
    {
        List<MaJiang> list = transform.GetComponent<MjValueAttribute>().MjAttributeList;
        if (MoreLanPaiType == 0)
        {
            MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[0])).renderer.material.color = ConstString.LanPaiColor;
            MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[1])).renderer.material.color = ConstString.LanPaiColor;
        }
        else if (MoreLanPaiType == 1 || MoreLanPaiType == 2)
        {
            // If the first three entries are equal, every hand tile with that value is colored at
            // once. Otherwise each entry is matched to a different tile by excluding names already
            // picked: for entries A, A, B, B, mj2 skips the A taken as mj1 and mj4 skips the B
            // taken as mj3. This path reads list[3], so the group must carry four entries.
            if (list[0].Equals(list[1]) && list[0].Equals(list[2]))
            {
                MainHand.MyShouPai.FindAll(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[0])).ForEach(item => item.renderer.material.color = ConstString.LanPaiColor);
            }
            else
            {
                var mj1 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[0]));
                var mj2 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[1]) && item.name != mj1.name);
                var mj3 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[2]) && item.name != mj1.name && item.name != mj2.name);
                var mj4 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[3]) && item.name != mj1.name && item.name != mj2.name && item.name != mj3.name);
                mj1.renderer.material.color = ConstString.LanPaiColor;
                mj2.renderer.material.color = ConstString.LanPaiColor;
                mj3.renderer.material.color = ConstString.LanPaiColor;
                mj4.renderer.material.color = ConstString.LanPaiColor;
            }
        }
        //放大选择牌组
        transform.localScale = new Vector3(scale.x * 1.1f, scale.y * 1.1f, scale.z * 1.1f);
    }

    //鼠标离开,重复牌组恢复原来颜色
    private void OnMouseExit()
    {
        List<MaJiang> list = transform.GetComponent<MjValueAttribute>().MjAttributeList;
        if (MoreLanPaiType == 0)
        {
            // The restore color is copied from LeftShouPai[0] at exit time, so it follows whatever
            // that tile currently shows rather than a stored value.
            MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[0])).renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
            MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[1])).renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
        }
        else if (MoreLanPaiType == 1 || MoreLanPaiType == 2)
        {
            if (list[0].Equals(list[1]) && list[0].Equals(list[2]))
            {
                MainHand.MyShouPai.FindAll(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[0])).ForEach(item => item.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color);
            }
            else
            {
                // This repeats OnMouseOver's distinct-name matching so that exactly the tiles that
                // were colored are reset.
                var mj1 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[0]));
                var mj2 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[1]) && item.name != mj1.name);
                var mj3 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[2]) && item.name != mj1.name && item.name != mj2.name);
                var mj4 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(list[3]) && item.name != mj1.name && item.name != mj2.name && item.name != mj3.name);
                mj1.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
                mj2.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
                mj3.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
                mj4.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
            }
        }
        // Returns to the baseline copied in Start.
        transform.localScale = new Vector3(scale.x, scale.y, scale.z);
    }
}
