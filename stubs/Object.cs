// Stand-in for Unity's Object: a named engine object that can be cloned and destroyed.
namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object obj)
    {
        return obj is not null && !obj.destroyed;
    }

    // Clones the GameObject itself, without its components or children.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject clone = new GameObject(original.name + "(Clone)");
        clone.tag = original.tag;
        clone.transform.position = position;
        clone.SetActive(original.activeSelf);
        return clone;
    }

    public static void Destroy(Object obj)
    {
        if (obj is GameObject gameObject && gameObject)
        {
            gameObject.Remove();
        }
    }
}
