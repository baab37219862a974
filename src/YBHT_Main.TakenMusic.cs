/*
 * Turns one TAKEN_MUSIC packet into voice lines and, for some events, an extra effect sound. The
 * raw bytes are parsed into YBHTDataClass.TAKEN_MUSIC, and the desk index picks either the
 * own-player or the OPP_ key family. Each event flag then runs a block of the same shape. The
 * block builds a key from a prefix, a truncated random index and an optional _labi suffix, stores
 * the looked-up clip on the AudioSource of Sound, and then either starts it or passes it to the
 * delaysound coroutine. setHuaTusound and isOpenSound are read but never written here, so they
 * hold whatever the rest of the class last stored. All blocks share one AudioSource, which is why
 * their order matters.
 */
using System;
using UnityEngine;
using Math = System.Math;
using Random = System.Random;

public partial class YBHT_Main : GameParent
{
    /// <summary>
    /// 播放声音
    /// 三光 四光 五光 育三光 吃短 红短 草短 播放清扫声 双开
    /// </summary>
    public void TAKEN_MUSIC(object messag)
    {
        // Handles one TAKEN_MUSIC packet. Each flag that equals exactly 1 picks a voice line, and
        // the own-player branch also fires an effect sound for a few events. The flags are checked
        // in a fixed order and all share the one AudioSource on Sound. When several flags arrive
        // together, each later block overwrites the clip that an earlier block assigned.
        // setHuaTusound selects the voice set: 0 uses the plain keys, 1 the "_labi" keys, and 2 a
        // null clip. Any other value assigns nothing, so the previous clip stays on the source and
        // may be replayed.
        Debug.Log("==声音标志=====声音标志=====声音标志===声音标志=======声音标志===声音标志=声音标志==");


        // messag must be a byte[]; any other runtime type throws InvalidCastException here, before
        // anything plays.
        YBHTDataClass.TAKEN_MUSIC recvdata = DataParse.AnalysisData<YBHTDataClass.TAKEN_MUSIC>((byte[])messag);
       
        // Logs every field of each packet, so the flags that actually arrived can be matched
        // against the lines that played.
        Debug.Log("=声音标志=playindex=" + recvdata.playindex + "=sanguang=" + recvdata.sanguang + "=siguang=" + recvdata.siguang
                    + "=wuguang=" + recvdata.wuguang + "=yusanguang=" + recvdata.yusanguang + "=getbonus=" + recvdata.getbonus + "=missioncomplete=" + recvdata.missioncomplete
                    + "=getmissioncard=" + recvdata.getmissioncard + "=hongdan=" + recvdata.hongdan + "=caodan=" + recvdata.caodan + "=qingdan=" + recvdata.qingdan
                    + "=qingpan=" + recvdata.qingpan + "=shuangkai=" + recvdata.shuangkai + "=bird=" + recvdata.bird + "=mingzhong=" + recvdata.mingzhong + "=mingzhongtwice=" + recvdata.mingzhongtwice
                    + "=mengda=" + recvdata.mengda + "=takemypuck=" + recvdata.takemypuck + "=chizhuangqiang=" + recvdata.chizhuangqiang
                    );

        // DeskIndex is narrowed to a byte before the comparison, so only its low 8 bits count; for
        // example 257 compares as 1. A match takes the own-player keys, and anything else takes
        // the OPP_ keys.
        if ((byte)(int)GlobalClass.CurrentPlayer.DeskIndex == recvdata.playindex)
        {
            // Every flag test compares with exactly 1, so 0, 2 or any other value leaves that
            // event silent. The tests are independent ifs rather than a chain, so one packet can
            // trigger several events. For example, sanguang and wuguang both at 1 run this block
            // and then the wuguang block against the same AudioSource.
            if (recvdata.sanguang == 1)
            {    
                // Each Sound.GetComponent<AudioSource>() call repeats the component lookup on the
                // Sound object, so every assignment, test and Play() in this method works on that
                // one source. Value 0 selects the plain key family, and value 1 appends _labi
                // after the index under the same prefix.
                if (setHuaTusound == 0)
                {
                    // The (int) cast truncates the float from Range(0f, 2f), so a draw of 1.73
                    // becomes 1 and the key reads "3GWANG1". The plain and _labi sets use separate
                    // bounds (2 here, 3 on the _labi line), so each bound must stay in step with
                    // the clips stored under its own key.
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["3GWANG" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                
                // These are separate ifs rather than else-ifs; for values 0 to 2 exactly one of
                // the three matches.
                if (setHuaTusound == 1)
                {
                    // Range(0f, 3f) yields indexes 0 to 2, so a draw of 2.4 reads "3GWANG2_labi".
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["3GWANG" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"] as AudioClip;
                }
                // Value 2 silences the voice by storing null instead of skipping the assignment.
                // Without this line, a clip left on the source by an earlier packet would still be
                // there for the else branch below to start again.
                if (setHuaTusound == 2)
                {
                    // A null clip keeps the voice silent for this event. With setHuaTusound at 2,
                    // neither queued branch below runs either.
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                // If the source is still sounding, the new line is handed to delaysound instead of
                // cutting into the one already playing.
                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    // Queueing happens only for values 0 and 1. With value 2 the busy source is
                    // left alone, so a silenced set never hands a clip to delaysound from this
                    // block.
                    if (setHuaTusound == 0)
                    {
                        // By now clip already holds the line picked above. So delaysound gets that
                        // pick as its first argument and a second, independent draw from the same
                        // set as its second, and the two may name different variants. Keep the
                        // bound here equal to the bound used in the assignment above.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["3GWANG" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        // The queued second clip is fetched with a direct (AudioClip) cast, while
                        // the assignment above used as. A stored object of another type therefore
                        // throws InvalidCastException here, but above it only becomes a null clip.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["3GWANG" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"]));
                    }
                }
                else
                {
                    // Nothing is sounding, so the clip just assigned starts at once. With
                    // setHuaTusound at 2, this calls Play() with a null clip.
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // Same pattern as sanguang. Here both sets draw from two variants (indexes 0 to 1).
            if (recvdata.siguang == 1)
            {
                // The 4GWANG family has two variants in each set. A draw of 0.9 truncates to 0 and
                // selects "4GWANG0", or "4GWANG0_labi" with setHuaTusound at 1.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["4GWANG" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }

                if (setHuaTusound == 1)
                {
                    // Unlike 3GWANG, the _labi line for this event stays at two variants.
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["4GWANG" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                // Whether this takes the queue path depends on the source state left by earlier
                // blocks in this same call and by earlier packets, not only on what was playing
                // when the packet arrived.
                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    // The second argument repeats the key construction of the assignment above
                    // with its own draw. This lookup happens only on the busy path.
                    if (setHuaTusound == 0)
                    {
                        // Range(0f, 2f) matches the plain assignment. Truncation means draws from
                        // 0.0 to 0.99 pick variant 0 and draws from 1.0 to 1.99 pick variant 1.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["4GWANG" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["4GWANG" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    // Play() starts the clip just assigned from its beginning.
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // Locally both sets draw indexes 0 to 2 (Range(0f, 3f)), while the opponent wuguang
            // block draws only 0 to 1.
            if (recvdata.wuguang == 1)
            {
                // Example: a draw of 2.9 truncates to 2 and reads "5GWANG2". With setHuaTusound at
                // 1, the same draw reads "5GWANG2_labi".
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["5GWANG" + (int)UnityEngine.Random.Range(0f, 3f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["5GWANG" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        // With three variants, the queued draw matches the earlier pick only about
                        // one time in three, so the two clips handed to delaysound often differ.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["5GWANG" + (int)UnityEngine.Random.Range(0f, 3f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["5GWANG" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }


            }


            // This is the only own-player event that starts playback before the isPlaying check.
            // It also fires the rain effect.
            if (recvdata.yusanguang == 1)
            {
                // The BIGWANG family has two variants in each set. Unlike every other own-player
                // block, this one plays the voice before checking whether the source is busy.
                if (setHuaTusound == 0)
                {
                    // A draw from 0.0 to 0.99 reads "BIGWANG0", and a draw from 1.0 to 1.99 reads
                    // "BIGWANG1".
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["BIGWANG" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }

                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["BIGWANG" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }
                // Play() runs here unconditionally, ahead of the isPlaying test below, unlike the
                // other blocks. Moving or dropping it changes which branch below is taken.
                Sound.GetComponent<AudioSource>().Play();
                // The test here sees the source right after the Play() above. So the else branch
                // and its second Play() are reached only when the source does not report playing
                // straight after that first call.
                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["BIGWANG" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["BIGWANG" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }

                // isOpenSound drives the effect on Sound_Texiao independently of setHuaTusound: 0
                // loads the effect clip and 1 clears it. Any other value keeps whatever clip was
                // set before, and Play() below runs in every case.
                if (isOpenSound == 0)
                {
                    // The effect key "rain" carries no index and no _labi suffix, so the one clip
                    // serves both voice sets.
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["rain"] as AudioClip;
                }
                // With value 1, storing null means the Play() below gets no clip from this block.
                if (isOpenSound == 1)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
                }
                // The effect goes through the UIPlaySound on Sound_Texiao, not the voice
                // AudioSource, so delaysound never queues it.
                Sound_Texiao.GetComponent<UIPlaySound>().Play();
            }

            // missioncomplete uses the same MISSION_SUC keys in both branches; there is no OPP_
            // variant for it.
            if (recvdata.missioncomplete == 1)
            {
                // The MISSION_SUC keys have two variants in each set. A draw of 0.2 with
                // setHuaTusound at 1 reads "MISSION_SUC0_labi".
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["MISSION_SUC" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }

                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["MISSION_SUC" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    // On the queue path, the first argument is the clip just stored and the second
                    // is a fresh lookup in the same two-variant key family.
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["MISSION_SUC" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["MISSION_SUC" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // Two variants in each set (indexes 0 to 1), in this branch and in the opponent
            // branch.
            if (recvdata.hongdan == 1)
            {
                // Example: a draw of 1.99 truncates to 1, giving "HONGDAN1" for value 0 and
                // "HONGDAN1_labi" for value 1.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["HONGDAN" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["HONGDAN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                // The first argument passed on the queue path is the HONGDAN pick just stored. Any
                // clip an earlier block in this call left on the source has already been replaced
                // and is not passed.
                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["HONGDAN" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["HONGDAN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // The key prefix is CHODAN for the caodan flag; lookups must use the key exactly as
            // spelled.
            if (recvdata.caodan == 1)
            {
                // A draw of 0.7 reads "CHODAN0". The _labi set appends the suffix after the index,
                // giving "CHODAN0_labi" and not "CHODAN_labi0".
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["CHODAN" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["CHODAN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        // The second draw uses the same two-variant bound as the assignment. Keep
                        // the two aligned if the number of stored CHODAN clips changes.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["CHODAN" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }


                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["CHODAN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // The key prefix is CHUNGDAN for the qingdan flag; two variants in each set.
            if (recvdata.qingdan == 1)
            {
                // Example: a draw of 1.2 reads "CHUNGDAN1", or "CHUNGDAN1_labi" with setHuaTusound
                // at 1.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["CHUNGDAN" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["CHUNGDAN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["CHUNGDAN" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["CHUNGDAN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // The plain set draws 0 to 1 and the _labi set 0 to 2. This block also fires the
            // qingpan effect.
            if (recvdata.qingpan == 1)
            {
                // Example: with setHuaTusound at 0, a draw of 1.4 reads "CLEAR1". At 1, a draw of
                // 2.1 reads "CLEAR2_labi".
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["CLEAR" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }

                if (setHuaTusound == 1)
                {
                    // Range(0f, 3f) appears only on the _labi line; the plain line above stays at
                    // two variants.
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["CLEAR" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        // Same bound as the plain assignment above (2), not the _labi bound.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["CLEAR" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }


                    if (setHuaTusound == 1)
                    {
                        // Keep Range(0f, 3f) here in step with the _labi assignment above, which
                        // also draws from three.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["CLEAR" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }

                // The effect runs after the voice has been started or queued. It uses the fixed
                // key "qingpan" whatever setHuaTusound holds, so value 2 silences only the voice
                // and not this effect.
                if (isOpenSound == 0)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["qingpan"] as AudioClip;
                }
                if (isOpenSound == 1)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
                }
                // The UIPlaySound on Sound_Texiao is shared by the rain, qingpan, bird and
                // mingzhong effects, and each of these blocks sets its audioClip before calling
                // Play().
                Sound_Texiao.GetComponent<UIPlaySound>().Play();
                // This clears the UIPlaySound on Sound, not the AudioSource voice clip. Sound must
                // carry a UIPlaySound component; otherwise GetComponent returns null and this
                // assignment throws.
                Sound.GetComponent<UIPlaySound>().audioClip = null;
            }


            // Two variants in each set.
            if (recvdata.shuangkai == 1)
            {
                // The DDADAK keys have two variants in each set. A draw of 0.05 reads "DDADAK0",
                // or "DDADAK0_labi" with value 1.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["DDADAK" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }

                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["DDADAK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["DDADAK" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["DDADAK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // Locally both sets draw three variants (0 to 2), while the opponent bird block draws
            // only two. This block also fires the bird effect.
            if (recvdata.bird == 1)
            {
                // With three variants, a draw of 2.2 reads "GODORI2", or "GODORI2_labi" for value
                // 1.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["GODORI" + (int)UnityEngine.Random.Range(0f, 3f)] as AudioClip;
                }

                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["GODORI" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        // Bound 3 here matches the plain GODORI assignment above, and the _labi
                        // queue below also uses 3 like its assignment.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["GODORI" + (int)UnityEngine.Random.Range(0f, 3f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["GODORI" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }

                // As with the qingpan effect, only isOpenSound gates this one, so the "bird"
                // effect still plays when the voice set is silenced with value 2.
                if (isOpenSound == 0)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["bird"] as AudioClip;
                }
                if (isOpenSound == 1)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
                }
                Sound_Texiao.GetComponent<UIPlaySound>().Play();
                // Clears the UIPlaySound on Sound, as after qingpan, with the same requirement
                // that the component exists.
                Sound.GetComponent<UIPlaySound>().audioClip = null;
            }

            // The plain set draws 0 to 2 and the _labi set 0 to 1, the reverse of 3GWANG. This
            // block also fires the mingzhong effect.
            if (recvdata.mingzhong == 1)
            {
                // Example: with value 0, a draw of 2.8 reads "JJOK2". With value 1, a draw of 1.8
                // reads "JJOK1_labi".
                if (setHuaTusound == 0)
                {
                    // Range(0f, 3f) on the plain line only; the _labi line below uses Range(0f,
                    // 2f).
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["JJOK" + (int)UnityEngine.Random.Range(0f, 3f)] as AudioClip;
                }

                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["JJOK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        // Bound 3 mirrors the plain JJOK assignment, while the _labi queue below
                        // stays at 2 like its own assignment.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["JJOK" + (int)UnityEngine.Random.Range(0f, 3f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["JJOK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }

                // The lowercase effect key "mingzhong" is separate from the JJOK voice prefix and
                // must be looked up exactly as written.
                if (isOpenSound == 0)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["mingzhong"] as AudioClip;
                }
                if (isOpenSound == 1)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
                }
                Sound_Texiao.GetComponent<UIPlaySound>().Play();
                // Same UIPlaySound clearing on Sound as after qingpan and bird.
                Sound.GetComponent<UIPlaySound>().audioClip = null;
            }

            // Two variants in each set locally, while the opponent TWOPUCK plain set has three.
            if (recvdata.mingzhongtwice == 1)
            {
                // Example: a draw of 0.6 reads "TWOPUCK0", and a draw of 1.6 with value 1 reads
                // "TWOPUCK1_labi".
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["TWOPUCK" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["TWOPUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["TWOPUCK" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }
                
                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["TWOPUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // The plain set has a single unnumbered key "WINMUNGTA", so no draw happens. The _labi
            // set has two numbered variants.
            if (recvdata.mengda == 1)
            {
                // Value 0 uses one fixed clip, so repeated mengda events with the plain set always
                // hear the same line. Value 1 picks between "WINMUNGTA0_labi" and
                // "WINMUNGTA1_labi".
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["WINMUNGTA"] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    // The _labi form puts the index between the fixed word and the suffix, so a
                    // draw of 1.5 reads "WINMUNGTA1_labi" even though the plain key has no index.
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["WINMUNGTA" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        // The same single unnumbered key as the assignment above.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["WINMUNGTA"]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["WINMUNGTA" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // The plain set draws 0 to 2 and the _labi set 0 to 1.
            if (recvdata.takemypuck == 1)
            {
                // Example: with value 0, a draw of 2.5 reads "TAKEMYPUCK2". With value 1, a draw
                // of 0.5 reads "TAKEMYPUCK0_labi".
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["TAKEMYPUCK" + (int)UnityEngine.Random.Range(0f, 3f)] as AudioClip;
                }

                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["TAKEMYPUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        // Bound 3 matches the plain TAKEMYPUCK assignment, and the _labi queue
                        // below uses 2 like its assignment.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["TAKEMYPUCK" + (int)UnityEngine.Random.Range(0f, 3f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["TAKEMYPUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // The plain set draws 0 to 2 and the _labi set 0 to 1. The opponent TAKEPUCK block
            // reverses these bounds.
            if (recvdata.chizhuangqiang == 1)
            {
                // TAKEPUCK is a separate prefix from TAKEMYPUCK above. A draw of 1.1 reads
                // "TAKEPUCK1" with value 0.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["TAKEPUCK" + (int)UnityEngine.Random.Range(0f, 3f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["TAKEPUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                // This is the last own-player event. When its flag is 1 and setHuaTusound is 0 or
                // 1, its clip is the one left on the source after several flags arrive together.
                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["TAKEPUCK" + (int)UnityEngine.Random.Range(0f, 3f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["TAKEPUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

        }
        else
        {

            // The opponent branch keeps the same flag order and queueing, and its keys carry the
            // OPP_ prefix. No effect sound is played for any event here.
            if (recvdata.sanguang == 1)
            {
                // Example: a draw of 1.3 reads "OPP_3GWANG1". Here the _labi line also draws from
                // Range(0f, 2f), while the own-player 3GWANG _labi line draws from three.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_3GWANG" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_3GWANG" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_3GWANG" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_3GWANG" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // Two variants in each set. A draw of 0.4 reads "OPP_4GWANG0", or "OPP_4GWANG0_labi"
            // with setHuaTusound at 1.
            if (recvdata.siguang == 1)
            {
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_4GWANG" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_4GWANG" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_4GWANG" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_4GWANG" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // OPP_5GWANG draws only 0 to 1 in both sets, unlike the own-player 5GWANG.
            if (recvdata.wuguang == 1)
            {
                // Example: a draw of 1.9 reads "OPP_5GWANG1", and with value 1 it reads
                // "OPP_5GWANG1_labi".
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_5GWANG" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_5GWANG" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_5GWANG" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_5GWANG" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }


            // As in the own-player yusanguang block, Play() runs before the isPlaying check. No
            // rain effect is fired here.
            if (recvdata.yusanguang == 1)
            {
                // OPP_BIGWANG has two variants in each set, the same counts as the own-player
                // BIGWANG.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_BIGWANG" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_BIGWANG" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }
                // Starts playback ahead of the isPlaying test, the same ordering as the own-player
                // yusanguang block.
                Sound.GetComponent<AudioSource>().Play();
                // Because Play() has just run, the queue path here can pass the OPP_BIGWANG clip
                // that was started a moment earlier as its first argument.
                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_BIGWANG" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_BIGWANG" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // The plain MISSION_SUC keys are used here too, with no OPP_ prefix.
            if (recvdata.missioncomplete == 1)
            {
                // The keys here match the own-player block exactly, so the same MISSION_SUC clips
                // are heard whichever branch runs.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["MISSION_SUC" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["MISSION_SUC" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["MISSION_SUC" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["MISSION_SUC" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // Two variants in each set. A draw of 0.3 reads "OPP_HONGDAN0", or "OPP_HONGDAN0_labi"
            // with value 1.
            if (recvdata.hongdan == 1)
            {
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_HONGDAN" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_HONGDAN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_HONGDAN" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_HONGDAN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // The opponent key keeps the CHODAN spelling behind the OPP_ prefix. For example, a
            // draw of 1.6 with value 1 reads "OPP_CHODAN1_labi".
            if (recvdata.caodan == 1)
            {
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_CHODAN" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_CHODAN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_CHODAN" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_CHODAN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // Two variants in each set, keyed OPP_CHUNGDAN. A draw of 1.0 reads "OPP_CHUNGDAN1".
            if (recvdata.qingdan == 1)
            {
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_CHUNGDAN" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_CHUNGDAN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_CHUNGDAN" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_CHUNGDAN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play(); 
                }
            }

            // Two variants in both sets, unlike the own-player CLEAR _labi set, which has three.
            // No qingpan effect is fired here.
            if (recvdata.qingpan == 1)
            {
                // Example: a draw of 0.8 reads "OPP_CLEAR0", and with value 1 the same draw reads
                // "OPP_CLEAR0_labi".
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_CLEAR" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_CLEAR" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_CLEAR" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_CLEAR" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }


            // Two variants in each set and no effect sound. A draw of 1.7 reads "OPP_DDADAK1".
            if (recvdata.shuangkai == 1)
            {
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_DDADAK" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }

                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_DDADAK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_DDADAK" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }
                


                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_DDADAK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // Draws 0 to 1 here against 0 to 2 in the own-player branch. No bird effect is fired.
            if (recvdata.bird == 1)
            {
                // Example: a draw of 1.4 reads "OPP_GODORI1", or "OPP_GODORI1_labi" with value 1.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_GODORI" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_GODORI" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_GODORI" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_GODORI" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // The plain set draws 0 to 2 and the _labi set 0 to 1, matching the own-player JJOK
            // bounds. No mingzhong effect is fired.
            if (recvdata.mingzhong == 1)
            {
                // Example: a draw of 2.3 reads "OPP_JJOK2" with value 0, and a draw of 1.3 reads
                // "OPP_JJOK1_labi" with value 1.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_JJOK" + (int)UnityEngine.Random.Range(0f, 3f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_JJOK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        // Bound 3 mirrors the plain OPP_JJOK assignment above, and the _labi queue
                        // below stays at 2.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_JJOK" + (int)UnityEngine.Random.Range(0f, 3f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_JJOK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // The plain OPP_TWOPUCK set draws 0 to 2, while the own-player TWOPUCK draws 0 to 1.
            // The _labi set draws 0 to 1.
            if (recvdata.mingzhongtwice == 1)
            {
                // Example: a draw of 2.0 reads "OPP_TWOPUCK2" for value 0, an index the own-player
                // TWOPUCK range does not use.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_TWOPUCK" + (int)UnityEngine.Random.Range(0f, 3f)] as AudioClip;
                }

                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_TWOPUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_TWOPUCK" + (int)UnityEngine.Random.Range(0f, 3f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_TWOPUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // A single unnumbered plain key "OPP_MUNGTAWIN", whose word order differs from the
            // own-player "WINMUNGTA". The _labi set has two numbered variants.
            if (recvdata.mengda == 1)
            {
                // Value 0 always uses the single clip under "OPP_MUNGTAWIN". So this event needs
                // the unnumbered key and the two numbered _labi keys to be stored.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_MUNGTAWIN"] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_MUNGTAWIN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        // The same single unnumbered key as the assignment above.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_MUNGTAWIN"]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_MUNGTAWIN" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // The plain set draws 0 to 2 and the _labi set 0 to 1.
            if (recvdata.takemypuck == 1)
            {
                // Example: a draw of 2.4 reads "OPP_TAKEMYPUCK2" for value 0, and a draw of 1.4
                // reads "OPP_TAKEMYPUCK1_labi" for value 1.
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_TAKEMYPUCK" + (int)UnityEngine.Random.Range(0f, 3f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_TAKEMYPUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_TAKEMYPUCK" + (int)UnityEngine.Random.Range(0f, 3f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_TAKEMYPUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"]));
                    }
                }
                else
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

            // The bounds are reversed from the own-player TAKEPUCK: the plain set draws 0 to 1 and
            // the _labi set 0 to 2.
            if (recvdata.chizhuangqiang == 1)
            {
                // This is the last opponent event. When its flag is 1 and setHuaTusound is 0 or 1,
                // its clip replaces the picks of every earlier opponent block. A draw of 1.3 reads
                // "OPP_TAKEPUCK1".
                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_TAKEPUCK" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                }
                if (setHuaTusound == 1)
                {
                    // Range(0f, 3f) on the _labi line only, so a draw of 2.6 reads
                    // "OPP_TAKEPUCK2_labi".
                    Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_TAKEPUCK" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"] as AudioClip;
                }
                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<AudioSource>().clip = null;
                }

                if (Sound.GetComponent<AudioSource>().isPlaying)
                {
                    if (setHuaTusound == 0)
                    {
                        // Bound 2 matches the plain OPP_TAKEPUCK assignment above.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_TAKEPUCK" + (int)UnityEngine.Random.Range(0f, 2f)]));
                    }

                    if (setHuaTusound == 1)
                    {
                        // Keep this bound at 3 to match the _labi assignment above.
                        StartCoroutine(delaysound(Sound.GetComponent<AudioSource>().clip, (AudioClip)AssetsLoader.HTRes.sound["OPP_TAKEPUCK" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"]));
                    }
                }
                else
                {
                    // This is the last start in the method. Afterwards the method returns with the
                    // source holding the last clip assigned during this call.
                    Sound.GetComponent<AudioSource>().Play();
                }
            }

        }
    }
}
