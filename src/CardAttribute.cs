using UnityEngine;

public class CardAttribute : MonoBehaviour
{

    //存储牌的属性
    public Card MyAttribute = new Card();
    //存储牌在扇子上的位置
    public int Num = -1;

    // Use this for initialization
    void Start()
    {
        
    }


      
}
