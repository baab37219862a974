/*
 * Opens a website login page in the system browser with the current player's id, counter and
 * derived token as query parameters. JumpUrl reads these from GlobalClass.CurrentPlayer and builds
 * the base address from two config nodes. It passes everything to RequestUrl and then bumps
 * Deathpos, so the next call sends a different counter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

class LoginSite
{
    /// <summary>
    /// 构造网站站点
    /// </summary>
    public static void JumpUrl(string url)
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        string uid = GlobalClass.CurrentPlayer.UserID.ToString();
        string deathpos = GlobalClass.CurrentPlayer.Deathpos.ToString();
        string safeparam = GlobalClass.CurrentPlayer.Authcode;
        param.Add("uid", uid);
        param.Add("deathpos", deathpos);
        // The token input is Authcode, then deathpos, then the literal "97", concatenated in that
        // order before Common.Encrypt.
        string addpwd = Common.Encrypt(safeparam + deathpos + "97");
        param.Add("safeparam", addpwd);
        param.Add("jumpurl", url);
        
        string urlpath = UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/WebSiteLoginUrl");
        RequestUrl(urlpath, param, url);
        // This runs after RequestUrl, so the counter and token that were sent both use the value
        // from before the increment.
        GlobalClass.CurrentPlayer.Deathpos = GlobalClass.CurrentPlayer.Deathpos + 1;
    }

    public static void RequestUrl(string requestUrl, Dictionary<string, string> param, string url)
    {
        // An empty dictionary opens nothing.
        if (param.Count <= 0)
        {
            return;
        }
        try
        {
            System.Text.StringBuilder sbParam = new System.Text.StringBuilder();
            // Pairs are joined with '&' in dictionary order and values are appended as they are;
            // uid 5 and deathpos 2 give "uid=5&deathpos=2".
            foreach (string key in param.Keys)
            {
                if (sbParam.Length == 0)
                {
                    sbParam.Append(key + "=" + param[key]);
                }
                else
                {
                    sbParam.Append("&" + key + "=" + param[key]);
                }
            }
            Application.OpenURL(requestUrl + "?" + sbParam);
        }
        catch (Exception ex)
        {
            // Failures are only logged and are not passed to the caller.
            Common.Log(ex.Message);
        }
    }
}
