// Stand-in for NGUI's UIPlaySound: plays its clip once (on Play() or when its object is clicked).
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;

    /// <summary>Plays the clip once through an audio source on this object; no clip, no sound.</summary>
    public void Play()
    {
        if (audioClip == null) return;
        AudioSource source = GetComponent<AudioSource>();
        if (source == null) source = gameObject.AddComponent<AudioSource>();
        source.PlayOneShot(audioClip);
    }

    // NGUI's default trigger: the click NGUI's UICamera sends to the object.
    void OnClick()
    {
        if (enabled) Play();
    }
}
