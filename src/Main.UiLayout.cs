/*
 * Lays out the main game screen for the current resolution. A coroutine sorts the width-to-height
 * ratio into aspect bands and moves the room info bar, room task button and content, two bonus
 * effects, the seat anchors and two player info panels to that band's fixed positions. Optional
 * objects are moved only when present. The bonus effects are moved after a 3.5 second wait if one
 * of their animations is still playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Main : GameParent
{
    #region 主UI相关UI，用于设置其位置
    /// <summary>
    /// Coroutine, so it runs through StartCoroutine; every read of Screen.width and Screen.height
    /// happens after the first 10 ms wait.
    /// </summary>
    IEnumerator ChangeRightPos()
    {
        yield return new WaitForSeconds(0.010f);
        // posA is measured from the right edge: at 1024 pixels wide it is 983 when flag1 is false
        // and 905 when it is true.
        if (!flag1)
        {
            posA = Screen.width - 41;
        }
        else
        {
            posA = Screen.width - 119;
        }

        // Only an exact width of 1024 uses the smaller offset: at 1024x768 the window top is 330,
        // at 1280x800 it is 262.
        if (Screen.width != 1024)
        {
            windowRect = new Rect(Screen.width - 286, Screen.height - 538, 233, 279);
        }
        else
        {
            windowRect = new Rect(Screen.width - 286, Screen.height - 438, 233, 279);
        }
        PublicChat.posY = Screen.height - 268;

        // Examples: 1280x1024 gives 1.25 (first band), 1024x768 gives 1.333 (4:3), 960x640 gives
        // 1.5 (3:2), 1280x800 gives 1.6 (16:10) and 1920x1080 gives 1.778 (16:9).
        float width = (float)Screen.width / Screen.height;
        Vector3 newVec = Vector3.zero;       

        Vector3 roomTaskButton = Vector3.zero;
        Vector3 roomTaskContent = Vector3.zero;
        Vector3 liujujiabei = Vector3.zero;

        // Looked up by clone name, so they are found only while such instances exist.
        GameObject obhongdian = GameObject.Find("hongdianjiabei(Clone)");
        GameObject obliuju = GameObject.Find("liujujiabei(Clone)");

        // Ratios in (1.25, 1.3] match no branch (an exact 1.6 or 1.7, as a float, lies just above the literal). All vectors below
        // then stay Vector3.zero and the seats are not moved.
        if (width <= 1.25)
        {
            // In this band and in the 3:2 band the seat anchors and LaBaTipRect are not set, so
            // they keep whatever values they had before.
            newVec = new Vector3(1.1f, 0, 0);
            Debug.Log("========================+5/4(Clone)");
            roomTaskButton = new Vector3(7.742879f, 25.7f, -36.04151f);
            // In every band roomTaskContent.x is the negative of newVec.x, e.g. -1.1 here against
            // 1.1, and 3.4 against -3.4 for 16:10.
            roomTaskContent = new Vector3(-1.1f, 0.3f, 0f);
            liujujiabei = new Vector3(-25.83018f, 21.60792f, -23.63105f);

        }
        else if (width > 1.3 && width < 1.5)
        {
            newVec = new Vector3(0, 0, 0);
            roomTaskButton = new Vector3(8.842879f, 25.39474f, -36.04151f);
            roomTaskContent = new Vector3(0f, 0f, 0f);
            liujujiabei = new Vector3(-20.14689f, 21.60792f, -23.63105f);
            PublicChat.LaBaTipRect = new Rect(28, 534, 281, 126);
            GameObject.Find("player_00").transform.localPosition = new Vector3(-5.042711f, -5.18f, 0);
            GameObject.Find("player_11").transform.localPosition = new Vector3(10.63925f, 7.741662f, 0);
            GameObject.Find("player_22").transform.localPosition = new Vector3(-5.042711f, 19.95f, 0);
            GameObject.Find("player_33").transform.localPosition = new Vector3(-22.32f, 7.741662f, 0);
            Debug.Log("========================+4/3");
        }
        else if (width >= 1.5 && width < 1.6)
        {
            newVec = new Vector3(-2.1f, 0, 0);
            Debug.Log("========================+3/2");
            roomTaskButton = new Vector3(10.942879f, 25.7f, -36.04151f);
            roomTaskContent = new Vector3(2.1f, 0.3f, 0f);
            liujujiabei = new Vector3(-25.83018f, 21.60792f, -23.63105f);

        }
        else if (width>1.6&&width<1.7)
        {           
            newVec = new Vector3(-3.4f, 0, 0);
            roomTaskButton = new Vector3(12.242879f, 25.3f, -36.04151f);
            liujujiabei = new Vector3(-23.83018f, 21.60792f, -23.63105f);
            roomTaskContent = new Vector3(3.4f,-0.1f,0);
            PublicChat.LaBaTipRect = new Rect(28, Screen.height - 236, 281, 126);

            GameObject.Find("player_00").transform.localPosition = new Vector3(-5.042711f, -5.38f, 0);
            GameObject.Find("player_11").transform.localPosition = new Vector3(14.2f, 7.741662f, 0);
            GameObject.Find("player_22").transform.localPosition = new Vector3(-5.042711f, 19.9f, 0);
            GameObject.Find("player_33").transform.localPosition = new Vector3(-26.5f, 7.741662f, 0);
           
            Debug.Log("========================+16/10");
        }
        else if (width>1.7)//16:9
        {
            newVec = new Vector3(-5.7f, 0, 0);
            roomTaskButton = new Vector3(14.5f, 25.2f, -36.04151f);
            roomTaskContent = new Vector3(5.7f, -0.2f, 0f);
            liujujiabei = new Vector3(-25.83018f, 21.60792f, -23.63105f);
            PublicChat.LaBaTipRect = new Rect(28, Screen.height - 236, 281, 126);

            GameObject.Find("player_00").transform.localPosition = new Vector3(-5.042711f, -5.38f, 0);
            GameObject.Find("player_11").transform.localPosition = new Vector3(16.5f, 7.741662f, 0);
            GameObject.Find("player_22").transform.localPosition = new Vector3(-5.042711f, 19.9f, 0);
            GameObject.Find("player_33").transform.localPosition = new Vector3(-28.9f, 7.741662f, 0);

            Debug.Log("========================+16/9");
        }

        // Only one of the two info bars is moved, chosen by GlobalClass.IsYiQuanSai.
        if (GlobalClass.IsYiQuanSai)
        {
            YiquanInfoObject.transform.position = newVec;
        }
        else
        {
            TopRoomInfo.transform.position = newVec;
       }
        if (RoomTaskInstance.Mission_Button != null)
        {
            RoomTaskInstance.Mission_Button.transform.position = roomTaskButton;
        }
        if (RoomTaskInstance.Mission_Content != null)
        {
            RoomTaskInstance.Mission_Content.transform.position = roomTaskContent;
        }
        // Both bonus effects go to the same liujujiabei point. The second one is checked only
        // after any wait for the first, so the two waits can add up to 7 seconds.
        if (obhongdian != null)
	        {
	            if (obhongdian.animation.IsPlaying("hongdiananbei")) {
                        yield return new WaitForSeconds(3.5f);
	                }
	
	            obhongdian.transform.position=liujujiabei;
	            }
	        if (obliuju!=null) {
	            if (obliuju.animation.IsPlaying("liujufanbei")) {
                                        yield return new WaitForSeconds(3.5f);
                                }
                                obliuju.transform.position=liujujiabei;
                        }        
	        // The panels are switched on only while they are placed and switched off at the end,
	        // so both are inactive afterwards whatever their state before.
	        PlayerInfoObject["information_float1"].SetActive(true);
	        PlayerInfoObject["information_float3"].SetActive(true);
	        if (width <= 1.25)
	        {
	            // In every band the two panels sit mirrored around x = -11, e.g. -1.6 and -20.4
	            // here, -0.5 and -21.5 for 4:3, and 5.2 and -27.2 for 16:9.
	            PlayerInfoObject["information_float1"].transform.position = new Vector3(-1.6f, 10.56713f, -33f);
	            PlayerInfoObject["information_float3"].transform.position = new Vector3(-20.4f, 10.56713f, -33f);
	   
	        }
	        else if (width > 1.3 && width < 1.5)
	        {
	           
	                PlayerInfoObject["information_float1"].transform.position = new Vector3(-0.5f, 10.56713f, -33f);
	                PlayerInfoObject["information_float3"].transform.position = new Vector3(-21.5f, 10.56713f, -33f);
        }
        else if (width >= 1.5 && width < 1.6)
        {
            
                PlayerInfoObject["information_float1"].transform.position = new Vector3(1.6f, 10.56713f, -33f);
                PlayerInfoObject["information_float3"].transform.position = new Vector3(-23.6f, 10.56713f, -33f);
   
        }else if (width>1.6&&width<1.7)
        {
            
                PlayerInfoObject["information_float1"].transform.position = new Vector3(2.9f, 10.56713f, -33f);
                PlayerInfoObject["information_float3"].transform.position = new Vector3(-24.9f, 10.56713f, -33f);
 
        }else if (width>1.7)
        {
            
                PlayerInfoObject["information_float1"].transform.position = new Vector3(5.2f, 10.56713f, -33f);
                PlayerInfoObject["information_float3"].transform.position = new Vector3(-27.2f, 10.56713f, -33f);
 
        }
        PlayerInfoObject["information_float1"].SetActive(false);
        PlayerInfoObject["information_float3"].SetActive(false); 
    }
 #endregion   
}
