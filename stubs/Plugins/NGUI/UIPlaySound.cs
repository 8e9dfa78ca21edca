// Stand-in for NGUI (not the real library): UIPlaySound, which plays a clip when its object is clicked.
// TakeOutSound is this project's addition: it plays the clip of the UIPlaySound on an object without a
// click (the back key standing in for a button press).
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;
    public float volume = 1f;
    public float pitch = 1f;

    public static void TakeOutSound(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        UIPlaySound sound = go.GetComponent<UIPlaySound>();
        if (sound != null)
        {
            sound.Play();
        }
    }

    void OnClick()
    {
        if (enabled)
        {
            Play();
        }
    }

    /// <summary>Plays the clip once on an audio source next to the listener, so it outlives this object.</summary>
    private void Play()
    {
        if (audioClip == null)
        {
            return;
        }

        AudioListener listener = Object.FindObjectOfType<AudioListener>();
        GameObject host = listener != null ? listener.gameObject : (Camera.main != null ? Camera.main.gameObject : gameObject);
        AudioSource source = host.GetComponent<AudioSource>();
        if (source == null)
        {
            source = host.AddComponent<AudioSource>();
        }
        source.pitch = pitch;
        source.PlayOneShot(audioClip, volume);
    }
}
