/*
 * Picks and plays one role's voice lines during a card game. Each Play method builds a clip name
 * from a category prefix and the role id. The private PlaySound looks that name up in the
 * asset-bundle sound table and plays it on the role's own sound object, which the constructor
 * fetches once as "HumanSound_{id}". The card-play method also turns the highest card point into
 * rank names for single, pair, cannon and straight clips, and picks at random between two recorded
 * variants for some types. Every sound of a role goes through the same AudioSource.
 */
using UnityEngine;
using System;

/// <summary>
/// 声音控制类
/// </summary>
public class YbhsRoleHumanSound
{

    #region YbhsRoleHumanSound 成员
    /// <summary>
    /// 黜妖音乐模型
    /// </summary>
    private GameObject HumanSoundPlane;

    /// <summary>
    /// 角色场景中的模型
    /// </summary>
    private YbhsRoleModelInScenes roleModelInScenes;

    /// <summary>
    /// 场景资源管理类
    /// </summary>
    private YbhsResource GameResource;

    #endregion

    #region YbhsRoleHumanSound 构造
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="roleModelInScenes">角色场景中的模型</param>
    /// <param name="GameResource">场景资源管理类</param>
    public YbhsRoleHumanSound(YbhsRoleModelInScenes roleModelInScenes, YbhsResource GameResource)
    {
        this.roleModelInScenes = roleModelInScenes;
        this.GameResource = GameResource;
        this.HumanSoundPlane = GameResource.ResourceInScenes.resSounds[String.Format("HumanSound_{0}", roleModelInScenes.RoleId)];
    }

    #endregion

    #region YbhsRoleHumanSound 事件处理

    /// <summary>
    /// 初始化声音
    /// </summary>
    public void InitHumanSound()
    {
    }

    /// <summary>
    /// 播放出牌的声音
    /// </summary>
    public void PlaySoundWhenChuPai(EnumYbhsCardType cardType, int counterCards, int maxPointCard, bool isTheFirst)
    {
        //声音名称
        string soundName = string.Empty;
        // index holds the 0/1 coin flip used by the random-variant cases below.
        int index = 1;

        //牌点数大小
        string pointname4 = "3";//点数小4位
        // The four names describe the run ending at maxPointCard, highest in pointname1 and going
        // down to pointname4. All start as "3" and stay so for any value the switch does not list.
        string pointname3 = "3";//点数小3位
        string pointname2 = "3";//点数小2位
        string pointname1 = "3";//点数小1位

        // Example: 7 gives 4, 5, 6, 7 from pointname4 up to pointname1, and 12 gives 9, 10, J, Q.
        // 15 sets only pointname1 to "2", leaving the lower three as "3".
        switch (maxPointCard)//点数
        {
            case 11:
                pointname1 = "J";
                pointname2 = "10";
                pointname3 = "9";
                pointname4 = "8";
                break;
            case 12:
                pointname1 = "Q";
                pointname2 = "J";
                pointname3 = "10";
                pointname4 = "9";
                break;
            case 13:
                pointname1 = "K";
                pointname2 = "Q";
                pointname3 = "J";
                pointname4 = "10";
                break;
            case 14:
                pointname1 = "A";
                pointname2 = "K";
                pointname3 = "Q";
                pointname4 = "J";
                break;
            case 15:
                pointname1 = "2";
                break;
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                {
                    pointname1 = maxPointCard.ToString();
                    pointname4 = (maxPointCard - 3).ToString();
                    pointname3 = (maxPointCard - 2).ToString();
                    pointname2 = (maxPointCard - 1).ToString();

                }
                break;
        };

        switch (cardType)//音效、播放、点数、张数
        {
            case EnumYbhsCardType.ChaCard:
                // Random.value lies in [0,1], so the cast gives 0 to 100 and %2 gives 0 or 1. For
                // example, 0.37 becomes 37 and then 1, which chooses variant 1.
                index = ((int)(UnityEngine.Random.value * 100)) % 2;
                if (index == 1)
                {
                    soundName = string.Format("Cha_{0}_{1}", roleModelInScenes.RoleId, 1);
                }
                else
                {
                    soundName = string.Format("Cha_{0}_{1}", roleModelInScenes.RoleId, 2);
                }
                break;
            case EnumYbhsCardType.GouCard:
                index = ((int)(UnityEngine.Random.value * 100)) % 2;
                if (index == 1)
                {
                    soundName = string.Format("Gou_{0}_{1}", roleModelInScenes.RoleId, 1);
                }
                else
                {
                    soundName = string.Format("Gou_{0}_{1}", roleModelInScenes.RoleId, 2);
                }

                break;
            case EnumYbhsCardType.SingleCard: //EnumYbhsCardType 牌类型 点数

                // Single, pair and cannon clips add the top rank name, so a pair of queens for
                // role 2 becomes "Pair_2_Q".
                soundName = string.Format("Single_{0}_{1}", roleModelInScenes.RoleId, pointname1);

                break;
            case EnumYbhsCardType.Pair:
                soundName = string.Format("Pair_{0}_{1}", roleModelInScenes.RoleId, pointname1);
                break;
            case EnumYbhsCardType.Cannon:
                soundName = string.Format("Cannon_{0}_{1}", roleModelInScenes.RoleId, pointname1);
                break;
            case EnumYbhsCardType.Sisibi:
                soundName = string.Format("A44_{0}", roleModelInScenes.RoleId);
                break;
            case EnumYbhsCardType.Boom:
                // Only the role id is placed in this name, because pointname1 is passed but has no
                // placeholder.
                soundName = string.Format("Boom_{0}", roleModelInScenes.RoleId, pointname1);
                break;
            case EnumYbhsCardType.DoubleRedTen:
                soundName = string.Format("DoubleRenTen_{0}", roleModelInScenes.RoleId);
                break;
            case EnumYbhsCardType.DoubleBlackTen:
                soundName = string.Format("DoubleBlackTen_{0}", roleModelInScenes.RoleId);
                break;

            case EnumYbhsCardType.Dragon:
                // A straight topped by 14 plays the MaxDragon clip whatever its length. Otherwise
                // the length decides: 3 cards name three ranks (top 12 gives
                // "Dragon_{id}_10_J_Q"), 4 cards add pointname4 (top 10 gives "_7_8_9_10"), and
                // longer runs use the LongDragon clips.
                if (maxPointCard == 14)//最大龙的时候
                {
                    soundName = string.Format("Dragon_{0}_MaxDragon", roleModelInScenes.RoleId);
                }
                else
                {
                    // Runs shorter than three cards, with a top other than 14, match no branch and
                    // keep the initial name.
                    if (counterCards == 3)//长度为3的顺子
                    {
                        soundName = string.Format("Dragon_{0}_{1}_{2}_{3}", roleModelInScenes.RoleId, pointname3, pointname2, pointname1);
                    }
                    else if (counterCards == 4)//长度为4的顺子
                    {
                        soundName = string.Format("Dragon_{0}_{1}_{2}_{3}_{4}", roleModelInScenes.RoleId, pointname4, pointname3, pointname2, pointname1);
                    }
                    else if (counterCards > 4)
                    {
                        // A run of five or more played as the lead gets the plain LongDragon clip.
                        // Otherwise one of two numbered variants is chosen, and here index 1 maps
                        // to variant 2, the reverse of the other random cases.
                        if (isTheFirst)//起牌的时候
                        {
                            soundName = string.Format("Dragon_{0}_LongDragon", roleModelInScenes.RoleId);
                        }
                        else//随机
                        {
                            index = ((int)(UnityEngine.Random.value * 100)) % 2;
                            if (index == 1)
                            {
                                soundName = string.Format("Dragon_{0}_LongDragon_{1}", roleModelInScenes.RoleId, 2);
                            }
                            else
                            {
                                soundName = string.Format("Dragon_{0}_LongDragon_{1}", roleModelInScenes.RoleId, 1);
                            }
                        }

                    }
                }
                break;

            case EnumYbhsCardType.DoubleDragon:
                index = ((int)(UnityEngine.Random.value * 100)) % 2;
                if (index == 1)
                {
                    soundName = string.Format("DoubleDragon_{0}_{1}", roleModelInScenes.RoleId, 1);
                }
                else
                {
                    soundName = string.Format("DoubleDragon_{0}_{1}", roleModelInScenes.RoleId, 2);

                }
                break;
        }

        // Card types with no case above reach this call with soundName still string.Empty.
        PlaySound(soundName);

    }


