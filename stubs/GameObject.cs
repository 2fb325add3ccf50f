// Stand-in for Unity's GameObject: active state, parents through its Transform, components and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new List<Component>();

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    // Awake runs as soon as the component is added.
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        (component as MonoBehaviour)?.Call("Awake");
        return component;
    }

    public T GetComponent<T>() where T : Component
    {
        return components.OfType<T>().FirstOrDefault();
    }

    // Sees only active objects, as Unity's does.
    public static GameObject Find(string name)
    {
        return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
    }

    // Calls the method, public or private, on each MonoBehaviour; inactive objects get no messages.
    public void SendMessage(string methodName, object value = null)
    {
        if (!activeInHierarchy)
        {
            return;
        }
        bool received = false;
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            received |= behaviour.Call(methodName, value);
        }
        if (!received)
        {
            throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    internal void Remove()
    {
        destroyed = true;
        Engine.objects.Remove(this);
        components.ForEach(c => c.destroyed = true);
        transform.children.ToList().ForEach(c => c.gameObject.Remove());
        transform.SetParent(null);
    }
}
