// Stand-in for Unity's AudioClip: a sound asset, never played here.
namespace UnityEngine;

public class AudioClip : Object
{
}
