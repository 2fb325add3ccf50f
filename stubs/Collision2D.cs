// Stand-in for Unity's Collision2D: what the host hands to OnCollisionEnter2D.
namespace UnityEngine;

public class Collision2D
{
    public GameObject gameObject;
}
