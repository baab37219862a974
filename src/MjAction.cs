/*
 * Drives one tile in the local player's hand through three click states held in MjState. A click
 * on a HAND tile raises it to SETUP. A second click plays the tile when Main reports this seat's
 * turn and CanOutCard, and otherwise lowers it again. OUTHAND tiles ignore clicks. Hovering asks
 * Main to highlight matching tiles and, when IsHuPaiTiShi is set, to show win hints. Each raise or
 * lower spawns a copy of Main's ZheZhao named "zhezhao_" plus the tile's name, and ChuPai or
 * ZheZheDestory later finds that copy by name and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MjAction : MonoBehaviour
{
    void Awake()
    {
        IsHuPaiTiShi = false;
        OutQuter.eulerAngles = new Vector3(0, 0, 180);
        m = Camera.mainCamera.GetComponent<Main>();
        IsChiPai = false;
        this.MjState = (int)MjActionState.HAND;
        this.gameObject.AddComponent<AudioSource>();//增加一个声音控件
        this.gameObject.audio.loop = false;//设置成非循环

    }
    /// <summary>
    /// 鼠标进入的事件
    /// </summary>
    void OnMouseEnter()
    {
        this.gameObject.audio.PlayOneShot(m.CardAudio["majiangxuanze"]); //播放音效
        this.gameObject.audio.volume = ConstString.Effectvolume;
        // In ting or piao-ting mode the hint gets the kind HuPaiRule works out for this tile
        // against the hand and lan-pai lists; otherwise the plain overload runs. Same-tile
        // highlighting happens either way.
        if (IsHuPaiTiShi)
        {
            if (m.CanPiaoTing || m.CanTing)
            {
                MaJiang tempMj = this.gameObject.GetComponent<MjValueAttribute>().MjAttribute;
                int _type = HuPaiRule.Default.PiaoTingKind(m.MyListMajiang, m.MyListLanPaiMJs,tempMj);
                m.HuPaiTiShi(this.gameObject, _type);
            }
            else
            {
                m.HuPaiTiShi(this.gameObject);
            }
        }
        m.FindAllTheSamePai(this.gameObject);
    }
    /// <summary>
    /// 鼠标离开的事件
    /// </summary>
    void OnMouseExit()
    {
        // Colors are always restored, undoing FindAllTheSamePai from OnMouseEnter; the hint is
        // removed only under the same flag that showed it.
        m.ForeachRecoverColor();
        if (IsHuPaiTiShi)
        {
            m.RemoveHuPaiTiShi();
        }

    }
    //当鼠标单击的时候触发的事件
    void OnMouseDown()
    {

        switch (MjState)
        {
            case (int)MjActionState.HAND:
                {
                    this.SetMJUp();

                    break;
                }
            case (int)MjActionState.SETUP:
                {
                    // A card is played only when the turn index matches this seat and CanOutCard
                    // is set; otherwise this second click just lowers the tile.
                    if (m.OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex && m.CanOutCard)
                    {
                        if (m.CanTing||m.CanPiaoTing)//是否为听牌状态
                        {
                            // CanTing wins when both flags are set. Each branch clears its flag
                            // before sending, and the tile goes to the ting or piao-ting send.
                            // ChuPai then runs with bkouting true, so MyOutMJAction is not called
                            // for this tile.
                            if (m.CanTing)//听状态
                            {
                                MaJiang tempMj = this.gameObject.GetComponent<MjValueAttribute>().MjAttribute;
                                m.CanTing = false;
                                m.SendTingPaiAction(true, tempMj);
                            }
                            else if (m.CanPiaoTing)
                            {
                                m.CanPiaoTing = false;
                                MaJiang tempMj = this.gameObject.GetComponent<MjValueAttribute>().MjAttribute;
                                int _piaoTingType = HuPaiRule.Default.PiaoTingKind(m.MyListMajiang, m.MyListLanPaiMJs, tempMj);

                                m.SendPiaoTingAction(tempMj, _piaoTingType);
                            }
                            this.ChuPai(false, true);
                        }
                        else
                        {

                            this.ChuPai(false);
                        }
                    }
                    else
                    {

                        SetMjDown();
                    }
                    break;
                }
            case (int)MjActionState.OUTHAND:
                {
                    break;
                }
        }
    }
    /// <summary>
    /// 将手里的麻将升起来
    /// </summary>
   public void SetMJUp()
    {
       this.gameObject.audio.PlayOneShot(m.CardAudio["up"]);//播放音效
        //判断手里面的牌是否赢为选中的
        foreach (var mj in m.MyShouPai)
        {
            MjAction temMjAction = mj.GetComponent<MjAction>();
            if (temMjAction == null)
                continue;
          
            if (temMjAction.MjState == (int)MjActionState.SETUP)
            {
                temMjAction.MjState = (int)MjActionState.HAND;
                mj.transform.position = new Vector3(mj.transform.position.x, mj.transform.position.y - 0.4f, mj.transform.position.z);

            }
        }
        MjState = (int)MjActionState.SETUP;
        //吧挡住地面的东西实例化
        GameObject tempZheZao = (GameObject)GameObject.Instantiate(m.ZheZhao);
        //给实例化的物体名字渠道，这样吧麻将升起也升不起来了 
        tempZheZao.name = "zhezhao_" + this.gameObject.name;
        //给点余量，让麻将先抬起来，再把挡在地板上的东西拿上来
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.4f, this.transform.position.z);
        //协程
        StartCoroutine(ZheZheDestory(0.2f));
        //让这个麻将把挡在下面的东西顶上来
        tempZheZao.transform.position = new Vector3(this.transform.position.x,
                                                    tempZheZao.transform.position.y - 8.3f,
                                                    tempZheZao.transform.position.z);

    }

    /// <summary>
    /// 麻将降下来的方法
    /// </summary>
    void SetMjDown()
    {
        this.gameObject.audio.PlayOneShot(m.CardAudio["down"]);//播放音效
        
        MjState = (int)MjActionState.HAND;
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 0.4f, this.transform.position.z);
        GameObject tempZheZao = (GameObject)GameObject.Instantiate(m.ZheZhao);
        tempZheZao.name = "zhezhao_" + this.gameObject.name;
        StartCoroutine(ZheZheDestory(0.2f));
        tempZheZao.transform.position = new Vector3(this.transform.position.x,
                                                    tempZheZao.transform.position.y - 8.3f,
                                                    tempZheZao.transform.position.z);

    }
    /// <summary>
    /// Raises this tile like SetMJUp but with no sound and without lowering other raised tiles, and
    /// keeps the cover for 0.5 seconds instead of 0.2.
    /// </summary>
    public void TingPaiSetUp()
    {
        MjState = (int)MjActionState.SETUP;
        //吧挡住地面的东西实例化
        GameObject tempZheZao = (GameObject)GameObject.Instantiate(m.ZheZhao);
        //给实例化的物体名字渠道，这样吧麻将升起也升不起来了 
        tempZheZao.name = "zhezhao_" + this.gameObject.name;
        //给点余量，让麻将先抬起来，再把挡在地板上的东西拿上来
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.4f, this.transform.position.z);
        //协程
        StartCoroutine(ZheZheDestory(0.5f));
        //让这个麻将把挡在下面的东西顶上来
        tempZheZao.transform.position = new Vector3(this.transform.position.x,
                                                    tempZheZao.transform.position.y - 8.3f,
                                                    tempZheZao.transform.position.z);
    }
    
    /// <summary>
    /// 出牌，timeup是快到时间出牌
    /// </summary>
    /// <param name="isTimeUp"></param>
    public void ChuPai(bool isTimeUp)
    {
        ChuPai(isTimeUp, false);

    }
    /// <summary>
    /// 出牌是否听牌，不以结束
    /// </summary>
    /// <param name="isTimeUp"></param>
    public void ChuPai(bool isTimeUp,bool bkouting)
    {
      
        m.EnableTimer();
        //出牌，先去掉地面的挡住的东西
        m.SetAllButtonEnable(false);
        this.MjState = (int)MjActionState.HAND;//这时候状态就变成手牌了
        // The cover is destroyed at once instead of waiting for ZheZheDestory; when that coroutine
        // fires later it finds nothing and skips.
        GameObject tempzhezhao = GameObject.Find("zhezhao_" + this.gameObject.transform.name);
        if (tempzhezhao != null)
        {
            Destroy(tempzhezhao);//销毁
        }
        //告诉服务器我要出什么牌
        MaJiang mj = this.gameObject.GetComponent<MjValueAttribute>().MjAttribute;
        // OnMouseDown passes true only after handing this tile to a ting or piao-ting send, so the
        // play request is skipped then.
        if (!bkouting)
        {
            m.MyOutMJAction(mj, isTimeUp);
        }
        

        this.MjState = (int)MjActionState.OUTHAND;
        m.CanOutCard = false;//出牌之后，就变成不可以出牌了
        m.MyWillOutMj = this.gameObject;
        // The local drawing and JustOutMaJiang happen only when the hand list count has the form
        // 3k+2 (2, 5, 8, 11 or 14); with a count of 13, for example, neither runs.
        if (m.MyListMajiang.Count == 14 || m.MyListMajiang.Count == 11 || m.MyListMajiang.Count == 8 || m.MyListMajiang.Count == 5 || m.MyListMajiang.Count == 2)
        {
            m.DrawMyOutMj(mj);

            m.JustOutMaJiang = mj;
        }
        


    }
    /// <summary>
    /// 等待指定的秒数之后销毁挡住地面的东西
    /// </summary>
    /// <param name="secondes"></param>
    /// <returns></returns>
    IEnumerator ZheZheDestory(float secondes)
    {
        // GameObject.Find returns a single active match, so each run of the coroutine removes at
        // most one cover of that name.
        yield return new WaitForSeconds(secondes);
        //这时候再去找到他
        GameObject tempzhezhao = GameObject.Find("zhezhao_" + this.gameObject.transform.name);
        if (tempzhezhao!=null)
        {
            Destroy(tempzhezhao);//销毁
       }
    }
    private Main m ;
    Quaternion OutQuter;//出到出牌区的四元数，让所有的有个角度模范自然
    public bool IsChiPai;
    /// <summary>
    /// Holds an MjActionState value cast to int; it is public, so code outside this class can
    /// change which click branch runs.
    /// </summary>
    public int MjState ;
    GameObject Cardsound;
    public bool IsHuPaiTiShi;
    
}
