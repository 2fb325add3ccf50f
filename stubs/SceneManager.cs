// Stand-in for Unity's SceneManager. LoadScene drops the old scene's objects and pending Invokes;
// the host then builds what the new scene holds.
using System.Linq;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    static Scene active;

    public static Scene GetActiveScene()
    {
        return active;
    }

    public static void LoadScene(string sceneName)
    {
        Engine.objects.ToList().ForEach(Object.Destroy);
        Engine.invokes.Clear();
        active = new Scene { name = sceneName };
    }
}
