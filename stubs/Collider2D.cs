// Stand-in for Unity's Collider2D: what the host hands to OnTriggerEnter2D.
namespace UnityEngine;

public class Collider2D : Behaviour
{
}
