/*
 * Handles mouse input on one card of the player's hand. Pressing marks a start position, dragging
 * tints and masks every card between the start and the hovered card, and releasing flips each
 * tinted card between raised and lowered, adding it to or removing it from M.SelectCardList. The
 * drag range lives in DDZMemory static fields shared by all cards, so the events must arrive in
 * the order down, enter, up. Every handler does nothing unless M.bOpenRightBut is true.
 */
using UnityEngine;
using System.Collections.Generic;

//鼠标点一次时，牌上移或者下移
public class CardAction : MonoBehaviour
{
    /// <summary>
    /// True while the card sits raised; OnMouseUp reads it to choose the direction of the move, so
    /// it must stay in step with the card's actual height.
    /// </summary>
    public bool isOut;//标记是否已经出来的牌  
    bool isOver = false;
    DDZ_Main M;
    void Awake()
    {
        // M is looked up once on the main camera, and every handler dereferences it, so the camera
        // must carry a DDZ_Main before any card gets a mouse event.
        M = Camera.mainCamera.GetComponent<DDZ_Main>();
    }
    // Use this for initialization
    void Start()
    {
    }
    void OnMouseUp()  //点击牌松开鼠标
    {
        if (M.bOpenRightBut)
        {
            DDZMemory.IsMonuseDown = false;
            int c = 0;
            var ies = M.MyCardsDic.Values.GetEnumerator();
            while (ies.MoveNext())
            {
                var item = ies.Current;
                // A card counts as selected only by its color. CardMouseEnterColor differs from
                // defaultColor only in alpha (0.98 against 1), so changing either color in
                // DDZMemory changes which cards this loop picks up.
                if (item.renderer.material.color == DDZMemory.CardMouseEnterColor)
                {
                    c++;
                    CardAction ca = item.GetComponent<CardAction>();
                    Card cc = item.GetComponent<CardAttribute>().MyAttribute;
                    // The mask is found by the name zhezhao_ plus the card name, the same name it
                    // was given when created in OnMouseDown or OnMouseEnter.
                    GameObject zhezhao = GameObject.Find("zhezhao_" + item.name);
                    if (zhezhao != null)
                    {
                        GameObject.Destroy(zhezhao);
                    }

                    item.renderer.material.color = DDZMemory.defaultColor;//首先还原所有的牌的颜色

                    // Each tinted card flips on its own: a raised card goes down and a lowered one
                    // goes up, so dragging over a mix inverts each card separately.
                    if (ca.isOut)
                    {
                        ca.SetCardsDown();
                    }
                    else if (!ca.isOut)
                    {
                        ca.SetCardsUp();
                    }


                }
            }
            // c counts toggles in both directions, so lowering a single raised card also reaches
            // the hint path.
            if (c == 1 && !M.IsNewRound)//只有一张牌被选中时执行智能提示
            {
                DDZ_Main.iCount = 0;
                List<Card> cc = new List<Card>();
                // Sort reorders LastPlayerOutPai in place by Card.CompareTo (highest Level first),
                // so the shared list itself changes before it is copied and passed on.
                M.LastPlayerOutPai.Sort();
                cc.AddRange(M.LastPlayerOutPai);
                DdzRule.CardPatterns cp = DdzRule.GetPatterns(M.LastPlayerOutPai);
                // cp and cc go by reference, so the hint method may replace them; this card's
                // GameObject is passed along with the sorted original list.
                M.Tips_AutoMethod(ref cp, ref cc, M.LastPlayerOutPai, this.gameObject);
            
            }
        }
    }
    void OnMouseDown()//按下鼠标时选中当前牌并加遮罩
    {
        if (M.bOpenRightBut)
        {
            DDZMemory.IsMonuseDown = true;
            // Start and Middle both begin at this card's fan position, so a click with no drag
            // covers exactly this one card.
            DDZMemory.StartNum = DDZMemory.MiddleNum = this.gameObject.GetComponent<CardAttribute>().Num;
            this.gameObject.renderer.material.color = DDZMemory.CardMouseEnterColor;
            GameObject child = null;
            //若无此物体则实例化
            if (GameObject.Find("zhezhao_" + this.gameObject.name) == null)
            {
                // A mask is created only when none with this name exists anywhere in the scene, so
                // repeated presses do not stack masks.
                child = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder_zhezhao"]);//create mask
                child.name = "zhezhao_" + this.gameObject.name;
                child.transform.parent = this.gameObject.transform;//copy mask from prefab to Object
                child.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }
    }
    void OnMouseEnter() //鼠标划过时标记牌
    {
        if (M.bOpenRightBut)
        {
            GameObject child = null;
            // The sweep sound plays on every enter, whether or not the button is held.
            M.MusicObjects["Others_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_MouseAcrossP"] as AudioClip);
            if (DDZMemory.IsMonuseDown)
            {
                DDZMemory.MiddleNum = this.gameObject.GetComponent<CardAttribute>().Num;
                // Direction comes from fan positions: with StartNum 3, entering card 6 gives
                // LefToRight and the range 3 to 6, while entering card 1 gives RightToLeft and the
                // range 1 to 3. Equal values fall into LefToRight and cover just the start card.
                if (DDZMemory.MiddleNum >= DDZMemory.StartNum)
                {
                    DDZMemory.CardDirectionEnum = DirectionEnum.LefToRight;
                }
                else
                {
                    DDZMemory.CardDirectionEnum = DirectionEnum.RightToLeft;
                }
                //传递中间值
                if (DDZMemory.CardDirectionEnum == DirectionEnum.LefToRight)
                {
                    // Every hand card is revisited on each enter, so shrinking the drag (start 3,
                    // moving back from 6 to 4) untints and unmasks cards 5 and 6 in the else
                    // branch.
                    var ie = M.MyCardsDic.Values.GetEnumerator();
                    while (ie.MoveNext())
                    {
                        var item = ie.Current;
                        CardAttribute ca = item.GetComponent<CardAttribute>();
                        if (ca.Num >= DDZMemory.StartNum && ca.Num <= DDZMemory.MiddleNum)
                        {
                            // HaveSonObjects treats any child transform as a mask, while Find
                            // searches the whole scene by name; a card gets a new mask only when
                            // both report none.
                            if (!DDZMemory.HaveSonObjects(item))//若 此物体没有朝遮罩类，则实例话mask
                            {
                                if (GameObject.Find("zhezhao_" + item.name) == null)//命名基本都是zhezhao_card名字
                                {
                                    child = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder_zhezhao"]);//create mask
                                    child.name = "zhezhao_" + item.name;
                                    child.transform.parent = item.transform;//copy mask from prefab to Object
                                    child.transform.localPosition = new Vector3(0f, 0f, 0f);
                                }
                            }
                            item.renderer.material.color = DDZMemory.CardMouseEnterColor;//loose the color of mask
                        }
                        else
                        {
                            // Cards outside the range lose all child objects, then the named mask
                            // if it is still found, then their tint, so they no longer count as
                            // selected on release.
                            if (DDZMemory.HaveSonObjects(item))
                            {
                                DDZMemory.UninstallSonObjects(item);
                            }
                            GameObject zhezhao = GameObject.Find("zhezhao_" + item.name);
                            if (zhezhao != null)
                            {
                                GameObject.Destroy(zhezhao);
                            }
                            item.renderer.material.color = DDZMemory.defaultColor;
                        }
                    }
                }
                else if (DDZMemory.CardDirectionEnum == DirectionEnum.RightToLeft)
                {
                    var ie = M.MyCardsDic.Values.GetEnumerator();
                    while (ie.MoveNext())
                    {
                        var item = ie.Current;
                        CardAttribute ca = item.GetComponent<CardAttribute>();
                        if (ca.Num <= DDZMemory.StartNum && ca.Num >= DDZMemory.MiddleNum)
                        {
                            if (!DDZMemory.HaveSonObjects(item))//若 此物体没有朝遮罩类，则实例话mask
                            {
                                if (GameObject.Find("zhezhao_" + item.name) == null)
                                {
                                    child = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder_zhezhao"]);//create mask
                                    child.name = "zhezhao_" + item.name;
                                    child.transform.parent = item.transform;//copy mask from prefab to Object
                                    child.transform.localPosition = new Vector3(0f, 0f, 0f);
                                }
                            }
                            item.renderer.material.color = DDZMemory.CardMouseEnterColor;//loose the color of mask
                        }
                        else
                        {
                            if (DDZMemory.HaveSonObjects(item))
                            {
                                DDZMemory.UninstallSonObjects(item);
                            }
                            GameObject zhezhao = GameObject.Find("zhezhao_" + item.name);
                            if (zhezhao != null)
                            {
                                GameObject.Destroy(zhezhao);
                            }
                            item.renderer.material.color = DDZMemory.defaultColor;
                        }
                    }
                }
            }
            // This also runs when the button is not held, giving a plain hover the same mask and
            // tint a selected card carries until OnMouseExit clears them.
            if (!DDZMemory.HaveSonObjects(this.gameObject))//若此物体没有朝遮罩类，则实例话mask
            {
                if (GameObject.Find("zhezhao_" + this.gameObject.name) == null)
                {
                    child = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder_zhezhao"]);//create mask
                    child.name = "zhezhao_" + this.gameObject.name;
                    child.transform.parent = this.gameObject.transform;//copy mask from prefab to Object
                    child.transform.localPosition = new Vector3(0f, 0f, 0f);
                }
            }
            this.gameObject.renderer.material.color = DDZMemory.CardMouseEnterColor;//loose the color of mask
        }
    }

