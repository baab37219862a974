/*
 * Picks and plays one voice clip for a seated role when it plays cards, shows or bids cards,
 * passes or gives up. The constructor finds the role's own sound object once. Each public method
 * builds a clip name from a prefix, the RoleId and sometimes card faces, then hands it to
 * PlaySound. PlaySound loads that clip from the bundle's sound table onto the object's audio
 * source and starts it, so every call reuses the same source.
 */
using System;
using UnityEngine;

public class JlhsRoleHumanSound
{
	private GameObject HumanSoundPlane;
	private JlhsRoleModelInScenes roleModelInScenes;
	private JlhsResource GameResource;

	public JlhsRoleHumanSound(JlhsRoleModelInScenes roleModelInScenes, JlhsResource GameResource)
	{
		this.roleModelInScenes = roleModelInScenes;
		this.GameResource = GameResource;
		// The key includes RoleId, so each role speaks through its own scene object, fetched here
		// and reused by every PlaySound call.
		HumanSoundPlane = GameResource.ResourceInScenes.resSounds[string.Format("HumanSound_{0}", roleModelInScenes.RoleId)];

	}

	public void InitHumanSound()
	{
		
	}
	public void PlaySoundWhenChuPai(EnumJlhsCardType cardType, int counterCards, int maxPointCard, bool isTheFirst)
	{
		string soundName = string.Empty;
		int rand = 1;
		// These name the top card's face and the three faces below it for straight (Dragon) clips;
		// they start at "3" and keep it for any point not matched below.
		string dragonMaxPoint3 = "3";
		string dragonMaxPoint4 = "3";
		string dragonMaxPoint5 = "3";
		string dragonMaxPoint = "3";
		switch (maxPointCard)
		{
			// Example: maxPointCard 12 gives Q with J, 10 and 9 below, so a four-card run names
			// 9_10_J_Q.
			case 11:
				dragonMaxPoint = "J";
				dragonMaxPoint5 = "10";
				dragonMaxPoint4 = "9";
				dragonMaxPoint3 = "8";
				break;
			case 12:
				dragonMaxPoint = "Q";
				dragonMaxPoint5 = "J";
				dragonMaxPoint4 = "10";
				dragonMaxPoint3 = "9";
				break;
			case 13:
				dragonMaxPoint = "K";
				dragonMaxPoint5 = "Q";
				dragonMaxPoint4 = "J";
				dragonMaxPoint3 = "10";
				break;
			case 14:
				dragonMaxPoint = "A";
				dragonMaxPoint5 = "K";
				dragonMaxPoint4 = "Q";
				dragonMaxPoint3 = "J";
				break;
			case 15:
				dragonMaxPoint = "2";
				break;
			// Numeric faces count down directly, e.g. 7 gives 4, 5 and 6 below.
			case 10:
			case 9:
			case 8:
			case 7:
			case 6:
			case 5:
			case 4:
			case 3:
				dragonMaxPoint = maxPointCard.ToString();
				dragonMaxPoint3 =  (maxPointCard - 3).ToString();
				dragonMaxPoint4 = (maxPointCard - 2).ToString();
				dragonMaxPoint5 = (maxPointCard - 1).ToString();
				break;
		}

		switch (cardType)
		{
			case EnumJlhsCardType.SingleCard:
			case EnumJlhsCardType.SingleRenTen:
				soundName = string.Format("Single_{0}_{1}", roleModelInScenes.RoleId, dragonMaxPoint);
				Debug.Log(soundName);
				break;
			case EnumJlhsCardType.Pair:
				soundName = string.Format("Pair_{0}_{1}", roleModelInScenes.RoleId, dragonMaxPoint);
				Debug.Log(soundName);
				break;
			case EnumJlhsCardType.Cannon:

				soundName = string.Format("Cannon_{0}_{1}", roleModelInScenes.RoleId,dragonMaxPoint);
				Debug.Log(soundName);
				break;
			case EnumJlhsCardType.Boom:

				soundName = string.Format("Boom_{0}", roleModelInScenes.RoleId,dragonMaxPoint);
				break;
			case EnumJlhsCardType.DoubleRedTen:
				soundName = string.Format("DoubleRenTen_{0}", roleModelInScenes.RoleId);
				break;
			// A run topped by 14 always uses the single MaxDragon clip, whatever its length.
			case EnumJlhsCardType.Dragon:
				if (maxPointCard == 14)
				{
					soundName = string.Format("Dragon_{0}_MaxDragon", roleModelInScenes.RoleId);
					
				}
				else
				{
					// Three cards name the top face and the two below it, e.g. top 10 gives
					// 8_9_10; four cards also add dragonMaxPoint3.
					if (counterCards == 3)
					{
						Debug.Log(soundName);
						soundName = string.Format("Dragon_{0}_{1}_{2}_{3}", roleModelInScenes.RoleId, dragonMaxPoint4, dragonMaxPoint5, dragonMaxPoint);

					}
					else if (counterCards == 4)
					{
						soundName = string.Format("Dragon_{0}_{1}_{2}_{3}_{4}", roleModelInScenes.RoleId, dragonMaxPoint3, dragonMaxPoint4, dragonMaxPoint5,dragonMaxPoint);
					}
					else if (counterCards > 4)
					{	
						// Runs over four cards name no faces; the first uses the plain LongDragon
						// clip and later ones pick one of two variants.
						if (isTheFirst)
						{
							soundName = string.Format("Dragon_{0}_LongDragon", roleModelInScenes.RoleId);

						}
						else
						{
							// Random.value is 0..1, so this is a whole number 0..100 taken mod 2;
							// e.g. 0.37 gives 37, then 1, choosing variant 2.
							rand = (int)(UnityEngine.Random.value * 100f) % 2;
							if (rand == 1)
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
			case EnumJlhsCardType.DoubleDragon:
				rand = (int)(UnityEngine.Random.value * 100f) % 2;
				if (rand == 1)
				{
					soundName = string.Format("DoubleDragon_{0}_{1}", roleModelInScenes.RoleId, 1);
				}
				else
				{

					soundName = string.Format("DoubleDragon_{0}_{1}", roleModelInScenes.RoleId, 2);
				}
				break;
		}
		PlaySound(soundName);
	}
	public void PlayLiangCardSound()
	{
		string soundName = string.Format("LiangPai_{0}", roleModelInScenes.RoleId);
		PlaySound(soundName);
	}
	public void PlayJiuCardSound()
	{
		string soundName = string.Format("JiuPai_{0}", roleModelInScenes.RoleId);
		PlaySound(soundName);
	}
	public void PlayDingCardSound()
	{
		string soundName = string.Format("DingPai_{0}", roleModelInScenes.RoleId);
		PlaySound(soundName);
	}
	public void PlayPassSound()
	{
		string soundName = string.Format("Pass_{0}", roleModelInScenes.RoleId);
		PlaySound(soundName);
	}
	public void PlayGiveUpSound()
	{
		string soundName = string.Format("GiveUp_{0}", roleModelInScenes.RoleId);
		PlaySound(soundName);
	}
	/// <summary>
	/// The clip is swapped before Play, so each call restarts the shared source with the new clip.
	/// </summary>
	private void PlaySound(string soundName)
	{
		HumanSoundPlane.audio.clip = YbhsResourceInAssetsBundle.Sounds[soundName] as AudioClip;
		HumanSoundPlane.audio.Play();
	}
}
