// Stand-in for Unity's Rigidbody2D; there is no physics here.
namespace UnityEngine;

public class Rigidbody2D : Component
{
}
