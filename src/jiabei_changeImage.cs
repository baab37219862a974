/*
 * Swaps the main textures on two named objects between the jiabei2 pair and the jiabei4 pair.
 * chang_image targets objects found by name across the scene, and chang_hongdian_image targets
 * same-named children of the hongdianjiabei clone. In each, if a further clone exists it is
 * destroyed and the jiabei4 textures overwrite the jiabei2 ones just applied.
 */
using UnityEngine;

public class jiabei_changeImage : MonoBehaviour {

    /// <summary>
    /// The textures come in pairs: each light variant goes to the object ending in _light, and the
    /// plain one to the object ending in _tex.
    /// </summary>
    public Texture2D jiabei2;
    public Texture2D jiabei2_light;
    public Texture2D jiabei4;
    public Texture2D jiabei4_light;

	// Use this for initialization
	void Start () {
	}

	
	// Update is called once per frame
	void Update () {
	
	}

    public void chang_image()
    {
        // renderer.material, unlike sharedMaterial, gives the renderer its own material copy on
        // first access, so the texture change stays local to that object.
        GameObject.Find("dongfeng_dh_light").renderer.material.mainTexture = jiabei2_light;
        GameObject.Find("dongfeng_dh_tex").renderer.material.mainTexture = jiabei2;
        if (GameObject.Find("hongdianjiabei(Clone)") != null)
        {
            // Destroy takes effect at the end of the frame; the texture lines below run
            // regardless.
            Destroy(GameObject.Find("hongdianjiabei(Clone)"));
            GameObject.Find("dongfeng_dh_light").renderer.material.mainTexture = jiabei4_light;
            GameObject.Find("dongfeng_dh_tex").renderer.material.mainTexture = jiabei4;
        }

    }

    public void chang_hongdian_image() {
        // Each line repeats the scene-wide GameObject.Find for the clone before looking up its
        // child through Common.FindChild.
        Common.FindChild(GameObject.Find("hongdianjiabei(Clone)"), "dongfeng_dh_light").renderer.material.mainTexture = jiabei2_light;
        Common.FindChild(GameObject.Find("hongdianjiabei(Clone)"), "dongfeng_dh_tex").renderer.material.mainTexture = jiabei2;
        if (GameObject.Find("liujujiabei(Clone)") != null)
        {
            Destroy(GameObject.Find("liujujiabei(Clone)"));
            Common.FindChild(GameObject.Find("hongdianjiabei(Clone)"), "dongfeng_dh_light").renderer.material.mainTexture = jiabei4_light;
            Common.FindChild(GameObject.Find("hongdianjiabei(Clone)"), "dongfeng_dh_tex").renderer.material.mainTexture = jiabei4;
        }
    }
    
    
}
