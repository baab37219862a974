/*
 * Steps the UISprite on the object named 1goani through frames animationname1 to animationname
 * plus aniCount, one per fRate seconds, about 1.04 s for the default 13 at 0.08; with bLoop it
 * starts over, otherwise it stays on the last frame.
 */
using UnityEngine;

public class aniSprite : MonoBehaviour
{
    public bool bLoop;
    public float fRate = 0.08f;
    public float fNextTime = 0;
    public int aniCount = 13;
    private int i = 0;
    public string animationname;

    private YBHT_Main main;
    void Start()
    {

    }

    void Update()
    {
        // When looping, i resets once the frame step below reaches aniCount.
        if (bLoop && i >= aniCount)
        {
            i = 0;
        }
        if (Time.time > fNextTime && i < aniCount)
        {
            fNextTime = Time.time + fRate;
            GameObject.Find("1goani").GetComponent<UISprite>().spriteName = animationname + (i + 1).ToString();
            i++;
        }
    }
}
