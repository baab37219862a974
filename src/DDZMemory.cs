using UnityEngine;

/// <summary>
/// 斗地主动态资源数据
/// </summary>
public class DDZMemory
{
    /// <summary>
    /// 是否摁下鼠标
    /// </summary>
    public static bool IsMouseDown = false;
    /// <summary>
    /// 起始的牌的ID
    /// </summary>
    public static int StartNum = -1;
    /// <summary>
    /// 中间牌的ID
    /// </summary>
    public static int MiddleNum = -1;
    /// <summary>
    /// 是否摁下鼠标
    /// </summary>
    public static bool IsMonuseDown = false;
    /// <summary>
    /// 特效音量
    /// </summary>
    public static float Effectvolume = 0.3f;
    /// <summary>
    /// 背景音量
    /// </summary>
    public static float Bgvolume = 0.3f;
    //鼠标划过的方向
    public static DirectionEnum CardDirectionEnum = DirectionEnum.None;
    /// <summary>
    /// The two colours differ only in alpha; CardAction uses alpha 0.98 as the marked flag, so keep
    /// them distinct.
    /// </summary>
    public static Color defaultColor = new Color(0.5f,0.5f,0.5f,1);
    public static Color CardMouseEnterColor = new Color(0.5f, 0.5f, 0.5f, 0.98f);
    /// <summary>
    /// 判断Object是否有子物体
    /// </summary>
    /// <param name="Object"></param>
    /// <returns></returns>
    public static bool HaveSonObjects(GameObject Object)
    {
        if (Object == null)//param is null return
        {
            return false;
        }
        Transform[] aa = Object.GetComponentsInChildren<Transform>();
        int bb = aa.Length;
        // The array includes the object's own Transform, so a length of 1 means no children.
        if (bb == 1)//child number is zero
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 去除Object中所有遮罩
    /// </summary>
    /// <param name="Object"></param>
    public static void UninstallSonObjects(GameObject Object)
    {
        if (Object == null)//param is null return
        {
            return;
        }
        try
        {
            Transform[] aa = Object.GetComponentsInChildren<Transform>();
            //遍历Object中的所有物体
            foreach (Transform t in aa)//every物体遍历判断
            {
                // Children are matched by name, so a child carrying the parent's name is kept.
                if (t.gameObject.name != Object.name)//检索到遮罩物体则h销毁此物体
                {
                    // Destroy is deferred to the end of the frame, so GameObject.Find may still
                    // return the mask in the same frame.
                    UnityEngine.Object.Destroy(t.gameObject);
                    
                }
                
            }
        }
        catch (System.Exception aaa)
        {
            Common.Log("卸载物体Error" + aaa.Message);
        }
    }
}
