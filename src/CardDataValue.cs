/*
 * Carries a YBHTCard on a card object for other scripts to read.
 */
using UnityEngine;

public class CardDataValue : MonoBehaviour {

    public YBHTCard Data;

    public bool bShouPai;

    public int station;
}
