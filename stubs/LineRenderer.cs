// Stand-in for Unity's LineRenderer: only whether it is drawn (enabled).
namespace UnityEngine;

public class LineRenderer : Behaviour
{
}
