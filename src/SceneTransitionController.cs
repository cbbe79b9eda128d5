/*
 * Keeps one instance alive across scenes, and loads a named scene at once through SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransitionController : MonoBehaviour
{
	public static SceneTransitionController Instance;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void TransitionTo(string scene)
	{
		SceneManager.LoadScene(scene);
	}
}
