/*
 * Wraps one System.Net.WebClient per instance for form posts, image uploads and file downloads,
 * logging failures through Common.Log instead of throwing. Each upload and post method first sets
 * the Content-Type header on the shared client, so any later request, downloads included, carries
 * whichever value was set last. Synchronous calls return the response text, or an empty string or
 * null on failure. UploadFileAsync and the base64 UploadFile return at once and report through
 * handlers registered with AddEventLister and removed with RemoveEventLister. UploadImageWithByte
 * reads a file and hands its bytes to the base64 UploadFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Net;

public class WebClient
{
    /// <summary>
    /// Each instance has its own client, so an upload still running on one does not make another
    /// instance's request fail.
    /// </summary>
    private System.Net.WebClient webClient;

    public delegate void OnUploadProgressChangedHandler(object sender, UploadProgressChangedEventArgs uploadEvent);

    public void AddEventLister(OnUploadProgressChangedHandler OnUploadProgressEventHandler,
                               OnUploadFileCompletedEventHandler OnUploadFileCompletedEventHandler)
    {
        // Handlers are added to this instance's client; removing them needs the same delegates,
        // because equal targets and methods compare equal.
        webClient.UploadFileCompleted += new UploadFileCompletedEventHandler(OnUploadFileCompletedEventHandler);
        webClient.UploadProgressChanged += new UploadProgressChangedEventHandler(OnUploadProgressEventHandler);
    }

    public void RemoveEventLister(OnUploadProgressChangedHandler OnUploadProgressEventHandler,
                                  OnUploadFileCompletedEventHandler OnUploadFileCompletedEventHandler)
    {
        webClient.UploadProgressChanged -= new UploadProgressChangedEventHandler(OnUploadProgressEventHandler);
        webClient.UploadFileCompleted -= new UploadFileCompletedEventHandler(OnUploadFileCompletedEventHandler);
    }

    public delegate void OnUploadFileCompletedEventHandler(object sender, UploadFileCompletedEventArgs completedEvent);

    /// <summary>
    /// Uses the credentials of the current security context, sent when a server asks for
    /// authentication.
    /// </summary>
    public WebClient()
    {
        webClient = new System.Net.WebClient();
        webClient.Credentials = CredentialCache.DefaultNetworkCredentials;
    }

    public string GetResponse(string url, Dictionary<string, string> param)
    {
        // Headers.Set on the client replaces any Content-Type left by an earlier call.
        webClient.Headers.Set("Content-Type", "application/x-www-form-urlencoded");
        var result = string.Empty;
        try
        {
            // Returns an empty string without sending anything when param is empty; a null param
            // throws inside the try and also yields an empty string.
            if (param.Count <= 0)
                return result;
            var paramBuilder = new StringBuilder();
            // Example: {"a": "x y", "b": "1"} builds "a=x+y&b=1", since WebUtility.UrlEncode turns
            // a space into '+'. Pair order follows the dictionary's enumeration order.
            foreach (var key in param.Keys)
            {
                if (paramBuilder.Length == 0)
                {
                    // Keys go in unescaped, so '&' or '=' inside them changes the form fields;
                    // values are URL-encoded.
                    paramBuilder.Append(key + "=" + WebUtility.UrlEncode(param[key]));
                }
                else
                {
                    paramBuilder.Append("&" + key + "=" + WebUtility.UrlEncode(param[key]));
                }
            }
            // UploadString sends a POST by default and returns the response body; any failure is
            // logged and result stays empty.
            result = webClient.UploadString(url, paramBuilder.ToString());
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
        return result;
    }

    public void UploadImageWithByte(string url, string userId, string filePath,
                                    string paramName, ref string errMsg)
    {
        webClient.Headers.Set("Content-Type", "image/png");
        try
        {
            if (!File.Exists(filePath))
            {
                errMsg = "图片不存在!";
                // The thrown exception is caught by this method's own catch, which copies its
                // message back into errMsg and logs it.
                throw new Exception(errMsg);
            }
            //打开上传文件 
            byte[] fileBytes = null;
            // Reads the whole file into one array sized from the stream length before any network
            // work starts.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                fileBytes = new byte[fs.Length];
                fs.Read(fileBytes, 0, Convert.ToInt32(fs.Length));
                fs.Close();
            }
            UploadFile(url, userId, fileBytes, paramName, ref errMsg);
        }
        catch (Exception e)
        {
            errMsg = e.Message;
            Common.Log(e.Message);
        }
    }

    /// <summary> 
    /// 上传图片到服务器 
    /// </summary> 
    /// <param name="url">文件上传地址,POST</param>
    /// <param name="fileBytes">文件内容</param> 
    /// <param name="paramName">参数名</param>
    public void UploadFile(string url, string userId, byte[] fileBytes,
                           string paramName, ref string errMsg)
    {
        webClient.Headers.Set("Content-Type", "image/png");
        try
        {
            // The payload is the userId characters, one '_' byte, then the file bytes: for userId
            // "ab" and a 3-byte file the array has 6 slots, 'a' and 'b' at 0–1, '_' at 2 and the
            // file at 3–5.
            var userIdBytes = new byte[userId.Length + fileBytes.Length + 1];
            var i = 0;
            foreach (var c in userId)
            {
                // Convert.ToByte throws OverflowException for a character above U+00FF, which ends
                // in the catch with errMsg set.
                userIdBytes[i++] = Convert.ToByte(c);
            }
            userIdBytes[i] = Convert.ToByte('_');
            foreach (var b in fileBytes)
            {
                // Pre-increment starts at the slot after '_', because i still points at the
                // separator.
                userIdBytes[++i] = b;
            }
            var base64String = Convert.ToBase64String(userIdBytes);
            // The request body is paramName, '=' and the base64 text, written below one byte per
            // character.
            base64String = paramName + "=" + base64String;
            var base64Bytes = new byte[base64String.Length];
            i = 0;
            foreach (var c in base64String)
            {
                base64Bytes[i++] = Convert.ToByte(c);
            }
            var builder = new UriBuilder(url);
            var uri = builder.Uri;
            // The call returns before the upload finishes, so only errors raised while starting it
            // reach errMsg; progress goes to UploadProgressChanged handlers. While it runs,
            // another request on this client throws NotSupportedException, which the calling
            // method catches and logs.
            webClient.UploadDataAsync(uri, base64Bytes);
        }
        catch (Exception e)
        {
            errMsg = e.Message;
            Common.Log(e.Message);
        }
    }

    public string UploadFile(string url, Dictionary<string, string> param, byte[] bytes)
    {
        webClient.Headers.Set("Content-Type", "image/png");
        var result = string.Empty;
        try
        {
            // Returns an empty string without a request when param is empty.
            if (param.Count <= 0)
                return result;
            var paramBuilder = new StringBuilder();
            // Values go into the query string unencoded: url "…/up" with {"a": "1", "b": "2"}
            // becomes "…/up?a=1&b=2".
            foreach (var key in param.Keys)
            {
                if (paramBuilder.Length == 0)
                {
                    paramBuilder.Append(key + "=" + param[key]);
                }
                else
                {
                    paramBuilder.Append("&" + key + "=" + param[key]);
                }
            }
            url = url + "?" + paramBuilder;
            Common.Log("url = " + url);
            var builder = new UriBuilder(url);
            var uri = builder.Uri;
            // UploadData posts the raw bytes and blocks until the response arrives; the body is
            // decoded as UTF-8.
            byte[] sendBytes = webClient.UploadData(uri, bytes);
            result = Encoding.UTF8.GetString(sendBytes);
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }

        return result;
    }

    public void UploadFileAsync(string url, Dictionary<string, string> param, string filePath)
    {
        webClient.Headers.Set("Content-Type", "image/png");
        try
        {
            if (param.Count <= 0)
                return;
            var paramBuilder = new StringBuilder();
            foreach (var key in param.Keys)
            {
                if (paramBuilder.Length == 0)
                {
                    paramBuilder.Append(key + "=" + param[key]);
                }
                else
                {
                    paramBuilder.Append("&" + key + "=" + param[key]);
                }
            }
            url = url + "?" + paramBuilder;
            Common.Log("url = " + url);
            var builder = new UriBuilder(url);
            var uri = builder.Uri;
            // Returns immediately; progress and completion reach the handlers added by
            // AddEventLister through UploadProgressChanged and UploadFileCompleted. Failures
            // during the transfer arrive in the completed event's arguments, not in the catch
            // below.
            webClient.UploadFileAsync(uri, filePath);
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
    }

    /// <summary>
    /// 下载图片到指定文件夹
    /// </summary>
    /// <param name="url">下载地址</param>
    /// <param name="dir">指定文件夹</param>
    /// <returns>文件保存路径，失败返回 null</returns>
    public string DownloadImage(string url, string dir)
    {
        // An empty url returns null without making a request.
        if (url.Length <= 0)
        {
            return null;
        }
        string filePath = DownloadFile(url, dir);
        return filePath;
    }

    /// <summary>
    /// 下载文件到指定文件夹
    /// </summary>
    /// <param name="url">下载地址</param>
    /// <param name="dir">指定文件夹</param>
    /// <returns>文件保存路径，失败返回 null</returns>
    public string DownloadFile(string url, string dir)
    {
        // The name is everything after the last '/', and dir is prefixed as is, so it needs its
        // own trailing separator: a url ending "/a/b.png" with dir "img\" saves to "img\b.png". A
        // url with no '/' uses the whole url as the name.
        var fileName = url.Substring(url.LastIndexOf("/") + 1);
        var filePath = dir + fileName;
        try
        {
            webClient.DownloadFile(url, filePath);
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
            // Download errors return null instead of a path; WebClient.DownloadFile overwrites a
            // file already at filePath.
            return null;
        }
        return filePath;
    }

    public string GetSignature(string authcode, string deathpos, string ProtocolValue)
    {
        // Joins the three values with no separator, so ("ab", "c", "") and ("a", "bc", "") give
        // Common.Encrypt the same input.
        return Common.Encrypt(authcode + deathpos + ProtocolValue);
    }
}
