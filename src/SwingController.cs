using UnityEngine;

/// <summary>
/// The player's rope: the joint that holds it and the line that draws it.
/// </summary>
public class SwingController : MonoBehaviour
{
    public DistanceJoint2D joint;
    public LineRenderer lr;
}
