/*
 * Drives one tile in the local player's hand through mouse input. Hovering plays a sound and
 * highlights matching tiles, a first click raises the tile, and a second click either plays it or
 * lowers it again. MjState carries this cycle (0 resting, 1 raised, 2 played), and OnMouseDown
 * branches on it. Raising and lowering spawn a short-lived overlay named after the tile, which a
 * coroutine or ChuPai later finds by that name and destroys. Playing a tile hands it to Dzmj_Main,
 * which holds the hand lists, the turn index and the outgoing messages.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class DZMJ_MjAction : MonoBehaviour
{

    #region  Data
    
    private Dzmj_Main m;
    private Quaternion OutQuter;    //出牌待出时物体的方向
    public bool IsChiPai;   //吃牌成功
    public int MjState; //0为正常 1为选牌 2表示已出
    private GameObject Cardsound;
    public bool IsHuPaiTiShi;
    #endregion

    #region  Protected Method

    /// <summary>
    /// The AudioSource is added here because the mouse handlers play every sound through
    /// gameObject.audio.
    /// </summary>
    protected void Awake()
    {
        IsHuPaiTiShi = false;
        OutQuter.eulerAngles = new Vector3(0f, 0f, 180f);
        m = Camera.mainCamera.GetComponent<Dzmj_Main>();
        IsChiPai = false;
        MjState = 0;
        gameObject.AddComponent<AudioSource>();
        gameObject.audio.loop = false;
    }

    protected void OnMouseEnter()
    {
		//鼠标划麻将牌声效
		this.gameObject.audio.PlayOneShot (m.CardAudio ["majiangxuanze"]);
		this.gameObject.audio.volume = ConstString.Effectvolume;
        m.FindAllTheSamePai(gameObject);

        if (IsHuPaiTiShi)
        {
            m.HuPaiTiShi(gameObject);
        }
    }

    protected void OnMouseExit()
    {
        m.ForeachRecoverColor();

        if (IsHuPaiTiShi)
        {
            m.RemoveHuPaiTiShi();
        }
    }

    protected void OnMouseDown()
    {
        // Clicks on a played tile (state 2) fall through with no effect, so a tile can be played
        // only once.
        switch (MjState)
        {
            case 0:
                {
                    //手中没有选牌
                    SetMJUp();
                }
                break;
            case 1:
                {
                    // Playing needs the turn index to equal this player's desk and CanOutCard to
                    // be set. In every other case the raised tile drops back down.
                    if (m.OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
                    {
                        if (m.CanOutCard)
                        {
							// CanTing is cleared before the message is sent, so the ready message
							// goes out with this play and not with later ones.
							if(m.CanTing)
							{
								m.CanTing = false;
								// 发送报听状态 消息
								m.SendTingPaiAction(true);
							}
                            ChuPai(false);
                        }
                        else
                        {
                            SetMjDown();
                        }
                    }
                    else//手中有选牌但不该自己打牌时
                    {                        
                        SetMjDown();
                    }
                }
                break;
            case 2:            
                break;
        }
    }


    #endregion

    #region  Pubclass Method

    /// <summary>
    /// 手中牌中得某一牌选中  弹起   出牌向前发送出牌请求
    /// </summary>
    public void SetMJUp()
    {
		gameObject.audio.PlayOneShot(m.CardAudio["up"]);

        //所有牌均不是选中状态
        foreach (GameObject go in m.MyShouPai)
        {
            DZMJ_MjAction action = go.GetComponent<DZMJ_MjAction>();

            if (action == null)
            {
                continue;
            }
            // Any other raised tile drops by the same 0.4 it was lifted and returns to state 0, so
            // at most one tile in MyShouPai stays raised.
            if (action.MjState == 1)
            {
                action.MjState = 0;
                go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y - 0.4f, go.transform.position.z);
            }
        }

        MjState = 1;    //设置这个牌为选中状态

        // The overlay name embeds the tile name so ZheZheDestory and ChuPai can find it with
        // GameObject.Find. It is placed at the tile's x and 8.3 below its own spawn height.
        GameObject zz = (GameObject)Instantiate(m.ZheZhao);   //显示麻将牌在选中状态下得绿色蒙版
        zz.name = "zhezhao_" + gameObject.name;

        transform.position = new Vector3(transform.position.x, transform.position.y + 0.4f, transform.position.z);     //上移0.4米
        StartCoroutine(ZheZheDestory(0.2f));

        zz.transform.position = new Vector3(transform.position.x, zz.transform.position.y - 8.3f, zz.transform.position.z);        
    }


    /// <summary>
    /// 选中牌后恢复原样
    /// </summary>
    private void SetMjDown()
    {
        gameObject.audio.PlayOneShot(m.CardAudio["down"]);

        MjState = 0;
        transform.position = new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z);

        GameObject zz = (GameObject)Instantiate(m.ZheZhao);
        zz.name = "zhezhao_" + gameObject.name;

        StartCoroutine(ZheZheDestory(0.2f));
        zz.transform.position = new Vector3(transform.position.x, zz.transform.position.y - 8.3f, zz.transform.position.z);
    }

    /// <summary>
    /// 自动弹起 听牌
    /// </summary>
    public void TingPaiSetUp()
    {
        // Raises the tile without a sound and without lowering other tiles, and keeps the overlay
        // for 0.5 s instead of 0.2 s.
        MjState = 1;
        GameObject zz = (GameObject)Instantiate(m.ZheZhao);
        zz.name = "zhezhao_" + gameObject.name;

        transform.position = new Vector3(transform.position.x, transform.position.y + 0.4f, transform.position.z);
        StartCoroutine(ZheZheDestory(0.5f));

        zz.transform.position = new Vector3(transform.position.x, zz.transform.position.y - 8.3f, zz.transform.position.z);
    }



    /// <summary>
    /// The second click calls this with false, and isTimeUp is passed on to MyOutMJAction. The
    /// state is 0 while the overlay is removed and becomes 2 after the play is reported, which
    /// blocks further clicks.
    /// </summary>
    public void ChuPai(bool isTimeUp)
    {
        m.EnableTimer();
        m.SetAllButtonEnable(false);    //暂时将全部不可用
        MjState = 0;
        GameObject zhezhao = GameObject.Find("zhezhao_" + gameObject.transform.name);

        if (zhezhao != null)
        {
            Destroy(zhezhao);
        }

        //自己要打出去的牌的值
        MaJiang mj = gameObject.GetComponent<MjValueAttribute>().MjAttribute;
        //自己打出的牌  其他人需要跟进来的时候，此方法
        m.MyOutMJAction(mj, isTimeUp);        
        
        //此值为是2时打牌将已经不会再转弹起的动作
        MjState = 2;

        m.CanOutCard = false;
        m.MyWillOutMj = gameObject; //得到将要打出去的牌的值

        // Draws the tile into the discard area only when the hand count has the form 3n+2 (2, 5,
        // 8, 11 or 14; for example 14 = 3×4+2). Any other count skips drawing and leaves
        // JustOutMaJiang unchanged.
        if ((m.MyListMajiang.Count == 14) || (m.MyListMajiang.Count == 11) || (m.MyListMajiang.Count == 8) || (m.MyListMajiang.Count == 5) || (m.MyListMajiang.Count == 2))//打掉手牌中得一张牌(初始化时的手牌大小)
        {
            if (mj.Suite != 96)
            {
                m.DrawMyOutMj(mj);//要出的那张牌又画到出牌区
                m.JustOutMaJiang = mj;
            }
        }
    }

    /// <summary>
    /// If ChuPai has already destroyed the overlay, Find returns null and nothing else happens.
    /// </summary>
    private IEnumerator ZheZheDestory(float secondes)
    {
        yield return new WaitForSeconds(secondes);
        GameObject zhezhao = GameObject.Find("zhezhao_" + gameObject.transform.name);
        if (zhezhao != null)
            Destroy(zhezhao);

    }
    #endregion

}
