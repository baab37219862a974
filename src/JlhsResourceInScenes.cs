/*
 * Collects scene GameObjects by Unity tag into seventeen dictionaries, one per tag, each keyed by
 * GameObject name. The constructor only creates empty dictionaries. Init runs the tag searches,
 * hides most groups and stores every object under its name, so lookups elsewhere use those names
 * as keys. Dispose empties each dictionary, destroys the stored objects except the buttons, and
 * nulls every dictionary field. The finalizer path only sets the disposed flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 定义扬州会玩资源文件
/// </summary>
public class JlhsResourceInScenes : IDisposable
{
	//定义通用资源信息
	//按钮的资源GameObject
	public Dictionary<string, GameObject> resButtons;
	//播放文字动画的Animation
	public Dictionary<string, GameObject> resFontAnimations;
	//最后几张牌的剩余牌数
	public Dictionary<string, GameObject> resLastCardCounts;
	//定义玩家角色模型
	public Dictionary<string, GameObject> resPlayerRoles;
	//定义玩家角色身上的模型
	public Dictionary<string, GameObject> resPlayerUIs;
	//定义玩家身上的气泡
	public Dictionary<string, GameObject> resQipaoGroups;
	//定义各个座位的名次
	public Dictionary<string, GameObject> resRanks;
	//定义角色选择界面的资源
	public Dictionary<string, GameObject> resRoleSelects;
	//定义自己的信息
	public Dictionary<string, GameObject> resSelfInformations;
	//定义时钟的时间提示
	public Dictionary<string, GameObject> resTimeCountGroup;
	//定义屏幕顶端的四个提示
	public Dictionary<string, GameObject> resTopTegs;
    //定义屏幕发牌的四个提示
    public Dictionary<string, GameObject> resDealCard;
    //定义屏幕亮牌的四个提示
    public Dictionary<string, GameObject> resLiangCard;
    //定义屏幕臭牌的四个提示
    public Dictionary<string, GameObject> resJiuCard;
    //定义屏幕定牌框提示
    public Dictionary<string, GameObject> resCheckOutFrame;
    //定义准备提示
    public Dictionary<string, GameObject> resReady;
    //定义声音播放GameObject
    public Dictionary<string, GameObject> resSounds;

    /// <summary>
    /// 获取场景资源对象
    /// </summary>
	public JlhsResourceInScenes()
	{
        // Every dictionary is created here and nowhere else, so once Dispose has nulled them, Init
        // cannot refill this instance.
        isDisposed = false;
		resButtons = new Dictionary<string, GameObject>();
		resFontAnimations = new Dictionary<string, GameObject>();
		resLastCardCounts = new Dictionary<string, GameObject>();
		resPlayerRoles = new Dictionary<string, GameObject>();
		resPlayerUIs = new Dictionary<string, GameObject>();
		resQipaoGroups = new Dictionary<string, GameObject>();
		resRanks = new Dictionary<string, GameObject>();
		resRoleSelects = new Dictionary<string, GameObject>();
		resSelfInformations = new Dictionary<string, GameObject>();
		resTopTegs = new Dictionary<string, GameObject>();
		resTimeCountGroup = new Dictionary<string, GameObject>();
		resDealCard = new Dictionary<string, GameObject>();
		resLiangCard = new Dictionary<string, GameObject>();
		resJiuCard = new Dictionary<string, GameObject>();
		resCheckOutFrame = new Dictionary<string, GameObject>();
        resReady = new Dictionary<string, GameObject>();
        resSounds = new Dictionary<string, GameObject>();
	}

    /// <summary>
    /// Unity's FindGameObjectsWithTag returns only active objects, and an undefined tag makes it
    /// throw, so Init must run while these objects are still active. On a second call the hidden
    /// objects are not found, but the ones left active (top tips, sounds, unhidden role-select
    /// items, Ybhs_Backgroud) are found again, and Add throws on their existing names.
    /// </summary>
    public void Init()
    {
        //按钮的资源GameObject
        var results = GameObject.FindGameObjectsWithTag("YbhsButtons");
        // Each object is hidden before it is stored under its name. Two objects with the same name
        // under one tag make Dictionary.Add throw ArgumentException, which stops Init and leaves
        // every later group empty.
        foreach (var item in results)
        {
            // active is the legacy flag that changes only this object, not its children.
            item.active = false;
            resButtons.Add(item.name, item);
        }
        //播放文字动画的Animation
        results = GameObject.FindGameObjectsWithTag("YbhsFontAnimation");
        foreach (var item in results)
        {
            item.active = false;
            resFontAnimations.Add(item.name, item);
        }
        //最后几张牌的剩余牌数
        results = GameObject.FindGameObjectsWithTag("YbhsLastCardCount");
        foreach (var item in results)
        {
            item.active = false;
            resLastCardCounts.Add(item.name, item);
        }
        //定义玩家角色模型
        results = GameObject.FindGameObjectsWithTag("YbhsPlayerRole");
        foreach (var item in results)
        {
            item.active = false;
            resPlayerRoles.Add(item.name, item);
        }
        //定义玩家角色身上的模型
        results = GameObject.FindGameObjectsWithTag("YbhsPlayerUI");
        foreach (var item in results)
        {
            item.active = false;
            resPlayerUIs.Add(item.name, item);
        }
        //定义玩家身上的气泡
        results = GameObject.FindGameObjectsWithTag("YbhsQipaoGroup");
        foreach (var item in results)
        {
            item.active = false;
            resQipaoGroups.Add(item.name, item);
        }
        //定义各个座位的名次
        results = GameObject.FindGameObjectsWithTag("YbhsRank");
        foreach (var item in results)
        {
            item.active = false;
            resRanks.Add(item.name, item);
        }
        //定义角色选择界面的资源
        results = GameObject.FindGameObjectsWithTag("YbhsRoleSelect");
        foreach (var item in results)
        {
            // Only the Role_Selected_ markers are hidden; heads and frames in this group keep
            // whatever active state they had.
            if (item.name.Contains("Role_Selected_"))
            {
                item.active = false;
            }
            resRoleSelects.Add(item.name, item);
        }
        //定义自己的信息
        results = GameObject.FindGameObjectsWithTag("YbhsSelfInformation");
        foreach (var item in results)
        {
            item.active = false;
            resSelfInformations.Add(item.name, item);
        }
        //定义时钟的时间提示
        results = GameObject.FindGameObjectsWithTag("YbhsTimeCountGroup");
        foreach (var item in results)
        {
            // Every clock object except Ybhs_Backgroud is hidden, so only the background keeps its
            // previous state.
            if (item.name != "Ybhs_Backgroud") item.active = false;
            resTimeCountGroup.Add(item.name, item);
        }
        //定义屏幕顶端的四个提示
        results = GameObject.FindGameObjectsWithTag("YbhsTopTeg");
        // Top tips are stored without any change to their active state.
        foreach (var item in results)
        {
            resTopTegs.Add(item.name, item);
        }
        //定义屏幕发牌的四个提示
        results = GameObject.FindGameObjectsWithTag("YbhsDealCard");
        foreach (var item in results)
        {
            item.active = false;
            resDealCard.Add(item.name, item);
        }
        //定义屏幕亮牌的四个提示
        results = GameObject.FindGameObjectsWithTag("YbhsLiangCard");
        foreach (var item in results)
        {
            item.active = false;
            resLiangCard.Add(item.name, item);
        }
        //定义屏幕臭牌的四个提示
        results = GameObject.FindGameObjectsWithTag("YbhsJiuCard");
        foreach (var item in results)
        {
            item.active = false;
            resJiuCard.Add(item.name, item);
        }
        //定义屏幕定牌框的资源
        results = GameObject.FindGameObjectsWithTag("YbhsCheckOutFrame");
        foreach (var item in results)
        {
            item.active = false;
            resCheckOutFrame.Add(item.name, item);
        }
        //定义准备的资源
        results = GameObject.FindGameObjectsWithTag("YbhsReady");
        foreach (var item in results)
        {
            // Unlike the other groups, SetActiveRecursively also deactivates every child of each
            // ready object.
            item.SetActiveRecursively(false);
            resReady.Add(item.name, item);
        }
        //定义声音播放GameObject
        results = GameObject.FindGameObjectsWithTag("YbhsSounds");
        foreach (var item in results)
        {
            // Sound objects are stored without being hidden.
            resSounds.Add(item.name, item);
        }

        // Drops the last array reference; the dictionaries still hold the objects themselves.
        results = null;
    }

    #region 虚方法

    private bool isDisposed = false;

    public bool IsDisposed { get { return isDisposed; } }
    public void Dispose()
    { 
        // Dispose(true) followed by SuppressFinalize keeps the finalizer from making a second
        // pass.
        Dispose(true);
		GC.SuppressFinalize(this);
    }
    /// <summary>
    /// With Diposing true, every group is emptied and destroyed. With false (the finalizer case)
    /// only the flag changes, so no GameObject call runs on the finalizer thread. isDisposed is set
    /// either way, so any later call does nothing.
    /// </summary>
    protected void Dispose(bool Diposing) // 析构是从 Dispose(false)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
                // Each helper nulls its own field, so after this block every dictionary field is
                // null and any later use of one throws NullReferenceException.
                DisposeResButtons();
                DisposeResCheckOutFrame();
                DisposeResDealCard();
                DisposeResFontAnimations();
                DisposeResJiuCard();
                DisposeResLastCardCounts();
                DisposeResLiangCard();
                DisposeResPlayerRoles();
                DisposeResPlayerUIs();
                DisposeResQipaoGroups();
                DisposeResRanks();
                DisposeResRoleSelects();
                DisposeResSelfInformations();
                DisposeResTimeCountGroup();
                DisposeResTopTegs();
                DisposeResReady();
                DisposeResSounds();
            }
        }
        isDisposed = true;
    }
    ~JlhsResourceInScenes()
    {
        // Only marks the object disposed; the GameObjects are left to the scene.
        Dispose(false);
    }
    #endregion

    /// <summary>
    /// Removes the buttons from the dictionary but does not destroy them, so the button GameObjects
    /// stay in the scene after disposal.
    /// </summary>
    private void DisposeResButtons()
    {
        GameObject item = null;
        // The keys are copied into a new list first, because removing from a Dictionary while
        // enumerating its own Keys throws InvalidOperationException.
        foreach (var key in new List<string>(resButtons.Keys))
        {
            item = resButtons[key];
            resButtons.Remove(key);
        }
        // The field becomes null rather than empty, so nothing can be added after disposal.
        resButtons = null;
        item = null;
    }
    /// <summary>
    /// Same pattern as the button helper, plus DestroyImmediate, which destroys each object at once
    /// rather than at the end of the frame; every helper below repeats this pattern.
    /// </summary>
    private void DisposeResFontAnimations()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resFontAnimations.Keys))
        {
            item = resFontAnimations[key];
            resFontAnimations.Remove(key);
            GameObject.DestroyImmediate(item);
        }
        resFontAnimations = null;
        item = null;
    }
    private void DisposeResLastCardCounts()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resLastCardCounts.Keys))
        {
            item = resLastCardCounts[key];
            resLastCardCounts.Remove(key);
            GameObject.DestroyImmediate(item);
        }
        resLastCardCounts = null;
        item = null;
    }
    private void DisposeResPlayerRoles()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resPlayerRoles.Keys))
        {
            item = resPlayerRoles[key];
            resPlayerRoles.Remove(key);
            GameObject.DestroyImmediate(item);
        }
        resPlayerRoles = null;
        item = null;
    }
    private void DisposeResPlayerUIs()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resPlayerUIs.Keys))
        {
            item = resPlayerUIs[key];
            resPlayerUIs.Remove(key);
            GameObject.DestroyImmediate(item);
        }
        resPlayerUIs = null;
        item = null;
    }
    private void DisposeResQipaoGroups()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resQipaoGroups.Keys))
        {
            item = resQipaoGroups[key];
            resQipaoGroups.Remove(key);
            GameObject.DestroyImmediate(item);
        }
        resQipaoGroups = null;
        item = null;
    }
    private void DisposeResRanks()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resRanks.Keys))
        {
            item = resRanks[key];
            resRanks.Remove(key);
            GameObject.DestroyImmediate(item);
        }
        resRanks = null;
        item = null;
    }
    private void DisposeResRoleSelects()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resRoleSelects.Keys))
        {
            item = resRoleSelects[key];
            resRoleSelects.Remove(key);
            // Includes the role-select heads and frames that Init left visible, not only the
            // hidden markers.
            GameObject.DestroyImmediate(item);
        }
        resRoleSelects = null;
        item = null;
    }
    private void DisposeResSelfInformations()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resSelfInformations.Keys))
        {
            item = resSelfInformations[key];
            resSelfInformations.Remove(key);
            GameObject.DestroyImmediate(item);
        }
        resSelfInformations = null;
        item = null;
    }
    private void DisposeResTimeCountGroup()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resTimeCountGroup.Keys))
        {
            item = resTimeCountGroup[key];
            resTimeCountGroup.Remove(key);
            // Ybhs_Backgroud, which Init did not hide, is destroyed here along with the rest of
            // the clock group.
            GameObject.DestroyImmediate(item);
        }
        resTimeCountGroup = null;
        item = null;
    }
    private void DisposeResTopTegs()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resTopTegs.Keys))
        {
            item = resTopTegs[key];
            resTopTegs.Remove(key);
            // Top tips were never hidden but are destroyed like the others.
            GameObject.DestroyImmediate(item);
        }
        resTopTegs = null;
        item = null;
    }

    private void DisposeResDealCard()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resDealCard.Keys))
        {
            item = resDealCard[key];
            resDealCard.Remove(key);
            GameObject.DestroyImmediate(item);
        }
        resDealCard = null;
        item = null;
    }

    private void DisposeResLiangCard()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resLiangCard.Keys))
        {
            item = resLiangCard[key];
            resLiangCard.Remove(key);
            GameObject.DestroyImmediate(item);
        }
        resLiangCard = null;
        item = null;
    }

    private void DisposeResJiuCard()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resJiuCard.Keys))
        {
            item = resJiuCard[key];
            resJiuCard.Remove(key);
            GameObject.DestroyImmediate(item);
        }
        resJiuCard = null;
        item = null;
    }

    private void DisposeResCheckOutFrame()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resCheckOutFrame.Keys))
        {
            item = resCheckOutFrame[key];
            resCheckOutFrame.Remove(key);
            GameObject.DestroyImmediate(item);
        }
        resCheckOutFrame = null;
        item = null;
    }

    private void DisposeResReady()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resReady.Keys))
        {
            item = resReady[key];
            resReady.Remove(key);
            // DestroyImmediate also removes the children that Init deactivated recursively.
            GameObject.DestroyImmediate(item);
        }
        resReady = null;
        item = null;
    }

    private void DisposeResSounds()
    {
        GameObject item = null;
        foreach (var key in new List<string>(resSounds.Keys))
        {
            item = resSounds[key];
            resSounds.Remove(key);
            // Sound objects are destroyed like the rest, even though Init never hid them.
            GameObject.DestroyImmediate(item);
        }
        resSounds = null;
        item = null;
    }
}