    /// <summary>
    /// 亮牌的声音
    /// </summary>
    public void PlayLiangCardSound()
    {

        // Each single-clip method builds "<Prefix>_{roleId}", so role 1 showing its cards plays
        // "LiangPai_1".
        String soundName = string.Format("LiangPai_{0}", roleModelInScenes.RoleId);

        this.PlaySound(soundName);
    }

    /// <summary>
    /// 揪牌的声音
    /// </summary>
    public void PlayJiuCardSound()
    {
        String soundName = string.Format("JiuPai_{0}", roleModelInScenes.RoleId);

        this.PlaySound(soundName);
    }

    /// <summary>
    /// 定牌的声音
    /// </summary>
    public void PlayDingCardSound()
    {
        String soundName = string.Format("DingPai_{0}", roleModelInScenes.RoleId);

        this.PlaySound(soundName);
    }

    /// <summary>
    /// 投降的声音
    /// </summary>
    public void PlaySurrenderSound()
    {
        String soundName = string.Format("Surrender_{0}", roleModelInScenes.RoleId);
        this.PlaySound(soundName);
    }

    public void PlayPassSound()
    {
        String soundName = string.Format("Pass_{0}", roleModelInScenes.RoleId);
        this.PlaySound(soundName);
    }

    /// <summary>
    /// 要不起的声音
    /// </summary>
    public void PlayGiveUpSound()
    { 
        String soundName = string.Format("GiveUp_{0}", roleModelInScenes.RoleId);
        this.PlaySound(soundName);
    }

    /// <summary>
    /// 播放音频文件
    /// </summary>
    /// <param name="soundName">需要播放的音频文件的名称</param>
    private void PlaySound(string soundName)
    {
        // The as-cast yields null if the table entry is not an AudioClip. Assigning a clip and
        // calling Play restarts this role's AudioSource, so any line the role is still speaking is
        // cut off by the new one.
        HumanSoundPlane.audio.clip = YbhsResourceInAssetsBundle.Sounds[soundName] as AudioClip;
        HumanSoundPlane.audio.Play();
    } 
    #endregion


}
