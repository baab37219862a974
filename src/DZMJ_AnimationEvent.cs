/*
 * Receives animation events by method name and passes each one to the Dzmj_Main component on the
 * main camera, which owns the state of the mahjong table. Start caches that component in MainHand,
 * so no event may fire before Start has run. Most handlers pass their int argument straight
 * through. A few set Dzmj_Main flags directly, or drive the self-draw mask and camera fade here.
 */
using System.Collections;
using UnityEngine;

public class DZMJ_AnimationEvent : MonoBehaviour
{

    #region  Data

    /// <summary>
    /// Set once in Start and used by every handler, so the handlers rely on a Dzmj_Main being on
    /// the main camera.
    /// </summary>
    private Dzmj_Main MainHand;

    #endregion
    
    #region  Protected Method

    private void Start()
    {
        MainHand = Camera.mainCamera.GetComponent<Dzmj_Main>();
    }
	// 挂牌给麻将
    private void GuaShangMaJiang(int type)
    {
        MainHand.GuaPaiEvent(type);
    }
	//卸载麻将
    private void XieZaiMaJiang(int type)
    {
        MainHand.XiaPaiEvent(type);
    }

	// 挂牌动画，时间
    private void InsertGuaMj(int type)
    {
        MainHand.GuaMj(type);
    }
    // 卸牌动画 麻将摆放
	void InsertXieZaiMj(int type)
    {
        MainHand.XieZai(type);
    }
	//麻将移动动画
    private void InsertMoveMj(int type)
    {
        MainHand.MoveEnd(type);
    }
	//麻将移动开始动画
    private void InsertStartMove(int type)
    {
        // Maps the event argument to the hand that starts moving: 1 is the right hand, 2 the Dm
        // hand and 3 the left hand. Any other value changes nothing.
        switch (type)
        {
            case 1:
                MainHand.IsMoveRightShouPai = true;
                break;
            case 2:
                MainHand.IsMoveDmShouPai = true;
                break;
            case 3:
                MainHand.IsMoveLeftShouPai = true;
                break;
        }
    }

	//输出开始卸载动画函数
    private void PutOutXieZia()
    {
        MainHand.OutMjXieZai();
    }
    
    //游戏结束播放脱牌音效
    private void PutOutMusic()
    {
        MainHand.OutMjMusic();
    }

    private void RighbodyFalse()
    {
    
    }
    //冒烟动画
    private void Smoke()
    {
        MainHand.Smoking();
    }
	//自摸动画卸载动画
    private void ZiMoXieZai()
    {
        MainHand.ZMXieZai();
    }
	//自摸冒烟动画
    private void ZiMoMaoYan()
    {
        MainHand.ZMMaoYan();
    }

    //结算界面显示卸载动画
    private void LanPaiGuaPai()
    {
        MainHand.LanPaiGuaZai();
    }

    //结算界面显示蒙版动画
    private void LanPaiXieZai()
    {
        MainHand.LanPaiXieZai();
    }

    //自摸光圈动画
    private void PlayBrightAni()
    {

		Common.Log ("success to play gradient_brighten animation!");
        // Turns the screen mask on at about 65% black (alpha 0.6509) before the brighten clip
        // plays on it.
        MainHand.JieSuanKuang["pingmuzhezhao"].active = true;
        MainHand.JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0.6509f);
        MainHand.JieSuanKuang["pingmuzhezhao"].animation.Play("gradient_brighten");
    }
	//播放自摸卸载动画，取消蒙版
    private void PlayEvenAni()
    {
        // Zimobright picks the path. When it is set, the camera effect fades out and the flag is
        // cleared, so the next event takes the else branch, which only hides the mask.
        if (MainHand.Zimobright)
        {
			Common.Log("texiao0 + MainHand.ZimoInt animation Play!");

            CameraEffect ce = GameObject.Find("TexiaoCamera").GetComponent<CameraEffect>();
			
            StartCoroutine(ChangeAlpha(ce.mat, ce));
			
            MainHand.Zimobright = false;
        }
        else
        {
			MainHand.JieSuanKuang ["pingmuzhezhao"].gameObject.active = false;
        }
    }

    private void DisableRenderTexture() {

		Common.Log ("MainHand.ZiMoTeXiaoCamera[texiao0 + MainHand.ZimoInt].gameObject.active = false;");
    }

    //出牌胡卸载动画

    private void WinCardPush()
    { 
        MainHand.CardPushGuaZai();
    }

    /// <summary>
    /// Lowers alpha by 0.05 about every 0.01 s until it is zero or below. From 1.0 that takes about
    /// 20 steps and at least 0.2 s, since each wait lasts at least one frame. Only after the fade
    /// ends is the win direction reset and the info for ZimoInt shown again.
    /// </summary>
    private IEnumerator ChangeAlpha(Material mr, CameraEffect ce)
    {
        while (mr.color.a > 0)
        {
            yield return new WaitForSeconds(0.01f);
            mr.color = new Color(mr.color.r, mr.color.g, mr.color.b, mr.color.a - 0.05f);
        }
        ce.WinDir = CameraEffect.WinDirection.None;
        Dzmj_Main m = Camera.mainCamera.GetComponent<Dzmj_Main>();
        m.ShowOrHideInfo(m.ZimoInt, true);        
    }
     
    //括听胡卸载动画
    private void KouTingBackCardEvent()
    {
        MainHand.KouTingGuaZai();
    }
    
    //括听卸载动画
    private void KouTingXieZaiEvent()
    {
        MainHand.KouTingXieZai();
    }

    //尖杠卸载动画
    private void JianGangXieZaiEvent()
    {
        MainHand.JianGangXieZai();
    }

    //出花牌卸载动画
    private void OutHuaPaiXieZai()
    {
        MainHand.OutHuaPaiXieZai();
    }
    
    #endregion

}
