/*
 * Shows the saved highscore in a label, or destroys its own object when none has been saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreController : MonoBehaviour
{

	public Text HighScoreValue;
	
	void Start ()
	{
		if (!PlayerPrefs.HasKey("highscore"))
		{
			Destroy(gameObject);
			return;
		}
		HighScoreValue.text = string.Empty + PlayerPrefs.GetInt("highscore");
	}
}
