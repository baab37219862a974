/*
 * Drives the four-seat end-of-game settlement panel. InitCheckOutFrameVO must run first: it looks
 * up the panel, its background, the tie animation object and five per-seat display objects (exp,
 * level, money, player name, sex) for seats 0 to 3, hides them and keeps the per-seat objects in
 * parallel lists. InitCheckOutFrameValue fills those lists from four result records, stores the
 * local player's money in MyGameResult and counts winners to choose the background image. Display
 * and Hide toggle the panel's visibility. winnerCount keeps growing across calls until
 * InitGameData resets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JlhsCheckOutFrame : IDisposable
{
    private JlhsResource GameResource;
    private GameObject checkOutFrameVO;
    private GameObject backGrandVO;
    private List<GameObject> expVOList;
    private List<GameObject> levelVOList;
    private List<GameObject> moneyVOList;
    private List<GameObject> playerNameVOList;
    private List<GameObject> sexVOList;

    private GameObject tiePrefabs;
    /// <summary>
    /// Incremented for each "W" result; only the constructor and InitGameData reset it.
    /// </summary>
    private int winnerCount;
    /// <summary>
    /// Money of the row whose name matches the local nickname; unchanged when no row matches.
    /// </summary>
    private int myGameResult;
    private bool isDisposed;

    public JlhsCheckOutFrame(JlhsResource GameResource)
    {
        this.winnerCount = 0;

        this.GameResource = GameResource;
        isDisposed = false;
        checkOutFrameVO = null;
        backGrandVO = null;
        expVOList = new List<GameObject>();
        levelVOList = new List<GameObject>();
        moneyVOList = new List<GameObject>();
        playerNameVOList = new List<GameObject>();
        sexVOList = new List<GameObject>();
        tiePrefabs = null;
    }

    public int MyGameResult
    {
        get { return myGameResult; }
        set { myGameResult = value; }
    }

    /// <summary>
    /// 初始化 结算框 预制
    /// </summary>
    public void InitCheckOutFrameVO()
    {
        checkOutFrameVO = this.GameResource.ResourceInScenes.resCheckOutFrame["UI_Gameclearingbox"];
        checkOutFrameVO.active = false;

        backGrandVO = GameResource.ResourceInScenes.resCheckOutFrame["Gameclearingbox_bg"];
        backGrandVO.active = false;

        // Same "tie" object in the same resource group that JlhsScenesTipVO fetches; hidden
        // together with its children.
        tiePrefabs = this.GameResource.ResourceInScenes.resTimeCountGroup["tie"];
        tiePrefabs.SetActiveRecursively(false);

        GameObject temp;

        // Seat indexes 0 to 3 are part of each lookup key. The lists are never cleared, so a
        // second call appends four more and indexes 0 to 3 still point at the first set.
        for (int index = 0; index < 4; index++) 
        {
            temp = GameResource.ResourceInScenes.resCheckOutFrame[string.Format("exp_{0}", index)];
            temp.active = false;
            expVOList.Add(temp);

            temp = GameResource.ResourceInScenes.resCheckOutFrame[string.Format("level_{0}", index)];
            temp.active = false;
            levelVOList.Add(temp);

            temp = GameResource.ResourceInScenes.resCheckOutFrame[string.Format("money_{0}", index)];
            temp.active = false;
            moneyVOList.Add(temp);

            temp = GameResource.ResourceInScenes.resCheckOutFrame[string.Format("playername_{0}", index)];
            temp.active = false;
            playerNameVOList.Add(temp);

            temp = GameResource.ResourceInScenes.resCheckOutFrame[string.Format("sex_{0}", index)];
            temp.active = false;
            sexVOList.Add(temp);
        }
        temp = null;
    }

    /// <summary>
    /// Needs InitCheckOutFrameVO first and at least four records; only records 0 to 3 are read, and
    /// fewer throws.
    /// </summary>
    public void InitCheckOutFrameValue(List<JlhsCheckOutData> checkOutDataList) 
    {
        for (int index = 0; index < 4; index++)
        {
            expVOList[index].GetComponent<TextMesh>().text = checkOutDataList[index].Exp.ToString();

            (levelVOList[index].GetComponent<MeshRenderer>()).material.mainTexture = AssetsLoader.CoomonRes.images[string.Format("level{0}", checkOutDataList[index].Level)] as Texture;

            moneyVOList[index].GetComponent<TextMesh>().text = checkOutDataList[index].Money.ToString();

            // Zero gets the same color as a gain; losses get the other color.
            if (checkOutDataList[index].Money >= 0) 
            {
                moneyVOList[index].renderer.material.color = new Color(0.02745098f, 0.29411766f, 0.7294118f);
            }
            else
            {
                moneyVOList[index].renderer.material.color = new Color(0.6862745f, 0.03529412f, 0.03529412f);
            }

            playerNameVOList[index].GetComponent<TextMesh>().text = checkOutDataList[index].PlayerName;
            // Matched by nickname; if several rows share it, the last one wins.
            if (checkOutDataList[index].PlayerName == GlobalClass.CurrentPlayer.NickName)
            {
                myGameResult = checkOutDataList[index].Money;
            }


            (sexVOList[index].GetComponent<MeshRenderer>()).material.mainTexture = checkOutDataList[index].Sex ?
            YbhsResourceInAssetsBundle.Images["sex_boy"] as Texture : YbhsResourceInAssetsBundle.Images["sex_girl"] as Texture;
            
            // Only the exact string "W" counts. The total picks the background key, so 2 winners
            // gives "gameclearingbox_02", but two calls without InitGameData in between would give
            // 4.
            if (checkOutDataList[index].GameResult == "W")
                winnerCount += 1;

        }

        (backGrandVO.GetComponent<MeshRenderer>()).material.mainTexture = YbhsResourceInAssetsBundle.Images[string.Format("gameclearingbox_0{0}", winnerCount)] as Texture;

    }

    /// <summary>
    /// Call before each InitCheckOutFrameValue so the winner count starts from zero.
    /// </summary>
    public void InitGameData() 
    {
        winnerCount = 0;
    }


    public void PlayTiePrefabs() 
    {
        // Shows the object and all its children, then plays the clip named "tie_animation".
        tiePrefabs.SetActiveRecursively(true);
        tiePrefabs.animation.Play("tie_animation");
    }

    public void HideTiePrefabs() 
    {
        tiePrefabs.SetActiveRecursively(false);
    }



    /// <summary>
    /// 显示结算框
    /// </summary>
    /// <param name="checkOutDataList"></param>
    public void Display(List<JlhsCheckOutData> checkOutDataList)
    {
        // Only switches visibility; the shown values come from an earlier InitCheckOutFrameValue
        // call.
        checkOutFrameVO.active = true;
        backGrandVO.active = true;
        for (int index = 0; index < 4; index++)
        {
            expVOList[index].active = true;
            levelVOList[index].active = true;
            moneyVOList[index].active = true;
            playerNameVOList[index].active = true;
            sexVOList[index].active = true;
        }

    }

    public void Hide()
    {
        checkOutFrameVO.active = false;
        backGrandVO.active = false;
        for (int index = 0; index < 4; index++)
        {
            expVOList[index].active = false;
            levelVOList[index].active = false;
            moneyVOList[index].active = false;
            playerNameVOList[index].active = false;
            sexVOList[index].active = false;
        }
    }

    #region dispose remove in here
    public bool IsDisposed 
    {
        get { return isDisposed; }
    }

    #region dispose
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Runs on both the explicit and the finalizer path. It clears the lists and drops references
    /// without destroying the scene objects, so Display or Hide called afterwards would dereference
    /// null lists.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            { }
            checkOutFrameVO = null;
            backGrandVO = null;
            expVOList.Clear();
            expVOList = null;
            levelVOList.Clear();
            levelVOList = null;
            moneyVOList.Clear();
            moneyVOList = null;
            playerNameVOList.Clear();
            playerNameVOList = null;
            sexVOList.Clear();
            sexVOList = null;
            GameResource = null;

        }

        isDisposed = true;
    }

    ~JlhsCheckOutFrame() 
    {
        Dispose(false);
    }
    #endregion


    #endregion
}
