/*
 * Fills a 160×120 ARGB32 texture from a native webcam plugin and offers it as a PNG snapshot.
 * Awake creates the texture, pins its pixel array and attaches the texture to the object's
 * renderer or GUITexture. Each Update while CanStart is true lets the plugin write into the pinned
 * array by address and copies that into the texture. OnDestroy unpins the array and asks the
 * plugin to release its resources.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class WebCameraManager : MonoBehaviour
{
    public Texture2D m_Texture;
    private Color[] m_Pixels;
    private GCHandle m_PixelsHandle;

    private Rect imagePosition = new Rect(0f, 0f, 160, 120f);
    private Rect formPosition = new Rect(30.5f, 94.5f, 120f, 166f);//头像表单

    private bool canStart;//用户是否开启了摄像头
    private bool hasWebCamer;//是否有摄像头

    [DllImport("UnityWebcamPlugin")]
    private static extern int updateTexture(IntPtr colors, int width, int height);
    [DllImport("UnityWebcamPlugin")]
    private static extern void releaseResources();

    private int result;


    void Awake()
    {
        
        m_Texture = new Texture2D((int)imagePosition.width, (int)imagePosition.height, TextureFormat.ARGB32, false);
        // GetPixels returns one Color per pixel, 160 × 120 = 19200 entries; this is the buffer the
        // plugin fills, so the width and height passed to it must match.
        m_Pixels = m_Texture.GetPixels(0);
        // The pixel array is pinned so the native plugin can write into it by address. It must
        // stay pinned until OnDestroy frees it.
        m_PixelsHandle = GCHandle.Alloc(m_Pixels, GCHandleType.Pinned);
        // hasWebCamer records whether a display target for the texture was found, not whether a
        // camera was detected; show draws the NoWebCameraTip image when it is false.
        if (renderer)
        {
            hasWebCamer = true;
            renderer.material.mainTexture = m_Texture;
        }
        else if (GetComponent(typeof(GUITexture)))
        {
            hasWebCamer = true;
            GUITexture gT = GetComponent(typeof(GUITexture)) as GUITexture;
            gT.texture = m_Texture;
        }
        else
        {
            hasWebCamer = false;
            Common.Log("Game object has no renderer or gui texture to assign the generated texture to!"+hasWebCamer);
        }
    }


    private void Start()
    {

    }


    private void Update()
    {
        try
        {
            if (canStart)
            {
                result = updateTexture(m_PixelsHandle.AddrOfPinnedObject(), (int)imagePosition.width, (int)imagePosition.height);
                Common.Log("获取摄像头图像返回的结果:result = "+result);
                // The plugin writes only into m_Pixels, so the texture changes only after
                // SetPixels and Apply upload the array.
                m_Texture.SetPixels(m_Pixels, 0);
                m_Texture.Apply();
            }
        }
        catch (Exception e)
        {
            Common.Log("12" + e.Message);
        }
    }

    public void show()
    {
        try
        {
            if (!hasWebCamer)
            {
                GUI.DrawTexture(new Rect(155f, 180f, 170f, 80f), GUI.skin.GetStyle("NoWebCameraTip").normal.background);//图片已加载
            }

            if (canStart && hasWebCamer)
            {
                
            }
        }
        catch (Exception e)
        {
            Common.Log("11" + e.Message);
        }
    }

    void OnDestroy()
    {
        Common.Log("webCamera is Disable!");
        m_PixelsHandle.Free();
        m_Texture = null;
        m_Pixels = null;
        releaseResources();
    }


    public byte[] takePhoto()
    {
        Common.Log("webCamer.result = " + result);
        // Encodes whatever the texture holds now, so before any Update with CanStart set it is the
        // freshly created texture.
        return m_Texture.EncodeToPNG();
    }
    public bool CanStart
    {
        get { return canStart; }
        set { canStart = value; }
    }

    public bool HasWebCamer
    {
        get { return hasWebCamer; }
        set { hasWebCamer = value; }
    }
}
