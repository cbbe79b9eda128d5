// Stands in for UnityEngine.SceneManagement.SceneManager: scenes are builders registered with Engine.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
	// Takes effect at the start of the next frame.
	public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
}
