// Stand-in for Unity UI's Button: only whether it takes presses (enabled).
namespace UnityEngine.UI;

public class Button : Behaviour
{
}
