/*
 * Collects the scene's tagged UI GameObjects into one name-keyed map per tag, hides most of them,
 * and later tears the maps down as a group. The constructor creates eighteen empty maps. Init asks
 * Unity for every active object with each tag, switches most of those objects off, and stores each
 * one under its GameObject.name. Dispose empties all eighteen maps, passing the removed objects to
 * DestroyImmediate for seventeen of them, and nulls every map field. Other code reads the public
 * maps between those calls, so the order must be: constructor, one Init, then Dispose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Implements IDisposable together with a finalizer, but only an explicit Dispose call reaches the
/// per-map teardown, because the finalizer passes false.
/// </summary>
public class YbhsResourceInScenes : IDisposable { //专门管理所有UI中的资源，根据Tag加入到此类中，最后
	#region  Public Fields

    /// <summary>
    /// Init fills each map below from one tag and keys every entry by GameObject.name; resButtons
    /// takes the objects tagged YbhsButtons. The dictionaries use the default string comparer,
    /// which is case-sensitive, so a lookup needs the scene object's exact name.
    /// </summary>
    public Dictionary<string, GameObject> resButtons;//按钮
    public Dictionary<string, GameObject> resFontAnimations;//字体动画
    public Dictionary<string, GameObject> resLastCardCounts;//主要用于表示玩家还剩几张牌
    /// <summary>
    /// resPlayerRoles through resSelfInformations take the tags YbhsPlayerRole, YbhsPlayerUI,
    /// YbhsQipaoGroup, YbhsRank, YbhsRoleSelect and YbhsSelfInformation, in field order.
    /// </summary>
    public Dictionary<string, GameObject> resPlayerRoles;
    public Dictionary<string, GameObject> resPlayerUIs;
    public Dictionary<string, GameObject> resQipaoGroups;
    public Dictionary<string, GameObject> resRanks;
    /// <summary>
    /// Unlike its neighbours, this map keeps some of its objects visible after Init, because only
    /// names containing Role_Selected_ are switched off.
    /// </summary>
    public Dictionary<string, GameObject> resRoleSelects;
    public Dictionary<string, GameObject> resSelfInformations;
    /// <summary>
    /// Filled from the YbhsSteamLizi tag; Init stores these objects without changing their active
    /// state, and it does the same for resTopTegs and resSounds.
    /// </summary>
    public Dictionary<string, GameObject> resSteamLizis;
    /// <summary>
    /// Despite the singular name, this holds every object tagged YbhsTimeCountGroup.
    /// </summary>
    public Dictionary<string, GameObject> resTimeCountGroup;
    public Dictionary<string, GameObject> resTopTegs;


    /// <summary>
    /// These four maps are filled from YbhsDealCard, YbhsLiangCard, YbhsJiuCard and
    /// YbhsCheckOutFrame respectively, and Init hides every object stored in them.
    /// </summary>
    public Dictionary<string, GameObject> resDealCard;
    public Dictionary<string, GameObject> resLiangCard;

    public Dictionary<string, GameObject> resJiuCard;
    public Dictionary<string, GameObject> resCheckOutFrame;

    /// <summary>
    /// The resReady objects are hidden together with their children; resSounds, filled from
    /// YbhsSounds, keeps each object's active state.
    /// </summary>
    public Dictionary<string, GameObject> resReady;
    public Dictionary<string, GameObject> resSounds;

	#endregion
	#region  Private Fields

    /// <summary>
    /// Dispose(bool) sets this on every call, so once the first Dispose has run, any later call
    /// skips the teardown.
    /// </summary>
    private bool isDisposed = false;

	#endregion
	#region  Constructors

	/// <summary>
	/// Creates every map empty so that Init can Add straight into it. Before Init runs, the maps
	/// exist but hold nothing.
	/// </summary>
	public YbhsResourceInScenes(){
        resButtons = new Dictionary<string, GameObject>();
        resFontAnimations = new Dictionary<string, GameObject>();
        resLastCardCounts = new Dictionary<string, GameObject>();
        resPlayerRoles = new Dictionary<string, GameObject>();
        resPlayerUIs = new Dictionary<string, GameObject>();
        resQipaoGroups = new Dictionary<string, GameObject>();
        resRanks = new Dictionary<string, GameObject>();
        resRoleSelects = new Dictionary<string, GameObject>();
        resSelfInformations = new Dictionary<string, GameObject>();
        resSteamLizis = new Dictionary<string, GameObject>();
        resTopTegs =  new Dictionary<string, GameObject> ();
        resTimeCountGroup = new Dictionary<string, GameObject>();
        resDealCard = new Dictionary<string, GameObject>();
        resLiangCard = new Dictionary<string, GameObject>();
        resJiuCard = new Dictionary<string, GameObject>();
        resCheckOutFrame = new Dictionary<string, GameObject>();
        resReady = new Dictionary<string, GameObject>();
        resSounds = new Dictionary<string, GameObject>();
    }  

	#endregion
	#region  Public Methods

	/// <summary>
	/// Each tag used below must be defined in the project, or FindGameObjectsWithTag throws. The
	/// call returns only active objects: hidden ones are missed, and a tag with no active objects
	/// gives an empty array and an empty map. Names must be unique within a tag. If two objects
	/// named Button_Ready both carry YbhsButtons, the second Add throws ArgumentException; earlier
	/// tags are then already hidden and later tags are never scanned. A second Init call throws the
	/// same way.
	/// </summary>
	public void Init(){  //将所有tag自动添加进来
        GameObject[] ResButtons = GameObject.FindGameObjectsWithTag("YbhsButtons");
        for (int i=0; i<ResButtons.Length; i++ ) {
            // Hiding the object also means that a later FindGameObjectsWithTag scan would no
            // longer return it, so from here on the map is the way to reach it.
            ResButtons[i].active = false;
            resButtons.Add(ResButtons[i].name, ResButtons[i]);
        }
        GameObject[] ResFontAnimations = GameObject.FindGameObjectsWithTag("YbhsFontAnimation");
        for (int i=0; i<ResFontAnimations.Length; i++) {
            ResFontAnimations[i].active = false;
            resFontAnimations.Add (ResFontAnimations[i].name, ResFontAnimations[i]);
        }
        GameObject[] ResLastCardCounts = GameObject.FindGameObjectsWithTag ("YbhsLastCardCount");
        for (int i=0; i< ResLastCardCounts.Length; i++) {
            ResLastCardCounts[i].active = false;
            resLastCardCounts.Add(ResLastCardCounts[i].name, ResLastCardCounts[i]);
        }
        GameObject[] resPlayerRole = GameObject.FindGameObjectsWithTag("YbhsPlayerRole");
        for(int i=0; i<resPlayerRole.Length; i++) {
            resPlayerRole[i].active = false;
            resPlayerRoles.Add(resPlayerRole[i].name, resPlayerRole[i]);
        }
        GameObject[] resPlayerUI = GameObject.FindGameObjectsWithTag("YbhsPlayerUI");
        foreach(GameObject go in resPlayerUI)
        {
            go.active = false;
            resPlayerUIs.Add(go.name, go);
        }
        GameObject[] resQipaoGroup = GameObject.FindGameObjectsWithTag("YbhsQipaoGroup");
        foreach(GameObject go in resQipaoGroup)
        {
            go.active = false;
            resQipaoGroups.Add(go.name, go);
        }
        GameObject[] resRank = GameObject.FindGameObjectsWithTag("YbhsRank");
        foreach(GameObject go in resRank)
        {
            go.active = false;
            resRanks.Add(go.name, go);
        }

        GameObject[] resRoleSelect = GameObject.FindGameObjectsWithTag("YbhsRoleSelect");
        foreach(GameObject go in resRoleSelect)
        {
            // A name such as Role_Selected_3 is switched off. Role_Select_Out_Frame,
            // Role_Select_Inner_Flash and the Role_Head_ objects keep their state. Contains
            // matches the text anywhere in the name.
            if (go.name.Contains("Role_Selected_"))
            {
                go.active = false;
            }
            resRoleSelects.Add(go.name, go);
        }
        GameObject[] resSelfInformation = GameObject.FindGameObjectsWithTag("YbhsSelfInformation");
        foreach(GameObject go in resSelfInformation)
        {
            go.active = false;
            resSelfInformations.Add(go.name, go);
        }
        GameObject[] resSteamLizi = GameObject.FindGameObjectsWithTag("YbhsSteamLizi");
        foreach(GameObject go in resSteamLizi)
        {
            resSteamLizis.Add(go.name, go);
        }
        // The local array has the same name as the field, so the field has to be reached through
        // this. Without the prefix, Add would be called on the array, and that does not compile.
        GameObject[] resTimeCountGroup = GameObject.FindGameObjectsWithTag("YbhsTimeCountGroup");
        foreach(GameObject go in resTimeCountGroup)
        {
            go.active = false;
            this.resTimeCountGroup.Add(go.name,go);
        }

        GameObject[] resTopTegs = GameObject.FindGameObjectsWithTag("YbhsTopTeg");
        foreach(GameObject go in resTopTegs)
        {
            this.resTopTegs.Add(go.name, go);
        }

        GameObject[] resDealCard =  GameObject.FindGameObjectsWithTag("YbhsDealCard");
        foreach(GameObject go in resDealCard) {
            go.active = false;
            this.resDealCard.Add(go.name, go);
        }

        GameObject[] resLiangCard = GameObject.FindGameObjectsWithTag("YbhsLiangCard");
        foreach(GameObject go in resLiangCard) {
            go.active = false;
            this.resLiangCard.Add(go.name, go);
        }

        GameObject[] resJiuCard = GameObject.FindGameObjectsWithTag("YbhsJiuCard");
        foreach(GameObject go in resJiuCard) {
            go.active = false;
            this.resJiuCard.Add(go.name, go);
        }

        GameObject[] resCheckOutFrame = GameObject.FindGameObjectsWithTag("YbhsCheckOutFrame");
        foreach(GameObject go in resCheckOutFrame) {
            go.active = false;
            this.resCheckOutFrame.Add(go.name, go);
        }

        GameObject[] resReady = GameObject.FindGameObjectsWithTag("YbhsReady");
        foreach(GameObject go in resReady) {
            // Unlike the other tags, this clears the active flag on the object and on all of its
            // children.
            go.SetActiveRecursively(false);
            this.resReady.Add(go.name, go);
        }

        GameObject[] resSounds = GameObject.FindGameObjectsWithTag("YbhsSounds");
        foreach(GameObject go in resSounds) {
            this.resSounds.Add(go.name, go);
        }
    }

    #endregion
    #region IDisposable Members
    /// <summary>
    /// Check this before reading the public maps, because Dispose leaves every one of them null.
    /// </summary>
    public  bool IsDisposed {
        get { return isDisposed; }
    }

    /// <summary>
    /// Runs the full teardown. GC.SuppressFinalize then keeps the finalizer from calling
    /// Dispose(false) on this instance later.
    /// </summary>
    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// When Diposing is true and the instance has not been disposed yet, this empties every map in
    /// the order listed. When Diposing is false, as it is from the finalizer, no map or GameObject
    /// is touched.
    /// </summary>
    protected void Dispose(bool Diposing) {
        if(!isDisposed) {
            if(Diposing) {

                this.DisposeResButtons();
                this.DisposeResCheckOutFrame();
                this.DisposeResDealCard();
                this.DisposeResFontAnimations();
                this.DisposeResJiuCard();
                this.DisposeResLastCardCounts();
                this.DisposeResLiangCard();
                this.DisposeResPlayerRoles();
                this.DisposeResPlayerUIs();
                this.DisposeResQipaoGroups();
                this.DisposeResRanks();
                this.DisposeResRoleSelects();
                this.DisposeResSelfInformations();
                this.DisposeResSteamLizis();
                this.DisposeResTimeCountGroup();
                this.DisposeResTopTegs();
                this.DisposeResReady();
                this.DisposeResSounds();
            }

        }
        // This is set on the finalizer path too, so IsDisposed reports true after either route.
        isDisposed = true;
    }

    #endregion
    #region DisposeResources

    /// <summary>
    /// Passes false, so only the flag changes and the maps keep their GameObjects.
    /// </summary>
    ~YbhsResourceInScenes() {
        Dispose(false);
    }

    /// <summary>
    /// Empties the button map and nulls the field. The keys are copied into a List first, because
    /// removing from a Dictionary while enumerating its Keys throws InvalidOperationException.
    /// </summary>
    private void DisposeResButtons() {
        GameObject need2Dispose = null;
        foreach (string key in new List<string>(resButtons.Keys)) {
            need2Dispose = resButtons[key];
            resButtons.Remove (key);  
        }
        resButtons = null;
        need2Dispose = null;  
    }

    /// <summary>
    /// The methods from here down all follow the same pattern: copy the keys, remove each entry,
    /// then destroy its object with DestroyImmediate. That destroys the object at once rather than
    /// at the end of the frame as Destroy would, and its children go with it.
    /// </summary>
    private void DisposeResFontAnimations() {
        GameObject need2Dispose = null;
        foreach (string key in new List<string>(resFontAnimations.Keys)) {
            need2Dispose = resFontAnimations[key];
            resFontAnimations.Remove (key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        // After this, any read of resFontAnimations throws NullReferenceException instead of
        // returning destroyed objects.
        resFontAnimations = null;
        need2Dispose = null; 
    }

    private void DisposeResLastCardCounts() {
        GameObject need2Dispose = null;
        foreach (string key in new List<string>(resLastCardCounts.Keys)) {
            need2Dispose = resLastCardCounts[key];
            resLastCardCounts.Remove (key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resLastCardCounts = null;
        need2Dispose = null;
    }
    private void DisposeResPlayerRoles()
    {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resPlayerRoles.Keys))
        {
            need2Dispose = resPlayerRoles[key];
            resPlayerRoles.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resPlayerRoles = null;
        need2Dispose = null;
    }
    private void DisposeResPlayerUIs()
    {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resPlayerUIs.Keys))
        {
            need2Dispose = resPlayerUIs[key];
            resPlayerUIs.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resPlayerUIs = null;
        need2Dispose = null;
    }
    private void DisposeResQipaoGroups()
    {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resQipaoGroups.Keys))
        {
            need2Dispose = resQipaoGroups[key];
            resQipaoGroups.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resQipaoGroups = null;
        need2Dispose = null;
    }
    private void DisposeResRanks()
    {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resRanks.Keys))
        {
            need2Dispose = resRanks[key];
            resRanks.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resRanks = null;
        need2Dispose = null;
    }
    private void DisposeResRoleSelects()
    {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resRoleSelects.Keys))
        {
            need2Dispose = resRoleSelects[key];
            resRoleSelects.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resRoleSelects = null;
        need2Dispose = null;
    }
    private void DisposeResSelfInformations()
    {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resSelfInformations.Keys))
        {
            need2Dispose = resSelfInformations[key];
            resSelfInformations.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resSelfInformations = null;
        need2Dispose = null;
    }
    private void DisposeResSteamLizis()
    {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resSteamLizis.Keys))
        {
            need2Dispose = resSteamLizis[key];
            resSteamLizis.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resSteamLizis = null;
        need2Dispose = null;
    }
    private void DisposeResTimeCountGroup()
    {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resTimeCountGroup.Keys))
        {
            need2Dispose = resTimeCountGroup[key];
            resTimeCountGroup.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resTimeCountGroup = null;
        need2Dispose = null;
    }
    private void DisposeResTopTegs()
    {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resTopTegs.Keys))
        {
            need2Dispose = resTopTegs[key];
            resTopTegs.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resTopTegs = null;
        need2Dispose = null;
    }

    private void DisposeResDealCard() {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resDealCard.Keys)) {
            need2Dispose = resDealCard[key];
            resDealCard.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resDealCard = null;
        need2Dispose = null;
    }

    private void DisposeResLiangCard() {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resLiangCard.Keys)) {
            need2Dispose = resLiangCard[key];
            resLiangCard.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resLiangCard = null;
        need2Dispose = null;
    }

    private void DisposeResJiuCard() {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resJiuCard.Keys)) {
            need2Dispose = resJiuCard[key];
            resJiuCard.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resJiuCard = null;
        need2Dispose = null;
    }

    private void DisposeResCheckOutFrame() {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resCheckOutFrame.Keys)) {
            need2Dispose = resCheckOutFrame[key];
            resCheckOutFrame.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resCheckOutFrame = null;
        need2Dispose = null;
    }

    /// <summary>
    /// Init hid these objects recursively, and destroying each parent here removes those children
    /// along with it.
    /// </summary>
    private void DisposeResReady() {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resReady.Keys)) {
            need2Dispose = resReady[key];
            resReady.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resReady = null;
        need2Dispose = null;
    }

    /// <summary>
    /// Init never changed the active state of these objects, but they are destroyed here like the
    /// objects in the hidden maps.
    /// </summary>
    private void DisposeResSounds() {
        GameObject need2Dispose = null;
        foreach(string key in new List<string>(resSounds.Keys)) {
            need2Dispose = resSounds[key];
            resSounds.Remove(key);
            GameObject.DestroyImmediate(need2Dispose);
        }
        resSounds = null;
        need2Dispose = null;
    }

    #endregion
}
