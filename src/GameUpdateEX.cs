/*
 * Checks a server for newer game packages, downloads them one at a time, unzips each over the
 * install folder and records the version reached in a local file. OnEnable runs first: it sets
 * application_dataPath, creates the temp and update folders and reads the server address from
 * AppUpdate.config. CheckUpdate sends the local version to the server; an answer other than empty
 * or "0" is an XML file list, and a question dialog is queued. If the player confirms, Downloader
 * must run before StartDownLoad, because it creates the WebClient and fills DownloadFileList. Each
 * finished download then starts the next from OnDownloadFileCompleted until the list is empty, and
 * Update turns isStartGame into the Hall room list while OnGUI draws the progress panel.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using System.ComponentModel;
using System.Text;
using System.IO;
using UnityEngine;

/// <summary>
/// 游戏更新模块
/// </summary>
public class GameUpdateEX : MonoBehaviour
{
    #region 公共字段
    /// <summary>
    /// 背景图
    /// </summary>
    public Texture2D image_backGround;
    /// <summary>
    /// 进度条
    /// </summary>
    public Texture2D image_progress;
    /// <summary>
    /// 进度条左边界
    /// </summary>
    public Texture2D image_left;
    /// <summary>
    /// 进度条右边界
    /// </summary>
    public Texture2D image_right;
    /// <summary>
    /// 皮肤
    /// </summary>
    public GUISkin gSkin;
    #endregion

    #region 私有字段
    /// <summary>
    /// 下载文件集合
    /// </summary>
    private List<XmlElement> DownloadFileList = new List<XmlElement>();
    /// <summary>
    /// 累计时间
    /// </summary>
    private float speedAddTime = 0;
    /// <summary>
    /// 上次下载文件大小
    /// </summary>
    private float lastSecondDownLoad = 0;
    /// <summary>
    /// 更新服务器地址
    /// </summary>
    string updateServerUrl = String.Empty;
    /// <summary>
    /// 本地应用程序路径
    /// </summary>
    string localAppPath = String.Empty;
    /// <summary>
    /// 本地应用程序文件名
    /// </summary>
    string appFileName = String.Empty;
    /// <summary>
    /// 当前正在更新的文件名
    /// </summary>
    private string CurFileName = String.Empty;
    /// <summary>
    /// 是否检测更新完毕
    /// </summary>
    private bool isCheckUpdateComplete = false;
    /// <summary>
    /// 是否更新安装完毕
    /// </summary>
    private bool isInstallComplete = false;
    /// <summary>
    /// 按了取消按钮
    /// </summary>
    private bool IsClickCancleButton = false;
    /// <summary>
    /// 要更新的游戏文件版本
    /// </summary>
    private int updateVer = -1;
    /// <summary>
    /// 当前正在更新的版本号文件
    /// </summary>
    private string currentUpdateGameVerFileName = string.Empty;
    /// <summary>
    /// 下载更新文件的数量
    /// </summary>
    private int DownLoadFileCounts = 0;

    /// <summary>
    /// HTTP下载类
    /// </summary>
    private System.Net.WebClient loader = null;

    /// <summary>
    /// 信息提示窗体的位置
    /// </summary>
    private Rect MessageDialogRect = new Rect(164f, -190f, 335f, 189f);

    /// <summary>
    /// 文件总数
    /// </summary>
    private Int32 AllFiles = 0;

    /// <summary>
    /// 当前版本
    /// </summary>
    private Int32 CurVer;

    /// <summary>
    /// Parent folder of Application.dataPath, set in OnEnable; the temp and update subfolders used
    /// for every download live under it, and being static it is shared by all instances.
    /// </summary>
    public static string application_dataPath;

    #region API

    /// <summary>
    /// 单个文件下载委托
    /// </summary>
    /// <param name="ver">文件版本</param>
    /// <param name="fileName">文件名</param>
    /// <param name="progress">进度</param>
    /// <param name="curBytes">当前字节数</param>
    /// <param name="allBytes">总字节数</param>
    /// <param name="fileCounts">总计文件数目、安装和解压完毕的文件数目不算在内</param>
    public delegate void StateChangeCallBack(int ver,String fileName, Int32 progress, Int64 curBytes, Int64 allBytes,Int32 fileCounts);
    /// <summary>
    /// Progress callback kept by Downloader; raised for each WebClient progress event and once with
    /// progress 1 and zero bytes when the XML yields no files.
    /// </summary>
    private StateChangeCallBack CallBack;

    /// <summary>
    /// 全部文件更新完毕委托
    /// </summary>
    public delegate void UpdateCompleted();
    /// <summary>
    /// Raised once the queue has been worked through; in the CheckUpdate flow it is StartGame.
    /// </summary>
    private UpdateCompleted uc_CallBack;

    /// <summary>
    /// 开始下载单个文件回调
    /// </summary>
    /// <param name="fileName">下载的文件名</param>
    /// <param name="fileCounts">该类型文件的下载数目</param>
    public delegate void StartSingleDownload(String fileName, Int32 fileCounts);
    /// <summary>
    /// Raised whenever a download starts, with the file name and AllFiles, the total parsed from
    /// the XML rather than the number still remaining.
    /// </summary>
    private StartSingleDownload ssd_CallBack;

    /// <summary>
    /// 单个文件更新完毕
    /// </summary>
    /// <param name="fn">文件名</param>
    /// <param name="ver">下载完毕的文件，服务器发布的相对此文件的版本</param>
    public delegate void SingleDownloadCompleted(String fn, Int32 ver);
    /// <summary>
    /// Raised after a file downloads without error and before it is moved and unzipped;
    /// CheckUpdate's handler hands the version to SaveUpdateVer so UpdateVer can write it later.
    /// </summary>
    private SingleDownloadCompleted sdc_CallBack;

    /// <summary>
    /// 下载文件出错
    /// </summary>
    /// <param name="fileName">引起出错的更新文件</param>
    /// <param name="err_msg">错误信息</param>
    public delegate void OnSingleDownloadError(String fileName,String err_msg);
    /// <summary>
    /// Raised on a download error or an unzip failure; no further download is started after either.
    /// </summary>
    private OnSingleDownloadError osde_CallBack;
    #endregion

    /// <summary>
    /// Skin for the cancel-confirm window, loaded in OnEnable and read only by CancelUpdateTip.
    /// </summary>
    private GUISkin tipskin = null;
    /// <summary>
    /// Gates the whole OnGUI panel; set when the player accepts the update and cleared by StartGame
    /// and CancelDownLoad.
    /// </summary>
    private bool IsStratUpdateGame = false;

    private string gui_MessageLabel = String.Empty;
    /// <summary>
    /// Megabytes received and total for the current file, written by the progress handler and
    /// zeroed after each installed file.
    /// </summary>
    private float gui_currentPro;
    private float gui_allPro;
    /// <summary>
    /// Kilobytes gained over the last sampling window of about one second, computed in Update.
    /// </summary>
    private float gui_deltaDownload;

    /// <summary>
    /// One-shot request that Update consumes, so the switch to the room list happens in the frame
    /// loop rather than inside a download callback.
    /// </summary>
    private bool isStartGame = false;
    #endregion

    /// <summary>
    /// 使用配置中的更新服务器地址检查游戏更新
    /// </summary>
    public void CheckUpdate(string upDataVerFileName, string gameName)
    {
        // updateServerUrl comes from AppUpdate.config via ReadUpdataInfo and stays empty if the
        // file or the key is missing.
        CheckUpdate(upDataVerFileName,updateServerUrl, gameName);
    }

    /// <summary>
    /// 读取本地版本号并向更新服务器查询，有更新时询问是否下载，否则直接启动游戏
    /// </summary>
    public void CheckUpdate(string upDataVerFileName, string UPDATE_URL, string gameName)
    {
        // Also stores the file name in currentUpdateGameVerFileName, which UpdateVer later
        // overwrites; -1 means the file is missing, empty or not an integer.
        int gameVer = GetGameVer(upDataVerFileName);

        // Logged before -1 is normalised, so a missing version file logs "=-1" while the request
        // below sends "=0".
        Common.Log(UPDATE_URL + "?" + gameName + "=" + gameVer);

        // A missing or unreadable version file is sent to the server as version 0.
        if (gameVer == -1)
        {
            gameVer = 0;
        }

        string retXmlContent = string.Empty;

        try
        {
            Common.Log("gameVer" + gameVer);
            // With gameName "G" and local version 3 the request is UPDATE_URL + "?G=3".
            var webreq = (HttpWebRequest)WebRequest.Create(UPDATE_URL + "?" + gameName + "=" + gameVer.ToString());
            // GetResponse blocks the caller until the server answers; the body is read as UTF-8.
            using (var webres = (HttpWebResponse)webreq.GetResponse())
            using (StreamReader sr = new StreamReader(webres.GetResponseStream(), System.Text.Encoding.UTF8))
            {
                retXmlContent = sr.ReadToEnd();
                Common.Log(retXmlContent);
            }
        }
        catch
        {
            // Any failure in the request or the read skips the update and starts the game, so an
            // unreachable server does not stop play.
            Common.Log("无法连接到服务器，请检查配置文件");
            gui_MessageLabel = "无法连接到服务器，请检查配置文件";
            StartGame();
            return;
        }
        

        //如果不为空表示有更新,如果没有更新则认为本地文件已经是最新版本
        if (!string.IsNullOrEmpty(retXmlContent) && retXmlContent != "0")
        {
            //启动多线程下载，再开线程下载完毕自动安装更新文件。
            MessageBufferStruct bufferData = new MessageBufferStruct();
            // Reached only for a non-empty body other than "0"; the body is kept as the XML file
            // list and used only if the player confirms.
            bufferData.MsgType = MsgDialogType.Question;
            bufferData.Msg = "检测到游戏更新，必须更新完才能进入游戏，是否更新？";
            // Runs on confirmation: raise the panel, reset the file counter, register the handlers
            // with Downloader, and only then start the first download.
            bufferData.MsgOKCallback = delegate()
            {
                IsStratUpdateGame = true;
                gui_MessageLabel = "检测到更新，开始下载...";
                //下载文件计数器
                DownLoadFileCounts = 1;

                // The progress handler sets isCheckUpdateComplete, which turns on speed sampling
                // in Update and bar drawing in OnGUI; DownLoadFileCounts starts at 1 and UpdateVer
                // adds one after each installed file.
                Downloader(retXmlContent, delegate(int ver, String fileName, int progress, long curBytes, long allBytes, int counts)
                {
                    // counts is AllFiles, so the label reads "file N of total parsed".
                    gui_MessageLabel = "正在下载第" + DownLoadFileCounts + "个更新文件，总共" + counts + "个。请稍候...";
                    isCheckUpdateComplete = true;
                    isInstallComplete = false;

                    try
                    {
                    }
                    catch (Exception ex)
                    {
                        gui_MessageLabel = "出错了。。" + progress * 100 + "\\n" + ex.Message;
                    }

                    // Bytes to megabytes: 3,145,728 bytes becomes 3.0; OnDownloadFileCompleted
                    // compares these two values to decide whether the file finished.
                    gui_currentPro = curBytes / 1024f / 1024f;
                    gui_allPro = allBytes / 1024f / 1024f;

                }, delegate()
                {
                    //全部更新完毕
                    StartGame();

                },
                delegate(string fileName, Int32 fileCounts)
                {//开始下载某个文件回调
                    gui_MessageLabel = "正在下载第" + DownLoadFileCounts + "个更新文件，总共" + fileCounts + "个。请稍候...";
                },
                //服务的新版本n，下载完成给新版本号 
                delegate(String fn, Int32 ver)
                {//下载一个文件完毕回调
                    gui_MessageLabel = "正在安装第" + DownLoadFileCounts + "个更新，请稍候...";
                    // Only stores the version; it reaches the file in UpdateVer after the unzip
                    // succeeds, so a failed unzip leaves the stored version unchanged.
                    SaveUpdateVer(ver);

                },
                delegate(string fn, string msg)
                {//下载该文件发生错误
                    // Only changes the label; the panel stays open until the player cancels.
                    gui_MessageLabel = "文件" + fn + "下载时发生错误，无法更新游戏。请到网站上手动下载更新包进行安装。";
                });

                //开始下载
                StartDownLoad();
            };
            // Declining happens before Downloader has run, so there is no WebClient to stop and
            // only Hall is notified.
            bufferData.MsgEscCallBack = delegate()
            {
                (GetComponent("Hall") as Hall).CancelDownLoad();
            };
            // The dialog is queued and CheckUpdate returns at once; the answer arrives later
            // through the two callbacks.
            GlobalClass.MsgBox.AddToBuffer(bufferData);
        }
        else
        {
            // An empty or "0" reply means the local files are current.
            gui_MessageLabel = "启动游戏";
            StartGame();
        }
    }

    /// <summary>
    /// Reads AppUpdate.config beside the data folder line by line as key=value pairs; all spaces
    /// are stripped from a matched line, so "appFileName=a b.exe" yields "ab.exe".
    /// </summary>
    private void ReadUpdataInfo()
    {
        try
        {
            DirectoryInfo info = new DirectoryInfo(Application.dataPath);
            string configFileName = info.Parent.FullName+ "/AppUpdate.config";
            Common.Log("文件名：" + configFileName);
            FileStream fs = new FileStream(configFileName, System.IO.FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);

            string lineText = null;
            while ((lineText = sr.ReadLine()) != null)
            {
                if (lineText.Contains("updateServerUrl"))
                {
                    lineText = lineText.Replace("updateServerUrl=", string.Empty);
                    lineText = lineText.Replace(" ", string.Empty);
                    updateServerUrl = lineText;
                }

                if (lineText.Contains("localAppPath="))
                {
                    lineText = lineText.Replace("localAppPath=", string.Empty);
                    lineText = lineText.Replace(" ", string.Empty);
                    localAppPath = lineText;
                }

                if (lineText.Contains("appFileName="))
                {
                    lineText = lineText.Replace("appFileName=", string.Empty);
                    lineText = lineText.Replace(" ", string.Empty);
                    appFileName = lineText;
                }
            }
        }
        catch (Exception ex)
        {
            // Any read failure logs and starts the game, leaving the three settings at their empty
            // defaults.
            Common.Log(ex.ToString());
            StartGame();
            return;
        }
    }

    /// <summary>
    /// Begins downloading the head of DownloadFileList; Downloader must have run first so that
    /// loader exists and the list is filled.
    /// </summary>
    public void StartDownLoad()
    {
        //没有要更新的文件
        if (DownloadFileList == null || DownloadFileList.Count <= 0)
        {
            // On an empty list the completion path runs only when both the progress and completion
            // callbacks are set.
            if (uc_CallBack != null && CallBack != null)
            {
                CallBack(0, String.Empty, 1, 0, 0, 0);
                //如果全部更新完毕回调函数不为空时才调用
                uc_CallBack();
                return;
            }
        }
        // The local name is the text after the last '/' of the element's URL, so a URL ending in
        // "/pkg/a.zip" gives "a.zip".
        CurFileName = DownloadFileList[0].InnerText.Substring(DownloadFileList[0].InnerText.LastIndexOf('/') + 1);
        // The element's Ver attribute must be an integer, or int.Parse throws.
        CurVer = int.Parse(DownloadFileList[0].GetAttribute("Ver"));
        // Downloads to temp/<name>.tmp under application_dataPath; the call returns at once and
        // OnDownloadFileCompleted handles the result.
        loader.DownloadFileAsync(new Uri(DownloadFileList[0].InnerText), application_dataPath + "/temp/" + CurFileName + ".tmp");
        if (ssd_CallBack!=null) ssd_CallBack(CurFileName, AllFiles);
    }

    #region 更新
     /// <summary>
     /// Only the first line is parsed: "5" gives 5, while "v5" or an empty file gives -1.
     /// </summary>
     private int GetGameVer(string gameVerFileName)
    {
        currentUpdateGameVerFileName = gameVerFileName;
        Int32 ver = -1;
        String vstr=String.Empty;
        FileInfo fi = new FileInfo(gameVerFileName);
        if (!fi.Exists) return -1;
        using (StreamReader sr = new StreamReader(gameVerFileName, Encoding.UTF8))
        {
            vstr = sr.ReadLine();
        }

        if(String.IsNullOrEmpty(vstr) || !Int32.TryParse(vstr,out ver)) return -1;
        return ver;

    }

     /// <summary>
     /// 保存最新版本号到本地文件中
     /// </summary>
    private void UpdateVer()
    {
        Common.Log("UpdateVer"+updateVer);
        // Moves the label on to the next file number, then overwrites the version file with the
        // value last stored by SaveUpdateVer.
        ++DownLoadFileCounts;
        using (StreamWriter sw = new StreamWriter(currentUpdateGameVerFileName, false, Encoding.UTF8))
        {
            sw.WriteLine(updateVer.ToString());
        }
    }

    /// <summary>
    /// 保存文件版本，实际查询后，确认保存
    /// </summary>
    /// <param name="ver"></param>
    private void SaveUpdateVer(Int32 ver)
    {
        Common.Log("SaverVer" + ver);
        // Kept in memory only; UpdateVer writes it once the package has been unpacked.
        updateVer = ver;
        
    }
    /// <summary>
    /// http下载文件
    /// </summary>
    public void Downloader(string xml, StateChangeCallBack callBack,
        UpdateCompleted ucb, StartSingleDownload ssd,
        SingleDownloadCompleted sdc, OnSingleDownloadError osde)
    {
        // A fresh WebClient is created on each call and both of its events are wired to this
        // class's handlers.
        loader = new System.Net.WebClient();
        loader.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnDownloadProgressChanged);
        loader.DownloadFileCompleted += new AsyncCompletedEventHandler(OnDownloadFileCompleted);

        // A null argument leaves the previously stored callback in place.
        if (callBack != null) CallBack = callBack;

        if (ucb != null) uc_CallBack = ucb;

        if (ssd != null) ssd_CallBack = ssd;

        if (sdc != null) sdc_CallBack = sdc;

        if (osde != null) osde_CallBack = osde;

        XmlDocument doc = new XmlDocument();
        if (!String.IsNullOrEmpty(xml))
        {
          // Malformed XML is ignored and leaves the document empty, which takes the early-return
          // branch below.
          try { doc.LoadXml(xml); }
          catch { }
        }
        

        // With no nodes, progress is reported as 1 with zero bytes and no files are queued.
        if (doc.ChildNodes.Count <= 0)
        {
            if (CallBack != null)
            {
                CallBack(0, String.Empty, 1, 0, 0, 0);
            }
            return;
        }
        // Each child of the root is taken as one XmlElement whose inner text is the package URL
        // and whose Ver attribute is its version; document order sets download order.
        foreach (XmlElement ele in doc.DocumentElement)
        {
            DownloadFileList.Add(ele);
        }

        // Entries are appended to DownloadFileList, which only CancelDownLoad clears, so AllFiles
        // also counts anything already queued.
        AllFiles = DownloadFileList.Count;
    }

    /// <summary>
    /// 下载文件发生改变
    /// </summary>
    void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        // Reports the head entry's Ver together with WebClient's percent and byte counts, plus
        // AllFiles as the file count.
        CallBack(
            int.Parse(DownloadFileList[0].GetAttribute("Ver")),
            CurFileName,
            e.ProgressPercentage,
            e.BytesReceived,
            e.TotalBytesToReceive,
            AllFiles);
    }

    /// <summary>
    /// 下载文件发生完毕
    /// </summary>
    void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
        // A finish is accepted only when the last reported size reached the total: after a cancel
        // at 1.2 of 3.0 MB the else branch deletes the partial file. If the progress handler never
        // wrote these values, 0 >= 0 passes.
        if (gui_currentPro>=gui_allPro)
        {
            // Lets OnGUI draw the bar's right end cap.
            isInstallComplete = true;
            if (e.Error != null)
            {
                // On a download error the handler is told and the chain stops; the entry stays at
                // the head and the temp file is left in place.
                osde_CallBack(CurFileName, e.Error.Message);
                return;
            }
            //触发下载完成
            sdc_CallBack(CurFileName, CurVer);

            //更新完毕
            FileInfo fi = new FileInfo(application_dataPath + "/temp/" + CurFileName + ".tmp");
            // The finished temp file is copied into update, overwriting any older copy, and then
            // deleted.
            fi.CopyTo(application_dataPath + "/update/" + CurFileName, true);
            fi.Delete();
            // The head entry is removed only after the copy succeeds.
            DownloadFileList.RemoveAt(0);

            //自动执行解压文件,覆盖原文件
            try
            {
                 // Directory.GetParent(Application.dataPath) is the same folder as
                 // application_dataPath; extracting into it overwrites game files relative to the
                 // install root.
                 String fileName = Directory.GetParent(Application.dataPath)+"/update/" + CurFileName;
                 String desPath = Directory.GetParent(Application.dataPath) + @"/";
                 Common.Log("scrPath:"+fileName+"___desPath:"+desPath);
                Common.UnzipItem(fileName, desPath);
                //删除该压缩包
                File.Delete(application_dataPath + "/update/" + CurFileName);
               
            }
            catch (Exception err)
            {
                // On an unzip failure the version is not written and no further download starts,
                // although the entry has already left the queue.
                Common.Log("解压文件失败：" + err.Message);
                //触发下载终端错误
                osde_CallBack(CurFileName, err.Message);
               
                return;
            }


            //保存版本号
            UpdateVer();

            //重置计数器
            isCheckUpdateComplete = false;
            // Clears the per-file figures so the next file's completion check and speed reading
            // start from zero.
            speedAddTime = 0;
            gui_currentPro = 0;
            gui_allPro = 0;
            gui_deltaDownload = 0;


            //继续下载
            if (DownloadFileList.Count > 0)
            {
                // Starts the next entry the same way StartDownLoad does.
                CurFileName = DownloadFileList[0].InnerText.Substring(DownloadFileList[0].InnerText.LastIndexOf('/') + 1);
                CurVer = int.Parse(DownloadFileList[0].GetAttribute("Ver"));
                loader.DownloadFileAsync(new Uri(DownloadFileList[0].InnerText), application_dataPath + "/temp/" + CurFileName + ".tmp");//实际是下载到temp里面，完成后再转移到原来位置进行覆盖
                ssd_CallBack(CurFileName, AllFiles);
            }
            else if (uc_CallBack != null)
            {//如果全部更新完毕回调函数不为空时才调用
                // The queue is empty; in the CheckUpdate flow this runs StartGame.
                uc_CallBack();
            }
        }
        else
        {
            //清除文件
            File.Delete(application_dataPath + "/temp/" + CurFileName + ".tmp");
            // An incomplete file is discarded and the whole update is abandoned.
            CancelDownLoad();
        }
    }

    /// <summary>
    /// 取消下载
    /// </summary>
    public void CancelDownLoad()
    {
        // Works only while a WebClient exists and sets loader to null, so a repeated call does
        // nothing; it clears the queue, cancels and disposes the client, hides the panel and
        // notifies Hall.
        if (loader != null)
        {
            DownloadFileList.Clear();

            loader.CancelAsync();
            loader.Dispose();
            loader = null;

            IsStratUpdateGame = false;
            IsClickCancleButton = false;
            (GetComponent("Hall") as Hall).CancelDownLoad();
        }
    }
    #endregion

    /// <summary>
    /// Only sets flags; the room list is shown on the next Update.
    /// </summary>
    public void StartGame()
    {
        gui_MessageLabel = "开始游戏";
        IsStratUpdateGame = false;

        isStartGame = true;
    }

    #region 生命周期函数
    void Awake()
    {
        
    }

    void OnEnable()
    {
        // Clears any start request left from a previous enable before the setup below runs.
        isStartGame = false;
        DirectoryInfo info = new DirectoryInfo(Application.dataPath);
        // If Application.dataPath is "Game/Game_Data", application_dataPath becomes "Game".
        application_dataPath = info.Parent.FullName;

        //建立应用程序数据目录

        string dataDir = application_dataPath + "/temp/";
        // Both working folders are created only if missing, so an earlier run's folders are
        // reused.
        if (!Directory.Exists(dataDir))
        {
            Directory.CreateDirectory(dataDir);
        }

        //建立应用程序更新包目录

        dataDir = application_dataPath + "/update/";
        if (!Directory.Exists(dataDir))
        {
            Directory.CreateDirectory(dataDir);
        }


        //初始化取消更新窗体
        tipskin = AssetsLoader.LoadingRes.GUIskin["MsgBoxSkin"] as GUISkin;
        // Sets the font on the shared skin asset loaded by AssetsLoader.
        tipskin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;

        // Runs last, so updateServerUrl is filled before a one-argument-URL CheckUpdate can use
        // it.
        ReadUpdataInfo();
    }
    #endregion
    void Update()
    {
        // Samples download speed about once per second while a file is downloading: 2.50 MB at the
        // last sample and 3.00 now gives (0.5) * 1024 = 512 KB/s.
        if (isCheckUpdateComplete)
        {
            speedAddTime += Time.deltaTime;
            if (speedAddTime >= 1)
            {
                gui_deltaDownload = (gui_currentPro - lastSecondDownLoad)*1024;
                lastSecondDownLoad = gui_currentPro;
                speedAddTime = 0;
            }
        }
        else
        {
            // The speed display drops to zero between files and when nothing is downloading.
            gui_deltaDownload = 0;
            speedAddTime = 0;
        }


        // The flag is cleared first, so the room list opens once per StartGame.
        if (isStartGame)
        {
            isStartGame = false;
            (GetComponent("Hall") as Hall).ShowRoomListEX();
        }
    }

    /// <summary>
    /// Draws the update panel only while IsStratUpdateGame is set; every rect below is relative to
    /// the translation set by GUI.matrix.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = gSkin;
        if (IsStratUpdateGame)
        {
            GUI.depth = -2 ;

            // Shifts all following GUI drawing by (100, 350) pixels.
            GUI.matrix = Matrix4x4.TRS(new Vector3(100f, 350f, 0), Quaternion.identity, Vector3.one);
            GUI.DrawTexture(new Rect(0, 0, image_backGround.width, image_backGround.height), image_backGround);
            GUI.Label(new Rect(100, 10, 400, 20), gui_MessageLabel);

            int UI_left = 34;
            int UI_top = 66;

            // The cancel button sits just right of the bar, has no text and stops the update
            // directly through CancelDownLoad.
            if (GUI.Button(new Rect(UI_left + 342 + image_right.width, UI_top - 7, 68, 27), String.Empty))
            {
                CancelDownLoad();
            }

            // Size, speed and bar appear only after the first progress event has arrived.
            if (isCheckUpdateComplete)
            {
                GUI.Label(new Rect(50, 37, 200, 20), "文件大小：" + gui_currentPro.ToString("F2") + "/" + gui_allPro.ToString("F2") + "MB");
                GUI.Label(new Rect(350, 37, 200, 20), "速度：" + (gui_deltaDownload>0? gui_deltaDownload.ToString("F2"):"0.00") + "KB/秒");

                GUI.DrawTexture(new Rect(UI_left, UI_top, image_left.width,image_left.height),image_left);
                if(isInstallComplete)GUI.DrawTexture(new Rect(UI_left+image_left.width+image_progress.width, UI_top, image_right.width,image_right.height),image_right);
                
                // The fill width is image_progress.width times the fraction received, so 1.5 of
                // 3.0 MB draws half the texture.
                GUI.DrawTexture(new Rect(UI_left+6,UI_top,(int)(image_progress.width*(gui_currentPro/gui_allPro)),image_progress.height),image_progress);
            }
        }
    }


    /// <summary>
    /// Confirmation window drawn with tipskin styles: the confirm button runs CancelDownLoad, while
    /// the close and cancel buttons only clear IsClickCancleButton.
    /// </summary>
    private void CancelUpdateTip(int windowID)
    {
        if (GUI.Button(new Rect(307f, 12f, 16f, 16f), String.Empty, tipskin.GetStyle("bt_close")))
        {
            IsClickCancleButton = false;
            return;
        }

        int msgTopMove = 0;
        GUI.Label(new Rect(25f, 67f, 32f, 32f), String.Empty, tipskin.GetStyle("icon_1"));
        GUI.contentColor = Color.blue;
        GUI.Label(new Rect(64, 65 + msgTopMove, 250, 60), "当前正在更新游戏，确定取消？");

        if (GUI.Button(new Rect(90, 147, 74, 27), String.Empty, tipskin.GetStyle("bt_confirm")))
        {
            CancelDownLoad();
            IsClickCancleButton = false;
        }
        if (GUI.Button(new Rect(170, 147, 74, 27), String.Empty, tipskin.GetStyle("bt_cancel")))
        {
            IsClickCancleButton = false;
        }
    }
}
