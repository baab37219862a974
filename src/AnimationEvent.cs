/*
 * Receives animation-clip events by method name and forwards most of them to the Main component on
 * the main camera, passing a seat code (1, 2 or 3, as the doc comments define) where one is taken.
 * A few events act here directly: they brighten the settlement overlay, move the self-draw cameras
 * back, spawn and remove the crack effect, and fade the CameraEffect quad. MainHand is set in
 * Start, so these events only work once Start has run on this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动画事件
/// </summary>
public class AnimationEvent : MonoBehaviour {

    // 主摄像机上的Main，内有处理牌数据的逻辑
	Main MainHand;		

	/// <summary>
	/// Caches Main once for every forwarding event below; ChangeAlpha looks Main up again instead.
	/// </summary>
	void Start () {
		MainHand = Camera.mainCamera.GetComponent<Main>();
	
	}
	
	/// <summary>
	/// 挂牌的声音
	/// </summary>
	/// <param name="type">1：自己挂牌；2：对家挂牌；3：左右挂牌</param>
	void GuaShangMaJiang(int type){
		MainHand.GuaPaiEvent(type);
	}
	
	/// <summary>
	/// 出的声音
	/// </summary>
	/// <param name="type">1：自己的；2对家的；3：左右的</param>
	void XieZaiMaJiang(int type){
		MainHand.XiaPaiEvent(type);
	}
	
	/// <summary>
	/// 挂
	/// </summary>
	/// <param name="type">1：自己的; 2：对家的；3：左右的</param>
	void InsertGuaMj(int type){
	
		MainHand.GuaMj(type);
	}
	/// <summary>
	/// 卸下
	/// </summary>
	/// <param name="type">1：自己的;2：对家的；3：左右的</param>
	void InsertXieZaiMj(int type){
	
		MainHand.XieZai(type);
	}
		
	/// <summary>
	/// 移牌
	/// </summary>
	/// <param name="type">1：自己的；2：对家的；3：左右的</param>
	void InsertMoveMj(int type){
		MainHand.MoveEnd(type);
	}

	/// <summary>
	/// 开始移牌
	/// </summary>
	/// <param name="type">1：自己的；2：对家的；3：左右的</param>
	void InsertStartMove(int type){
		// Only codes 1 to 3 set a move flag, and any other value leaves all three unchanged. This
		// method only ever sets the flags to true.
		switch(type){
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

	/// <summary>
	/// 出牌时的卸牌
	/// </summary>
	void PutOutXieZia(){
		MainHand.OutMjXieZai();
	}
	
	/// <summary>
	/// 播放出牌声音
	/// </summary>
	void PutOutMusic(){
		MainHand.OutMjMusic();
	}
	


	
	void RighbodyFalse(){
	}
	/// <summary>
	/// 自摸时的吐烟圈
	/// </summary>
	void Smoke()
	{
		MainHand.Smoking();
	}

	/// <summary>
	/// 自摸时上家的卸牌
	/// </summary>
	void ZiMoXieZai()
	{
		MainHand.ZMXieZai();
	}

	/// <summary>
	/// 自摸时的冒烟
	/// </summary>
	void ZiMoMaoYan()
	{
		MainHand.ZMMaoYan();
	}
	
	/// <summary>
	/// 拦牌时对家的挂牌
	/// </summary>
	void LanPaiGuaPai()
	{
		MainHand.LanPaiGuaZai();		
	}
	
	/// <summary>
	/// 拦牌时对家的卸牌
	/// </summary>
	void LanPaiXieZai()
	{
		MainHand.LanPaiXieZai();		
	
	}

	/// <summary>
	/// 播放结算框的动画
	/// </summary>
	void PlayBrightAni()
	{
		Common.Log("success to play gradient_brighten animation!");
		
		// The overlay is activated and reset to partly transparent black before the clip starts,
		// so each play begins from the same colour.
		MainHand.JieSuanKuang["pingmuzhezhao"].active = true;
		MainHand.JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0.0f,0.0f,0.0f,0.6509f);
		MainHand.JieSuanKuang["pingmuzhezhao"].animation.Play("gradient_brighten");
	}
	
	/// <summary>
	/// 自摸时，将牌镜头拉回
	/// </summary>
	void GoBack()
	{
		GameObject.Find("Camera_zimo02(Clone)").transform.position =  new Vector3(0.0f,0.0f,0.0f);
	}
	
	/// <summary>
	/// 自摸时，将牌镜头拉回
	/// </summary>
	void GoBack13()
	{
		try
		{
			// GameObject.Find returns null when no such clone exists, and the .transform access
			// then throws; here the exception is caught and logged, unlike in GoBack.
			GameObject.Find("Camera_zimo13(Clone)").transform.position =  new Vector3(0.0f,8f,6.2f);
		}
		catch(Exception e)
		{
			Debug.Log("=GoBack13==Exception ex==GoBack13=Exception ex==="+e);
		}
	}

	void LieHen()
	{
		// The clone is not stored; DESLieHen removes it later by looking up an object named
		// MJLieHen(Clone).
		GameObject lieHen = (GameObject)(GameObject.Instantiate(AssetsLoader.MaJiangRes.spare1["MJLieHen"] as GameObject));
		
	}

	void DESLieHen()
	{
		// Find returns a single match, so each call removes at most one such object.
		Destroy(GameObject.Find("MJLieHen(Clone)"));
	}
	
	/// <summary>
	/// 播放胡牌时的particle效果
	/// </summary>
	void PlayEvenAni()
	{
		// Zimobright is cleared after the fade starts, so a later call takes the else branch and
		// hides the overlay instead.
		if(MainHand.Zimobright)
		{
			Common.Log("texiao0 + MainHand.ZimoInt animation Play!");
			CameraEffect ce =GameObject.Find("TexiaoCamera").GetComponent<CameraEffect>();
			StartCoroutine(ChangeAlpha(ce.mat,ce));
			MainHand.Zimobright = false;
		}
		else
		{
			MainHand.JieSuanKuang["pingmuzhezhao"].gameObject.active = false;
		}
	}
	
	void DisableRenderTexture()
	{
		Common.Log("MainHand.ZiMoTeXiaoCamera[texiao0 + MainHand.ZimoInt].gameObject.active = false;");
	}
	
	
	void WinCardPush()
	{
		MainHand.CardPushGuaZai();
	}

	
	IEnumerator ChangeAlpha(Material mr,CameraEffect ce)
	{
		// Lowers alpha by 0.05 about every 0.01 s, so a material starting at alpha 1 fades in
		// roughly 20 steps. The loop ends once alpha is no longer above zero.
		while(mr.color.a > 0 ){
			yield return new WaitForSeconds(0.01f);
            mr.color = new Color(mr.color.r,mr.color.g,mr.color.b,mr.color.a - 0.05f);
		}
		
		// With None set, CameraEffect.OnPostRender stops drawing a quad, and the winner info is
		// then shown for Main's ZimoInt.
		ce.WinDir = CameraEffect.WinDirection.None;
		Main m = Camera.mainCamera.GetComponent<Main>();
		
		m.ShowOrHideInfo(m.ZimoInt,true);

	}
	
	
    /// <summary>
    /// 扣听时的挂牌
    /// </summary>
	void KouTingBackCardEvent()
	{
		MainHand.KouTingGuaZai();
	}

	/// <summary>
	/// 扣听时出的牌
	/// </summary>
	void KouTingXieZaiEvent()
	{
		MainHand.KouTingXieZai();
	}

	/// <summary>
	/// 杠牌后的卸牌
	/// </summary>
	void JianGangXieZaiEvent()
	{
		MainHand.JianGangXieZai();
	}

}
