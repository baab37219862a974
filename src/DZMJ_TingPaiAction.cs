/*
 * Forwards hover on this tile to the Dzmj_Main found in Start: entering calls TingPaiAfterTip then
 * FindAllTheSamePai with this object, and leaving calls TingPaiTipBind then ForeachRecoverColor.
 */
using UnityEngine;

public class DZMJ_TingPaiAction : MonoBehaviour
{
    //自己手牌
    private Dzmj_Main MainHand;

    void Start()
    {
        MainHand = Camera.mainCamera.GetComponent<Dzmj_Main>();
    }

    //鼠标进入听牌麻将,显示听牌弹框,获得对应听牌牌组
    void OnMouseEnter()
    {
        MainHand.TingPaiAfterTip();
        MainHand.FindAllTheSamePai(gameObject);
    }

    //鼠标离开听牌麻将,恢复听牌提示,恢复牌组颜色
    void OnMouseExit()
    {
        MainHand.TingPaiTipBind();
        MainHand.ForeachRecoverColor();
    }
}
