using UnityEngine;

public class VIP : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // WrapMode.Once makes each Play run the clip a single time and stop, so it has to be
        // triggered again to repeat.
        gameObject.animation.wrapMode = WrapMode.Once;

	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Vip_S()
    {
        // Each call queues its own play 15 seconds later. Several calls within that window give
        // several plays.
        Invoke("VIP_sd", 15f);   
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks Vip_S.
    /// </summary>
    public void VIP_sd()
    {
        gameObject.animation.Play();
    }
}
