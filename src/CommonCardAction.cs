/*
 * Reacts to mouse events on a card's collider: pressing it deactivates the object through
 * NGUITools.SetActive, and while the pointer stays over it the object's name is logged every
 * frame. Awake caches YBHT_Main from the main camera.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonCardAction : MonoBehaviour
{
    private YBHT_Main MainSever;
    private string LastParentName;
    private List<GameObject> PlayCardList;
    /// <summary>
    /// 初始化数值，得到Sevre组件
    /// </summary>
    void Awake()
    {
        MainSever = Camera.mainCamera.GetComponent<YBHT_Main>();
        LastParentName = string.Empty;
        PlayCardList = new List<GameObject>();
    }

    void OnMouseOver()
    {
        Debug.Log("=======gameObject.name======" + gameObject.name);
    }

    /// <summary>
    /// 当鼠标点击在UI上时
    /// </summary>
    void OnMouseDown()
    {
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// 当鼠标离开此UI上时
    /// </summary>
    void OnMouseExit()
    {
    }

}
