using UnityEngine;
/// <summary>
/// All of its methods have empty bodies.
/// </summary>
public class showxiaoxin : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
   
    }

    // Update is called once per frame
    void Update()
    {
    }
    void xiapxin()
    {

    }
}
