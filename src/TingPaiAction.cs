/*
 * Hovering shows Main's after-ting tips and highlights matching tiles; leaving rebinds the ting
 * tips and restores colors.
 */
using UnityEngine;

public class TingPaiAction : MonoBehaviour
{
    private Main MainHand;
    void Start()
    {
        MainHand = Camera.mainCamera.GetComponent<Main>();
    }
    void OnMouseEnter()
    {


        MainHand.TingPaiAfterTip();


        MainHand.FindAllTheSamePai(this.gameObject);
    }
    void OnMouseExit()
    {

        MainHand.TingPaiTipBind();
        MainHand.ForeachRecoverColor();
    }
}
