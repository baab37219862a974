/*
 * Drives the end-of-round settlement window from objects already in the scene resources.
 * InitCheckOutFrameVO looks up the frame, background, tie object and five display objects for each
 * of four seats, and hides them. InitCheckOutFrameValue fills those objects from four
 * YbhsCheckOutData rows, records the local player's money in MyGameResult and counts winners to
 * pick the background texture. Display and Hide toggle the window. The winner count persists, so
 * InitGameData must reset it before each fill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 结算窗口对象
/// </summary>
public class YbhsCheckOutFrame : IDisposable
{
    private YbhsResource GameResource;
    private GameObject checkOutFrameVO;

    private GameObject backGrandVO;
    private List<GameObject> expVOList;
    private List<GameObject> levelVOList;
    private List<GameObject> moneyVOList;
    private List<GameObject> playerNameVOList;
    private List<GameObject> sexVOList;
    private GameObject tiePrefabs;
    /// <summary>
    /// Rows whose GameResult is W; added to by InitCheckOutFrameValue and reset only by
    /// InitGameData.
    /// </summary>
    private int winnerCount;
    /// <summary>
    /// Money of the row whose PlayerName equals the local player's nickname; it keeps its previous
    /// value when no row matches.
    /// </summary>
    private int myGameResult;
    private bool isDisposed;

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="GameResource"></param>
    public YbhsCheckOutFrame(YbhsResource GameResource)
    {
        winnerCount = 0;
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
        get
        {
            return myGameResult;
        }
        set
        {
            myGameResult = value;
        }
    }

    /// <summary>
    /// 初始化--结算窗口差
    /// </summary>
    public void InitCheckOutFrameVO()
    {
        // All objects come from the resCheckOutFrame and resTimeCountGroup tables, so the named
        // entries must already exist there.
        checkOutFrameVO = GameResource.ResourceInScenes.resCheckOutFrame["UI_Gameclearingbox"];
        checkOutFrameVO.active = false;

        backGrandVO = GameResource.ResourceInScenes.resCheckOutFrame["Gameclearingbox_bg"];
        backGrandVO.active = false;

        // The tie object is read under the same resTimeCountGroup key that YbhsScenesTipVO.InitTie
        // uses.
        tiePrefabs = GameResource.ResourceInScenes.resTimeCountGroup["tie"];
        tiePrefabs.SetActiveRecursively(false);


        GameObject gameObj;
        // Index i in every list is seat i, from the objects suffixed 0 to 3; a second call appends
        // four more per list, while all loops read only indices 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            //油量--经验值
            gameObj = GameResource.ResourceInScenes.resCheckOutFrame[string.Format("exp_{0}", i)];
            gameObj.active = false;
            expVOList.Add(gameObj);

            //等级
            gameObj = GameResource.ResourceInScenes.resCheckOutFrame[string.Format("level_{0}", i)];
            gameObj.active = false;
            levelVOList.Add(gameObj);

            //金钱
            gameObj = GameResource.ResourceInScenes.resCheckOutFrame[string.Format("money_{0}", i)];
            gameObj.active = false;
            moneyVOList.Add(gameObj);

            //玩家名字
            gameObj = GameResource.ResourceInScenes.resCheckOutFrame[string.Format("playername_{0}", i)];
            gameObj.active = false;
            playerNameVOList.Add(gameObj);

            //性别
            gameObj = GameResource.ResourceInScenes.resCheckOutFrame[string.Format("sex_{0}", i)];
            gameObj.active = false;
            sexVOList.Add(gameObj);
        }
        gameObj = null;
    }

    /// <summary>
    /// The list must hold at least four rows, with row i filling seat i's objects; the count is not
    /// checked.
    /// </summary>
    public void InitCheckOutFrameValue(List<YbhsCheckOutData> checkOutDataList)
    {
        // Match rooms always show the level1 texture and label other players with a fixed text
        // plus their seat direction, showing a real name only on the local player's row. Normal
        // rooms show each row's own level texture and name.
        if (GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            for (int i = 0; i < 4; i++)
            {
                //更新油量--经验值
                expVOList[i].GetComponent<TextMesh>().text = checkOutDataList[i].Exp.ToString();
                //更新等级--经验值
                levelVOList[i].GetComponent<MeshRenderer>().material.mainTexture =
                       AssetsLoader.CoomonRes.images[string.Format("level{0}", 1)] as Texture;
                //更新金钱
                if (checkOutDataList[i].Money >= 0)
                {
                    // Zero or positive money uses one fixed color and negative money another.
                    moneyVOList[i].GetComponent<MeshRenderer>().renderer.material.color = new Color(0.02745098f, 0.29411766f, 0.7294118f);
                }
                else
                {
                    moneyVOList[i].renderer.material.color = new Color(0.6862745f, 0.03529412f, 0.03529412f);
                }
                moneyVOList[i].GetComponent<TextMesh>().text = checkOutDataList[i].Money.ToString();
                //更新玩家名字
                playerNameVOList[i].GetComponent<TextMesh>().text = "比赛玩家" + checkOutDataList[i].SeatDirection;
                if (checkOutDataList[i].PlayerName == GlobalClass.CurrentPlayer.NickName)
                {
                    myGameResult = checkOutDataList[i].Money;
                    playerNameVOList[i].GetComponent<TextMesh>().text = checkOutDataList[i].PlayerName;
                }
                //更新性别图标
                sexVOList[i].GetComponent<MeshRenderer>().material.mainTexture = checkOutDataList[i].Sex
                    ? YbhsResourceInAssetsBundle.Images["sex_boy"] as Texture
                    : YbhsResourceInAssetsBundle.Images["sex_girl"] as Texture;
                // Only the exact string W counts as a win.
                if (checkOutDataList[i].GameResult == "W")
                {
                    winnerCount = winnerCount + 1;
                }
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                //更新油量--经验值
                expVOList[i].GetComponent<TextMesh>().text = checkOutDataList[i].Exp.ToString();
                //更新等级--经验值
                levelVOList[i].GetComponent<MeshRenderer>().material.mainTexture =
                   AssetsLoader.CoomonRes.images[string.Format("level{0}", checkOutDataList[i].Level)]
                   as Texture;
                //更新金钱
                if (checkOutDataList[i].Money >= 0)
                {
                    moneyVOList[i].GetComponent<MeshRenderer>().renderer.material.color = new Color(0.02745098f, 0.29411766f, 0.7294118f);
                }
                else
                {
                    moneyVOList[i].renderer.material.color = new Color(0.6862745f, 0.03529412f, 0.03529412f);
                }
                moneyVOList[i].GetComponent<TextMesh>().text = checkOutDataList[i].Money.ToString();
                //更新玩家名字
                playerNameVOList[i].GetComponent<TextMesh>().text = checkOutDataList[i].PlayerName;
                if (checkOutDataList[i].PlayerName == GlobalClass.CurrentPlayer.NickName)
                {
                    myGameResult = checkOutDataList[i].Money;
                }
                //更新性别图标
                sexVOList[i].GetComponent<MeshRenderer>().material.mainTexture = checkOutDataList[i].Sex
                    ? YbhsResourceInAssetsBundle.Images["sex_boy"] as Texture
                    : YbhsResourceInAssetsBundle.Images["sex_girl"] as Texture;
                // Winners are counted over the four rows, and after the loop the count picks the
                // background texture; e.g. two winners select gameclearingbox_02.
                if (checkOutDataList[i].GameResult == "W")
                {
                    winnerCount = winnerCount + 1;
                }
            }
        }
        //读取当前为胜利的人数
        backGrandVO.GetComponent<MeshRenderer>().material.mainTexture =
            YbhsResourceInAssetsBundle.Images[string.Format("gameclearingbox_0{0}", winnerCount)] as Texture;
    }

    /// <summary>
    /// Call before each InitCheckOutFrameValue, otherwise the new winners are added to the previous
    /// round's count.
    /// </summary>
    public void InitGameData()
    {
        winnerCount = 0;
    }

    /// <summary>
    /// Activates the tie object with its children and plays its tie_animation clip;
    /// InitCheckOutFrameVO must have run, since tiePrefabs is null until then.
    /// </summary>
    public void PlayTiePrefabs()
    {
        //设置激活
        tiePrefabs.SetActiveRecursively(true);
        //播放动画
        tiePrefabs.animation.Play("tie_animation");
    }

    public void HideTiePrefabs()
    {
        tiePrefabs.SetActiveRecursively(false);
    }

    /// <summary>
    /// Shows the frame, background and every seat's objects; the values shown come from an earlier
    /// InitCheckOutFrameValue call.
    /// </summary>
    public void Display(List<YbhsCheckOutData> checkOutDataList)
    {
        checkOutFrameVO.active = true;
        backGrandVO.active = true;

        for (int i = 0; i < 4; i++)
        {
            expVOList[i].active = true;
            levelVOList[i].active = true;
            moneyVOList[i].active = true;
            playerNameVOList[i].active = true;
            sexVOList[i].active = true;
        }
    }

    /// <summary>
    /// Hides the objects Display shows; the tie object is hidden separately by HideTiePrefabs.
    /// </summary>
    public void Hide()
    {
        checkOutFrameVO.active = false;
        backGrandVO.active = false;

        for (int i = 0; i < 4; i++)
        {
            expVOList[i].active = false;
            levelVOList[i].active = false;
            moneyVOList[i].active = false;
            playerNameVOList[i].active = false;
            sexVOList[i].active = false;
        }
    }

    #region IDisposable 成员
    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Both disposal paths only empty the lists and drop references; the scene objects stay in the
    /// scene, and repeat calls do nothing.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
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

    ~YbhsCheckOutFrame()
    {
        Dispose(false);
    }
    #endregion
}
