// Stand-in for Unity's Transform: a position and a place among parents and children.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    public Vector3 position;
    public Transform parent { get; private set; }
    internal List<Transform> children = new List<Transform>();

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
    }

    // Finds a child by name, active or not.
    public Transform Find(string name)
    {
        return children.Find(c => c.gameObject.name == name);
    }
}
