// Stand-in for Unity's Time: set by Engine.Frame, scaled by timeScale.
namespace UnityEngine;

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
    public static float timeScale = 1;
}
