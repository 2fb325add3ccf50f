// Stand-in for Unity's DistanceJoint2D: the body a rope holds on to.
namespace UnityEngine;

public class DistanceJoint2D : Behaviour
{
    public Rigidbody2D connectedBody;
}
