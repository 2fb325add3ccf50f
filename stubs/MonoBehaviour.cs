// Stand-in for Unity's MonoBehaviour: a script whose messages (Awake, Start, Update, ...) are called by name.
using System;
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    internal bool started;

    // Fires once the scaled game time has passed.
    public void Invoke(string methodName, float time)
    {
        Engine.invokes.Add((this, methodName, Engine.clock + time));
    }

    public static void print(object message)
    {
        Console.WriteLine(message);
    }

    internal bool Call(string methodName, object value = null)
    {
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method == null)
        {
            return false;
        }
        object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
        method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        return true;
    }
}
