// Stand-in for Unity UI's Image: only whether it is drawn (enabled).
namespace UnityEngine.UI;

public class Image : Behaviour
{
}
