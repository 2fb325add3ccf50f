// Stand-in for Unity's AudioSource. There is no sound device, so nothing is played.
namespace UnityEngine;

public class AudioSource : Behaviour
{
    public bool mute;

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
    {
    }
}