    void OnMouseExit()
    {
        if (M.bOpenRightBut)
        {

            isOver = false;
            // While dragging, leaving a card keeps its tint and mask, so the range built in
            // OnMouseEnter survives until release.
            if (DDZMemory.IsMonuseDown)
            {
                return;
            }
            //去除朝遮罩类，若有则销毁
            this.gameObject.renderer.material.color = DDZMemory.defaultColor;
            // UninstallSonObjects destroys every child whose name differs from the card's, not
            // only masks.
            if (DDZMemory.HaveSonObjects(this.gameObject))
            {
                DDZMemory.UninstallSonObjects(this.gameObject);
            }
        }
    }
    public void SetCardsUp()
    {
        // The Card value is the one CardCreater.DrawCard stored in CardAttribute.
        Card C = this.gameObject.GetComponent<CardAttribute>().MyAttribute;
        if (this.renderer.material.color != DDZMemory.defaultColor)
        {
            this.renderer.material.color = DDZMemory.defaultColor;
        }
        // The card rises by a fixed 0.098 world units and SetCardsDown subtracts the same amount,
        // so calls must alternate; OnMouseUp ensures this through isOut.
        this.transform.position = new Vector3(this.transform.position.x, (this.transform.position.y + 0.098f), this.transform.position.z);
        // List.Contains matches with Card.Equals (suit, digit and level), not the Level-only ==,
        // so equal-rank cards of different suits stay as separate entries.
        if (!M.SelectCardList.Contains(C))
        {
            M.SelectCardList.Add(C);
        }
        isOut = true;
    }
    public void SetCardsDown()
    {
        Card C = this.gameObject.GetComponent<CardAttribute>().MyAttribute;
        if (this.renderer.material.color != DDZMemory.defaultColor && !isOver)
        {
            this.renderer.material.color = DDZMemory.defaultColor;
        }
        else if (isOver)
        {
            this.renderer.material.color = new Color(0.6f, 0.7f, 0.8f, 0.9f);
        }
        this.transform.position = new Vector3(this.transform.position.x, (this.transform.position.y - 0.098f), this.transform.position.z);
        // Remove uses the same Equals match and changes nothing if the card is not listed.
        M.SelectCardList.Remove(C);
        isOut = false;
    }
    /// <summary>
    /// This overload moves a given card and sets its isOut but leaves M.SelectCardList unchanged,
    /// unlike the public SetCardsUp.
    /// </summary>
    void SetCardsUp(GameObject go)//设置牌的上移属性
    {
        go.transform.position = new Vector3(go.transform.position.x, (go.transform.position.y + 0.098f), go.transform.position.z);
        CardAction cardAction = go.GetComponent<CardAction>();
        cardAction.isOut = true;
        if (!cardAction.isOver)
        {
            go.renderer.material.color = DDZMemory.defaultColor;
        }
    }
    /// <summary>
    /// Counterpart that lowers the given card, again without touching the selection list.
    /// </summary>
    void SetCardsDown(GameObject go)//设置牌的下移属性
    {
        go.transform.position = new Vector3(go.transform.position.x, (go.transform.position.y - 0.098f), go.transform.position.z);
        CardAction cardAction = go.GetComponent<CardAction>();
        cardAction.isOut = false;

        if (!cardAction.isOver)
        {
            go.renderer.material.color = DDZMemory.defaultColor;
        }
    }
}
