/*
 * Runs the countdowns for the local player's turn, the claim-button panel, the wall counter and
 * the seat lights on the Main table. Each timer restarts the shared Countdowntimer on TimeCount
 * and installs an OnTimeStop delegate. When the time runs out, that delegate hides buttons, chains
 * into the discard countdown or starts TuoGuan, which picks a card in MyShouPai and calls
 * MjAction.ChuPai. Hand cards become clickable when MjAction components are attached and stop
 * being clickable when those are destroyed, while CanOutCard records whether a discard is allowed.
 * getPlayerDirection turns seat numbers 0–3 into on-screen directions, and the light, hint, badge
 * and wind code uses that direction to pick which objects to change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public partial class Main : GameParent
{
    /// <summary>
    /// Returns an empty list for null, empty or whitespace-only input. Otherwise it splits on
    /// commas and keeps only the pieces int.TryParse accepts; that call allows surrounding spaces.
    /// So "3, 7,,x,12" gives [3, 7, 12], and empty or bad pieces are dropped without error.
    /// </summary>
    private List<int> StringToIntList( string intStr )
    {
        List<int> re = new List<int>();
        if ( string.IsNullOrEmpty( intStr ) || intStr.Trim().Length <= 0 )
        {
            return re;
        }
        string[] strs = intStr.Split( new char[] { ',' } );

        foreach ( string str in strs )
        {
            if ( str.Length > 0 )
            {
                int i = 0;
                if ( int.TryParse( str, out i ) )
                {
                    re.Add( i );
                }
            }
        }
        return re;
    }

    /// <summary>
    /// Copies the first size elements in order. size must not exceed array.Length or the indexer
    /// throws; a size of zero or less gives an empty list.
    /// </summary>
    private List<int> IntArrayToList( int size, int[] array )
    {

        List<int> re = new List<int>();
        for ( int i = 0; i < size; i++ )
        {
            re.Add( array[i] );
        }
        return re;
    }

    /// <summary>
    /// Copies the first size bytes in order and keeps zeros, unlike the single-argument overload
    /// below.
    /// </summary>
    private List<byte> ByteArrayToList( int size, byte[] array )
    {

        List<byte> re = new List<byte>();
        for ( int i = 0; i < size; i++ )
        {
            re.Add( array[i] );
        }
        return re;
    }

    /// <summary>
    /// Scans the whole array and keeps only the nonzero bytes, in order, so [5, 0, 7, 0] becomes
    /// [5, 7].
    /// </summary>
    private List<byte> ByteArrayToList( byte[] array )
    {

        List<byte> re = new List<byte>();
        foreach ( byte b in array )
        {
            if ( b > 0 )
            {
                re.Add( b );
            }
        }
        return re;
    }
    /// <summary>
    /// Uses the same zero filter as ByteArrayToList and wraps each remaining byte in a new MaJiang,
    /// so [5, 0, 7] gives two objects.
    /// </summary>
    private List<MaJiang> ByteArrayToMjList( byte[] array )
    {
        List<MaJiang> re = new List<MaJiang>();
        foreach ( byte b in array )
        {
            if ( b > 0 )
            {
                re.Add( new MaJiang( b ) );
            }
        }
        return re;
    }


    /// <summary>
    /// 出牌计时器
    /// </summary>
    private void ChuPaiTimer()
    {
        // A MaJiang built from 0 makes the timeout path in TuoGuan play the rightmost hand card
        // instead of looking for a specific one.
        ChuPaiTimer( new MaJiang( 0 ) );
    }
    /// <summary>
    /// 出牌计时器
    /// </summary>
    /// <param name="outPai">是否是听牌自动出牌</param>
    private void ChuPaiTimer( MaJiang outPai )
    {
        // Only acts when OutCardIndex is this client's seat. Otherwise it returns before touching
        // anything, so a countdown already running is left as it is.
        if ( OutCardIndex != ( int )GlobalClass.CurrentPlayer.DeskIndex )
        {
            return;
        }

        // Stops the previous countdown and clears its delegate first, so a callback from an
        // earlier timer cannot fire during this turn.
        this.EnableTimer();

        //添加鼠标点击事件
        if ( !IsTingPaiIng && !IsTuoGuanIng && !CanTing )
        {
            // Attaching MjAction makes hand cards clickable. This is skipped while IsTingPaiIng,
            // IsTuoGuanIng or CanTing is set, so in those states cards get no new click handler
            // here.
            foreach ( GameObject go in MyShouPai )
            {
                if ( go.GetComponent<MjAction>() == null )
                {
                    go.AddComponent<MjAction>();
                }
            }
        }

        CanOutCard = true;
        TimeCount.GetComponent<Countdowntimer>().BeginToCount();
        // The player gets a nine-second window to discard before the timeout delegate below runs.
        TimeCount.GetComponent<Countdowntimer>().WaitTime = 9;
        //超时事件
        TimeCount.GetComponent<Countdowntimer>().OnTimeStop = delegate ()
        {
            // When time runs out, an automatic discard starts one second later with isTimeUp true.
            // A zero outPai lets TuoGuan pick the rightmost card; any other value makes it search
            // for that exact card.
            if ( outPai.ToInt() == 0 )
            {
                StartCoroutine( TuoGuan( new MaJiang( 0 ), 1,true ) );
            }
            else
            {
                StartCoroutine( TuoGuan( outPai, 1,true ) );
            }

            // Click handlers are removed at once so no manual discard can land during the
            // one-second wait. TuoGuan adds MjAction back only to the card it plays.
            foreach ( var go in MyShouPai )
            {
                if ( go.GetComponent<MjAction>() != null )
                {
                    Destroy( go.GetComponent<MjAction>() );
                }
            }
            // Clearing the delegate stops this timeout from running a second time.
            TimeCount.GetComponent<Countdowntimer>().OnTimeStop = null;
        };
    }

    /// <summary>
    /// 延时出牌计时器
    /// </summary>
    /// <param name="ouPai">是否听牌自动出牌</param>
    /// <param name="secondes"></param>
    /// <returns></returns>
    private IEnumerator DelayeChuPaiTimer( MaJiang ouPai, float secondes )
    {
        // The turn check inside ChuPaiTimer runs after the wait. If the turn has moved on by then,
        // no countdown starts.
        yield return new WaitForSeconds( secondes );

        ChuPaiTimer( ouPai );
    }
    /// <summary>
    /// 人人跑牌
    /// </summary>
    private void LanPaiTimer()
    {
        // Passing false means hand cards are not made clickable again when this window expires.
        LanPaiTimer( false );
    }

    /// <summary>
    /// Opens a five-second window that overwrites any earlier OnTimeStop. If the timer is not
    /// stopped first, the hint and all claim buttons are cleared and the win is declared
    /// automatically: through ZiMoAction with mj when isZimo is true, otherwise through
    /// HuPaiAction.
    /// </summary>
    private void ZiDongHuTimer(MaJiang mj,bool isZimo)
    {
        TimeCount.GetComponent<Countdowntimer>().BeginToCount();
        TimeCount.GetComponent<Countdowntimer>().WaitTime = 5;

        //超时事件
        TimeCount.GetComponent<Countdowntimer>().OnTimeStop = delegate ()
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
           
            if ( isZimo )
            {
                ZiMoAction( mj );
            }
            else
            {
                HuPaiAction( mj );
            }
        
            TimeCount.GetComponent<Countdowntimer>().OnTimeStop = null;
        };
    }

    /// <summary>
    /// 人人跑牌
    /// </summary>
    private void LanPaiTimer( bool isMyOutPai )
    {
        // Opens a five-second window for the claim buttons. Unlike ChuPaiTimer it has no turn
        // check; it simply restarts the shared timer and replaces its delegate.
        TimeCount.GetComponent<Countdowntimer>().BeginToCount();
        TimeCount.GetComponent<Countdowntimer>().WaitTime = 5;

        //超时事件
        TimeCount.GetComponent<Countdowntimer>().OnTimeStop = delegate ()
        {
            // When the discard in question was our own, hand cards become clickable again and
            // CanOutCard is set back to true before the checks below.
            if ( isMyOutPai )
            {
                foreach ( GameObject go in MyShouPai )
                {
                    if ( go.GetComponent<MjAction>() == null )
                    {
                        go.AddComponent<MjAction>();
                    }
                }
                this.CanOutCard = true;
            }

            DestoryHuPaiTiShi();
            SetAllButtonEnable();

            // If the player is free to act, the discard countdown starts at once. ChuPaiTimer
            // installs its own OnTimeStop, so this delegate leaves the handler alone on that path.
            if ( !IsTingPaiIng && PiaoTingIngType==-1 && CanOutCard && !IsTuoGuanIng )
            {
                ChuPaiTimer();
            }
            else
            {
                // Otherwise the handler is dropped. If it is our turn, TuoGuan plays the rightmost
                // card after half a second with isTimeUp false.
                TimeCount.GetComponent<Countdowntimer>().OnTimeStop = null;
                if ( OutCardIndex == ( int )GlobalClass.CurrentPlayer.DeskIndex )
                {
                    StartCoroutine( TuoGuan( new MaJiang( 0 ), 0.5f, false ) );
                }
            }
            // CanTing is cleared only after the branch above, so a ChuPaiTimer started there still
            // sees the old value when deciding whether to attach click handlers.
            if ( CanTing )
            {
                CanTing = false;
            }

            DestoryMoreAnGang();
            LanPaiDropAction();
        };
    }

    /// <summary>
    /// 多吃人跑牌计时器
    /// </summary>
    private void DuoChiLanPaiTimer()
    {
        // Opens a nine-second window. When it expires, the buttons are hidden, ShouPaiPaiXu(true)
        // and LanPaiDropAction run, and then the normal discard countdown starts; on our turn that
        // countdown replaces this delegate.
        TimeCount.GetComponent<Countdowntimer>().BeginToCount();
        TimeCount.GetComponent<Countdowntimer>().WaitTime = 9;

        //超时事件
        TimeCount.GetComponent<Countdowntimer>().OnTimeStop = delegate ()
        {
            SetAllButtonEnable();

            ShouPaiPaiXu( true );

            LanPaiDropAction();

            ChuPaiTimer();

            DestoryMoreAnGang();
        };
    }

    /// <summary>
    /// Stops the shared countdown and removes its callback. ChuPaiTimer and SetUpAnOtherTimer call
    /// this before starting; the other timers overwrite OnTimeStop directly.
    /// </summary>
    public void EnableTimer()
    {
        TimeCount.GetComponent<Countdowntimer>().StopToCount();
        TimeCount.GetComponent<Countdowntimer>().OnTimeStop = null;
    }
    /// <summary>
    /// 其他人出牌后计时器
    /// </summary>
    public void SetUpAnOtherTimer()
    {
        // Clears any running countdown, then makes every hand card clickable whatever the ting or
        // TuoGuan state. ChuPaiTimer then checks the turn; if it is not ours, the timer just stays
        // stopped.
        EnableTimer();

        foreach ( GameObject go in MyShouPai )
        {
            if ( go.GetComponent<MjAction>() == null )
            {
                go.AddComponent<MjAction>();
            }
        }
        ChuPaiTimer();
    }

    /// <summary>
    /// 其他人出牌后延迟计时器
    /// </summary>
    /// <param name="secondes"></param>
    /// <returns></returns>
    public IEnumerator DelayeSetUpAnOtherTimer( float secondes )
    {
        // Unlike SetUpAnOtherTimer, this delayed path attaches no MjAction itself. That is left to
        // ChuPaiTimer's own state checks after the wait.
        yield return new WaitForSeconds( secondes );

        ChuPaiTimer();
    }
    /// <summary>
    /// 设置所有 碰牌面板的按钮置为不可见
    /// </summary>
    public void SetAllButtonEnable()
    {
        SetAllButtonEnable( false );
    }

    /// <summary>
    /// 设置所有 碰牌面板的按钮置为不可见
    /// </summary>
    /// <param name="cancleButton">是否保龙取消按钮</param>
    public void SetAllButtonEnable( bool cancleButton )//isEnableCancelButton
    {
        // Hides every button in Button_LanPai. When cancleButton is true, the one named
        // "quxiao_button" is shown instead, so one call both hides the rest and reveals that
        // button.
        foreach ( GameObject go in Button_LanPai.Values )
        {
            if ( cancleButton && go.name.Equals( "quxiao_button" ) )
            {
                go.active = true;
            }
            else
            {
                go.active = false;
            }
        }
    }

    /// <summary>
    /// 设置按钮的状态
    /// </summary>
    /// <param name="buttonName1"></param>
    /// <param name="buttonName2"></param>
    /// <param name="enable"></param>
    /// <param name="seconds"></param>
    /// <returns></returns>
    private IEnumerator SetButton( string buttonName1, string buttonName2, bool enable, float seconds )
    {
        // After the delay, both buttons are shown only if enable is true and gameStatus is not
        // Ending; every other case hides them. A delayed call that lands after the game ends
        // therefore hides the buttons instead of showing them. An unknown name throws
        // KeyNotFoundException.
        yield return new WaitForSeconds( seconds );

        if ( enable && gameStatus != GameStatus.Ending )
        {
            Button_LanPai[buttonName1].active = true;
            Button_LanPai[buttonName2].active = true;
        }
        else
        {
            Button_LanPai[buttonName1].active = false;
            Button_LanPai[buttonName2].active = false;
        }
    }
    /// <summary>
    /// 设置按钮的状态
    /// </summary>
    /// <param name="buttonName1"></param>
    /// <param name="buttonName2"></param>
    /// <param name="buttonName3"></param>
    /// <param name="enable"></param>
    /// <param name="seconds"></param>
    /// <returns></returns>
    private IEnumerator SetButton( string buttonName1, string buttonName2, string buttonName3, bool enable, float seconds )
    {
        // The first two buttons go through the two-name coroutine started with zero delay. The
        // third is set here under the same enable and Ending check.
        yield return new WaitForSeconds( seconds );

        StartCoroutine( SetButton( buttonName1, buttonName2, enable, 0f ) );
        if ( enable && gameStatus != GameStatus.Ending )
        {
            Button_LanPai[buttonName3].active = true;
        }
        else
        {
            Button_LanPai[buttonName3].active = false;
        }
    }

    /// <summary>
    /// 设置按钮的状态
    /// </summary>
    private void SetButton( string buttonName1, string buttonName2, string buttonName3, bool enable )
    {
        // Calls the coroutine overload with zero delay, so callers need not start a coroutine
        // themselves.
        StartCoroutine( SetButton( buttonName1, buttonName2, buttonName3, enable, 0f ) );
    }

    /// <summary>
    /// 设置按钮的状态
    /// </summary>
    private void SetButton( string buttonName1, string buttonName2, bool enable )
    {
        StartCoroutine( SetButton( buttonName1, buttonName2, enable, 0f ) );
    }
    /// <summary>
    /// 计数器减少一格
    /// </summary>
    private void ReducePaiQiangByOne()
    {
        // The counter is decremented and redrawn before any wall object is chosen, so the
        // PaiQiangNum test below sees the new count.
        PaiQiangJiShuQi();
        List<GameObject> ReducePaiqiang;
        // Uses the current segment if it still has objects; otherwise it steps back one, with
        // segment 0 wrapping to 3. Only one step is taken, so if that segment is empty too,
        // nothing is removed.
        if ( DicPaiQaing[PaiQiangIndex].Count > 0 )
        {
            ReducePaiqiang = DicPaiQaing[PaiQiangIndex];
        }
        else if ( PaiQiangIndex == 0 )
        {
            ReducePaiqiang = DicPaiQaing[3];
            PaiQiangIndex = 3;
        }
        else
        {
            PaiQiangIndex--;
            ReducePaiqiang = DicPaiQaing[PaiQiangIndex];
        }

        if ( ReducePaiqiang.Count > 0 )
        {
            // With four or fewer left after the decrement, the first object is destroyed at once;
            // otherwise it plays the destroy clip and is removed 0.2 seconds later. Example:
            // PaiQiangNum 5 before the call becomes 4, so removal is immediate.
            if ( PaiQiangNum <= 4 )
            {
                Destroy( ReducePaiqiang[0] );
                ReducePaiqiang.Remove( ReducePaiqiang[0] );
            }
            else
            {
                StartCoroutine( DestoryPaiQiang( ReducePaiqiang[0], ReducePaiqiang, 0.2f ) );
            }
        }
    }

    /// <summary>
    /// Adds an Animation component if there is none, registers DestoryClip under "destory" and
    /// plays it. The object stays in the list until the wait ends, then it is destroyed and
    /// removed.
    /// </summary>
    private IEnumerator DestoryPaiQiang( GameObject signMj, List<GameObject> ReducePaiqiang, float secondes )
    {
        if ( signMj.GetComponent<Animation>() == null )
        {
            signMj.AddComponent<Animation>();
        }
        signMj.animation.AddClip( DestoryClip, "destory" );
        signMj.animation.Play( "destory" );

        yield return new WaitForSeconds( secondes );

        Destroy( signMj );
        ReducePaiqiang.Remove( signMj );
    }

    /// <summary>
    /// 没有补牌时，牌墙要减去的一扇
    /// </summary>
    private void ReducePaiQiangByOneBuPai()
    {
        // Works like ReducePaiQiangByOne but moves the other way: Direction advances, with 3
        // wrapping to 0, again by only one step.
        PaiQiangJiShuQi();
        List<GameObject> ReducePaiqiang;
        if ( DicPaiQaing[Direction].Count > 0 )
        {
            ReducePaiqiang = DicPaiQaing[Direction];
        }
        else if ( Direction == 3 )
        {
            ReducePaiqiang = DicPaiQaing[0];
            Direction = 0;
        }
        else
        {
            Direction++;
            ReducePaiqiang = DicPaiQaing[Direction];
        }

        // An odd GangNum removes the second-to-last object and an even one removes the last.
        // Math.Max keeps the index at 0 when only one object is left. Example: with 5 objects, odd
        // picks index 3 and even picks index 4.
        if ( GangNum % 2 == 1 )
        {
            if ( ReducePaiqiang.Count > 0 )
            {
                StartCoroutine( DestoryPaiQiang( ReducePaiqiang[Math.Max( ReducePaiqiang.Count - 2, 0 )], ReducePaiqiang, 0.2f ) );
            }

        }
        else
        {
            if ( ReducePaiqiang.Count > 0 )
            {
                StartCoroutine( DestoryPaiQiang( ReducePaiqiang[ReducePaiqiang.Count - 1], ReducePaiqiang, 0.2f ) );
            }
        }
    }

    /// <summary>
    /// 获取玩家的方向
    /// </summary>
    /// <param name="playIndex"></param>
    /// <returns></returns>
    private DeskDircetion getPlayerDirection( int playIndex )
    {

        // If the local seat is still Init, it is filled in from the desk's user list by matching
        // UserID, skipping null slots, and stored back on CurrentPlayer.
        if ( GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init )
        {
            foreach ( UserInfo user in GlobalClass.CurrenDeskInfo.UserList )
            {
                if ( user == null )
                {
                    continue;
                }

                if ( user.UserID == GlobalClass.CurrentPlayer.UserID )
                {
                    GlobalClass.CurrentPlayer.DeskIndex = user.DeskIndex;
                }
            }
        }
        // The switch below follows (playIndex − mySeat + 4) % 4: 1 is right, 2 is opposite, 3 is
        // left. Example: mySeat 2 and playIndex 0 give 2, which is 对面.
        if ( ( int )GlobalClass.CurrentPlayer.DeskIndex == playIndex )
        {
            return DeskDircetion.当前;
        }
        switch ( ( int )GlobalClass.CurrentPlayer.DeskIndex )
        {
            case 0:
                if ( playIndex == 1 )
                {
                    return DeskDircetion.右边;
                }
                else if ( playIndex == 2 )
                {
                    return DeskDircetion.对面;
                }
                else if ( playIndex == 3 )
                {
                    return DeskDircetion.左边;
                }
                break;
            case 1:
                if ( playIndex == 2 )
                {
                    return DeskDircetion.右边;
                }
                else if ( playIndex == 3 )
                {
                    return DeskDircetion.对面;
                }
                else if ( playIndex == 0 )
                {
                    return DeskDircetion.左边;
                }
                break;
            case 2:
                if ( playIndex == 3 )
                {
                    return DeskDircetion.右边;
                }
                else if ( playIndex == 0 )
                {
                    return DeskDircetion.对面;
                }
                else if ( playIndex == 1 )
                {
                    return DeskDircetion.左边;
                }
                break;
            case 3:
                if ( playIndex == 0 )
                {
                    return DeskDircetion.右边;
                }
                else if ( playIndex == 1 )
                {
                    return DeskDircetion.对面;
                }
                else if ( playIndex == 2 )
                {
                    return DeskDircetion.左边;
                }
                break;
            default:break;
        }
        // Seat values outside 0–3, or a seat still unset, fall through to 当前.
        return DeskDircetion.当前;
    }
    /// <summary>
    /// 显示剩下的牌数
    /// </summary>
    private void PaiQiangJiShuQi()
    {
        // Decrements before drawing, and below zero nothing is redrawn. jishuqi is indexed by
        // digit, so it needs entries 0–9. A one-digit count puts jishuqi[0] on the tens mesh; a
        // count of 36 draws jishuqi[3] and jishuqi[6].
        PaiQiangNum--;
        if ( PaiQiangNum < 0 )
        {
            return;
        }
        string val = PaiQiangNum.ToString();
        int geWei;
        if ( val.Length < 2 )
        {
            geWei = int.Parse( val[0].ToString() );
            ShiWei.GetComponent<MeshRenderer>().material.SetTexture( "_MainTex", jishuqi[0] );
            GeWei.GetComponent<MeshRenderer>().material.SetTexture( "_MainTex", jishuqi[geWei] );
        }
        else
        {
            geWei = int.Parse( val[1].ToString() );
            int shiWei = int.Parse( val[0].ToString() );
            ShiWei.GetComponent<MeshRenderer>().material.SetTexture( "_MainTex", jishuqi[shiWei] );
            GeWei.GetComponent<MeshRenderer>().material.SetTexture( "_MainTex", jishuqi[geWei] );
        }
    }
    /// <summary>
    /// 背景光的颜色设定
    /// </summary>
    private void LightColor( int deskIndex, bool isReady )
    {
        // Shows the panel for the seat's direction and tints it with the full shade, because
        // isRecover is false in this path. The light object is switched on only when isReady is
        // true.
        DeskDircetion dircetion = getPlayerDirection( deskIndex );
        PlayerInfo["player_" + ( int )dircetion].active = true;
        RecoverColor( deskIndex, dircetion, isReady );

        if ( isReady )
        {
            PlayerLights["lights_" + ( int )dircetion].active = true;
        }
    }

    private IEnumerator ChangeLightColor( int deskIndex, DeskDircetion direction, float seconds )
    {
        // After the wait, the flashing Animation is removed from the previous discarder's panel
        // and all other seats are dimmed. The given direction then gets its seat's full colour and
        // flashing clip.
        yield return new WaitForSeconds( seconds );

        DeskDircetion lastDirection = getPlayerDirection( LastOutPlayerDeskIndex );

        if ( PlayerInfo["player_" + ( int )lastDirection].GetComponent<Animation>() != null )
        {
            Destroy( PlayerInfo["player_" + ( int )lastDirection].GetComponent<Animation>() );
        }

        RecoverColor( direction );

        if ( PlayerInfo["player_" + ( int )direction].GetComponent<Animation>() == null )
        {
            PlayerInfo["player_" + ( int )direction].AddComponent<Animation>();
        }

        // Colour and clip are chosen by seat number, not screen direction: 0 is red, 1 yellow, 2
        // blue and 3 green, matching the table in RecoverColor. Any other seat value changes
        // nothing further.
        switch ( deskIndex )
        {
            case 0:
                PlayerLights["lights_" + ( int )direction].GetComponent<MeshRenderer>().material.color = new Color( 1, 0, 0 );
                PlayerInfo["player_" + ( int )direction].animation.AddClip( ShanShuoClips[0], "RedShanShuo" );
                PlayerInfo["player_" + ( int )direction].animation.Play( "RedShanShuo" );
                break;
            case 1:
                PlayerLights["lights_" + ( int )direction].GetComponent<MeshRenderer>().material.color = new Color( 1, 1, 0 );
                PlayerInfo["player_" + ( int )direction].animation.AddClip( ShanShuoClips[1], "YellowShanShuo" );
                PlayerInfo["player_" + ( int )direction].animation.Play( "YellowShanShuo" );
                break;
            case 2:
                PlayerLights["lights_" + ( int )direction].GetComponent<MeshRenderer>().material.color = new Color( 0, 90f / 255f, 1 );
                PlayerInfo["player_" + ( int )direction].animation.AddClip( ShanShuoClips[2], "BlueShanShuo" );
                PlayerInfo["player_" + ( int )direction].animation.Play( "BlueShanShuo" );
                break;
            case 3:
                PlayerLights["lights_" + ( int )direction].GetComponent<MeshRenderer>().material.color = new Color( 0, 1, 0 );
                PlayerInfo["player_" + ( int )direction].animation.AddClip( ShanShuoClips[3], "GreenShanShuo" );
                PlayerInfo["player_" + ( int )direction].animation.Play( "GreenShanShuo" );
                break;
            default:
                break;
        }
    }

    private void ChangeLightColor( int deskIndex, DeskDircetion direction )
    {
        StartCoroutine( ChangeLightColor( deskIndex, direction, 0 ) );
    }

    private void RecoverColor( int deskIndex, DeskDircetion direction, bool isReady )
    {
        RecoverColor( deskIndex, direction, isReady, false );
    }

    /// <summary>
    /// Dims every seat except the one shown at direction by calling the full overload with isReady
    /// and isRecover both true.
    /// </summary>
    private void RecoverColor( DeskDircetion direction)
    {

        for (int i = 0; i < 4; i++)
        {
            DeskDircetion ds = getPlayerDirection( i );
            if (ds == direction) { continue; }
            RecoverColor( i,ds, true,true );
        }

    }

    /// <summary>
    /// 背景光的颜色设定
    /// </summary>
    private void RecoverColor( int deskIndex, DeskDircetion direction, bool isReady, bool isRecover )
    {
        // For each seat number, the light is changed only when isReady is true: the dark shade if
        // isRecover is set, the full shade otherwise. The panel's GUITexture always gets that
        // seat's half-strength tint at alpha 0.5. Seats outside 0–3 change nothing.
        switch ( deskIndex )
        {
            case 0:
                if ( isReady )
                {
                    if ( isRecover )
                    {
                        PlayerLights["lights_" + ( int )direction].GetComponent<MeshRenderer>().material.color = new Color( 64f / 255f, 7f / 255f, 7f / 255f );
                    }
                    else
                    {
                        PlayerLights["lights_" + ( int )direction].GetComponent<MeshRenderer>().material.color = new Color( 1, 0, 0 );
                    }
                }
                PlayerInfo["player_" + ( int )direction].GetComponent<GUITexture>().color = new Color( 0.5f, 0, 0, 0.5f );
                break;
            case 1:
                if ( isReady )
                {
                    if ( isRecover )
                    {
                        PlayerLights["lights_" + ( int )direction].GetComponent<MeshRenderer>().material.color = new Color( 80f / 255f, 80f / 255f, 0 );
                    }
                    else
                    {
                        PlayerLights["lights_" + ( int )direction].GetComponent<MeshRenderer>().material.color = new Color( 1, 1, 0 );
                    }
                }
                PlayerInfo["player_" + ( int )direction].GetComponent<GUITexture>().color = new Color( 0.5f, 0.5f, 0f, 0.5f );
                break;
            case 2:
                if ( isReady )
                {
                    if ( isRecover )
                    {
                        PlayerLights["lights_" + ( int )direction].GetComponent<MeshRenderer>().material.color = new Color( 0, 25f / 255f, 88f / 255f );
                    }
                    else
                    {
                        PlayerLights["lights_" + ( int )direction].GetComponent<MeshRenderer>().material.color = new Color( 0, 90f / 255f, 1 );
                    }
                }
                PlayerInfo["player_" + ( int )direction].GetComponent<GUITexture>().color = new Color( 0, 0, 0.5f, 0.5f );
                break;
            case 3:
                if ( isReady )
                {
                    if ( isRecover )
                    {
                        PlayerLights["lights_" + ( int )direction].GetComponent<MeshRenderer>().material.color = new Color( 0, 54f / 255f, 19f / 255f );
                    }
                    else
                    {
                        PlayerLights["lights_" + ( int )direction].GetComponent<MeshRenderer>().material.color = new Color( 0, 1, 0 );
                    }
                }
                PlayerInfo["player_" + ( int )direction].GetComponent<GUITexture>().color = new Color( 0, 0.5f, 0, 0.5f );
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 流局的提示
    /// </summary>
    private void LiuJuTiShi()
    {
        // The "liuju" hint is shown with all its children and hidden again after 4.5 seconds.
        LanPaiTiShi["liuju"].SetActiveRecursively( true );
        StartCoroutine( SetLanPaiTiShiFalse( "liuju", 4.5f ) );
    }
    /// <summary>
    /// 人人跑的提示
    /// </summary>
    /// <param name="lanpainame">碰牌操作提示</param>
    /// <param name="direction">哪家</param>
    /// <returns></returns>
    private IEnumerator LanPaiTishiFlash( string lanpainame, DeskDircetion direction )
    {
        // After 0.4 seconds, shows the named hint at a fixed spot for the direction: below, right
        // of, above or left of centre. It is hidden one second later.
        yield return new WaitForSeconds( 0.4f );

        LanPaiTiShi[lanpainame].SetActiveRecursively( true );

        switch ( direction )
        {
            case DeskDircetion.当前:
                LanPaiTiShi[lanpainame].transform.position = new Vector3( 0, -7, 0 );
                break;
            case DeskDircetion.右边:
                LanPaiTiShi[lanpainame].transform.position = new Vector3( 9, 0, 0 );
                break;
            case DeskDircetion.对面:
                LanPaiTiShi[lanpainame].transform.position = new Vector3( 0, 7, 0 );
                break;
            case DeskDircetion.左边:
                LanPaiTiShi[lanpainame].transform.position = new Vector3( -9, 0, 0 );
                break;
            default:
                break;
        }
        StartCoroutine( SetLanPaiTiShiFalse( lanpainame, 1f ) );
    }


    /// <summary>
    /// 设置提示动画
    /// </summary>
    /// <param name="lanpainame"></param>
    /// <param name="seconds"></param>
    /// <returns></returns>
    private IEnumerator SetLanPaiTiShiFalse( string lanpainame, float seconds )
    {
        yield return new WaitForSeconds( seconds );

        LanPaiTiShi[lanpainame].SetActiveRecursively( false );
    }
    /// <summary>
    /// 碰牌的效果
    /// </summary>
    /// <param name="blockType">碰牌的方向</param>
    private void LanPaiAnimation( int blockType )
    {
        StartCoroutine( LanPaiAnimation( blockType, Vector3.zero, 0.6f ) );
    }

    /// <summary>
    /// 碰牌的效果
    /// </summary>
    /// <param name="blockType"></param>
    /// <returns></returns>
    private IEnumerator LanPaiAnimation( int blockType, Vector3 pos, float seconds )
    {
        yield return new WaitForSeconds( seconds );

        // A zero position means none was given. Anything with a squared length of 0.001 or less,
        // so within about 0.03 of the origin, is replaced by the position of the object named
        // LastPlayerOutMjName.
        if ( ( pos - Vector3.zero ).sqrMagnitude <= 0.001f )
        {
            pos = GameObject.Find( LastPlayerOutMjName ).transform.position;
        }

        // Block types not listed play nothing. qingYiSe calls HuPaihintAni directly, while the
        // other types run as coroutines.
        switch ( blockType )
        {
            case ( int )MJBlockType.qingYiSe://清一色
                HuPaihintAni( pos.x, pos.y, pos.z );
                break;
            case ( int )MJBlockType.peng://碰
                StartCoroutine( PengAni( pos.x, pos.y, pos.z, 0.3f ) );
                break;
            case ( int )MJBlockType.gang://杠
                StartCoroutine( GangPaiani( pos.x, pos.y, pos.z ) );
                break;
            case ( int )MJBlockType.ziMo:
                StartCoroutine( ZimoAni( pos.x, pos.y, pos.z ) );
                break;
            case ( int )MJBlockType.dianPao:// 点跑,
                StartCoroutine( DianPaoAniA( pos.x, pos.y, pos.z ) );
                break;
            case ( int )MJBlockType.dianPaoQiangGangHu://点跑 抢杠胡
                StartCoroutine( DianPaoAniB( pos.x, pos.y, pos.z ) );
                break;
            case ( int )MJBlockType.dianPaodianGang://点跑　点杠
                StartCoroutine( DianPaoAniC( pos.x, pos.y, pos.z ) );
                break;
            case ( int )MJBlockType.dianPaopeng://点跑碰
                StartCoroutine( DianPaoAniD( pos.x, pos.y, pos.z ) );
                break;
            case ( int )MJBlockType.dianPaoan:
                StartCoroutine( DianPaoAniE( pos.x, pos.y, pos.z ) );
                break;
            case ( int )MJBlockType.dianPaoqinyiseHu:
                StartCoroutine( DianPaoAniF( pos.x, pos.y, pos.z ) );
                break;
            default: break;
        }
    }

    /// <summary>
    /// 胡牌后 在桌面上出现 听牌色子，用来标示胡牌后剩余的听牌数
    /// </summary>
    /// <param name="direction"></param>
    /// <param name="seconds"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    private IEnumerator MianPianAnimation( DeskDircetion direction, float seconds, int type )
    {
        // A type of −1 exits before the wait, so nothing is spawned.
        if ( type == -1 )
        {
            yield break;
        }

        yield return new WaitForSeconds( seconds );

        Vector3 pos = Vector3.zero;
        Quaternion rot = Quaternion.identity;
        Debug.Log( "==听牌后出现在桌面的听牌提示===type===" + type );
        // Position and facing depend on the direction. An unlisted direction leaves the object at
        // the origin with no rotation.
        switch ( direction )
        {
            case DeskDircetion.当前:
                pos = new Vector3( -11.034f, 0.3030396f, -15.76573f );
                rot.eulerAngles = new Vector3( 0, 180, 0 );
                break;
            case DeskDircetion.右边:
                pos = new Vector3( 15.24951f, 0.3030396f, -12.48108f );
                rot.eulerAngles = new Vector3( 0, 90, 0 );
                break;
            case DeskDircetion.对面:
                pos = new Vector3( 12.68995f, 0.3030396f, 15.76649f );
                rot.eulerAngles = new Vector3( 0, 0, 0 );
                break;
            case DeskDircetion.左边:
                pos = new Vector3( -15.71518f, 0.3030396f, 12.57188f );
                rot.eulerAngles = new Vector3( 0, 270, 0 );
                break;
            default:
                break;
        }

        // The new object is added to YeSeObject. Types 0–4 get their own instantiated copy of an
        // AssetsLoader material; any other type keeps the prefab's material.
        GameObject ob = ( GameObject )Instantiate( AssetsLoader.MaJiangRes.prefab["hupaimianpian"], pos, rot );

        YeSeObject.Add( ob );

        switch ( type )
        {
            case 0:
                ob.renderer.material = ( Material )Instantiate( AssetsLoader.MaJiangRes.materials["hupaimianpianqingyise"] );
                break;
            case 1:
                ob.renderer.material = ( Material )Instantiate( AssetsLoader.MaJiangRes.materials["hupaimianpianhunyise"] );
                break;
            case 2:
                ob.renderer.material = ( Material )Instantiate( AssetsLoader.MaJiangRes.materials["hupaimianpianpiao"] );
                break;
            case 3:
                Material qysp = ( Material )Instantiate( AssetsLoader.MaJiangRes.materials["hupaimianpianqingyisepiao"] );
                ob.renderer.material = qysp;
                break;
            case 4:
                ob.renderer.material = ( Material )Instantiate( AssetsLoader.MaJiangRes.materials["hupaimianpianhunyisepiao"] );
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 托管出牌
    /// </summary>
    /// <param name="mj">托管出的牌</param>
    /// <param name="seconds">时间</param>
    /// <param name="isTimeUp">是否为超时托管,托管触发自动出牌时为 ture 听牌为 false svaeTime</param>
    /// <returns></returns>
    private IEnumerator TuoGuan( MaJiang mj, float seconds, bool isTimeUp )
    {
        yield return new WaitForSeconds( seconds );

        //听牌自动出牌时，出牌是 000 牌
        GameObject LastMj = null;
        // A zero card picks the hand object with the largest x position. Any other card picks the
        // last hand object whose MjAttribute equals mj.
        if ( mj.ToInt() == 0 )
        {
            float maxPosX = MyShouPai.Max( item => item.transform.position.x );

            LastMj = MyShouPai.Find( item => item.transform.position.x == maxPosX );
        }
        else
        {
            LastMj = MyShouPai.FindLast( item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals( mj ) );
        }
        // MjAction is attached if it is missing, because the timeout in ChuPaiTimer removes it
        // from every card. ChuPai is then called with isTimeUp.
        if ( LastMj.GetComponent<MjAction>() == null )
        {
            LastMj.AddComponent<MjAction>();
        }
        MjAction ac = LastMj.GetComponent<MjAction>();
        //计时器超时出牌
        ac.ChuPai( isTimeUp );
    }

    #region 方向与东南西北

    /// <summary>
    /// 获取 我的 方向
    /// </summary>
    /// <param name="direction"></param>
    private void DongNanXiBei( DeskDircetion direction )
    {
        // The seat shown at direction becomes east, and south, west and north follow through the
        // next seats in the order current, right, opposite, left, wrapping around. Example: 对面
        // makes the opposite seat east, left south, the current player west and right north.
        // Btn_Feng_0141 and feng_0 always hold the current player's wind, then 0143/feng_1 right,
        // 0145/feng_2 opposite and 0147/feng_3 left.
        switch ( direction )
        {
            case DeskDircetion.当前:
                GlobalClass.CurrentPlayer.Eswn = ESWN.east;
                RightPlayer.Eswn = ESWN.south;
                DmPlayer.Eswn = ESWN.west;
                LeftPlayer.Eswn = ESWN.north;

                Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng["east"];
                PlayerInfo["feng_0"].renderer.material.mainTexture = Texture_Feng["east_ui"];

                Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng["south"];
                PlayerInfo["feng_1"].renderer.material.mainTexture = Texture_Feng["south_ui"];

                Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng["west"];
                PlayerInfo["feng_2"].renderer.material.mainTexture = Texture_Feng["west_ui"];

                Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng["north"];
                PlayerInfo["feng_3"].renderer.material.mainTexture = Texture_Feng["north_ui"];

                break;
            case DeskDircetion.右边:
                GlobalClass.CurrentPlayer.Eswn = ESWN.north;
                RightPlayer.Eswn = ESWN.east;
                DmPlayer.Eswn = ESWN.south;
                LeftPlayer.Eswn = ESWN.west;

                Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng["north"];
                PlayerInfo["feng_0"].renderer.material.mainTexture = Texture_Feng["north_ui"];

                Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng["east"];
                PlayerInfo["feng_1"].renderer.material.mainTexture = Texture_Feng["east_ui"];

                Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng["south"];
                PlayerInfo["feng_2"].renderer.material.mainTexture = Texture_Feng["south_ui"];

                Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng["west"];
                PlayerInfo["feng_3"].renderer.material.mainTexture = Texture_Feng["west_ui"];
                break;
            case DeskDircetion.对面:
                GlobalClass.CurrentPlayer.Eswn = ESWN.west;
                RightPlayer.Eswn = ESWN.north;
                DmPlayer.Eswn = ESWN.east;
                LeftPlayer.Eswn = ESWN.south;

                Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng["west"];
                PlayerInfo["feng_0"].renderer.material.mainTexture = Texture_Feng["west_ui"];

                Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng["north"];
                PlayerInfo["feng_1"].renderer.material.mainTexture = Texture_Feng["north_ui"];

                Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng["east"];
                PlayerInfo["feng_2"].renderer.material.mainTexture = Texture_Feng["east_ui"];

                Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng["south"];
                PlayerInfo["feng_3"].renderer.material.mainTexture = Texture_Feng["south_ui"];
                break;
            case DeskDircetion.左边:
                GlobalClass.CurrentPlayer.Eswn = ESWN.south;
                RightPlayer.Eswn = ESWN.west;
                DmPlayer.Eswn = ESWN.north;
                LeftPlayer.Eswn = ESWN.east;

                Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng["south"];
                PlayerInfo["feng_0"].renderer.material.mainTexture = Texture_Feng["south_ui"];

                Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng["west"];
                PlayerInfo["feng_1"].renderer.material.mainTexture = Texture_Feng["west_ui"];

                Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng["north"];
                PlayerInfo["feng_2"].renderer.material.mainTexture = Texture_Feng["north_ui"];

                Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng["east"];
                PlayerInfo["feng_3"].renderer.material.mainTexture = Texture_Feng["east_ui"];
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 设置听牌UI opemodel==0  不显示蓝头像
    /// </summary>
    /// <param name="direction"></param>
    private void SetPlayerTing( DeskDircetion direction )
    {
        SetPlayerTing( direction, true, -1 );
    }
    #endregion
}
