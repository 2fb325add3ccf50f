// Stand-in for Unity's player loop: not a Unity API, but the one call a host makes to run a frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Engine
{
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
    // Scaled game time, kept in double so that frames add up to whole seconds.
    internal static double clock;

    // Runs Start once and then Update on every enabled behaviour of an active object, then the
    // Invokes that are due.
    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        clock += Time.deltaTime;
        Time.time = (float)clock;
        List<MonoBehaviour> running = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        foreach (MonoBehaviour behaviour in running.Where(b => !b.started).ToList())
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        foreach (MonoBehaviour behaviour in running.Where(b => b))
        {
            behaviour.Call("Update");
        }
        foreach (var due in invokes.Where(i => i.due <= clock + 1e-6).ToList())
        {
            invokes.Remove(due);
            if (due.behaviour)
            {
                due.behaviour.Call(due.method);
            }
        }
    }
}
