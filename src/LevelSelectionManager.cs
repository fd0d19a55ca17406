using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectionManager : MonoBehaviour
{
	public static LevelSelectionManager LevelSelectionRef;

	void Awake()
	{
		LevelSelectionRef = this;
	}

	void Start()
	{
		// Scene 11 is the loading scene the menu opens: it goes on to the level the menu selected.
		if (SceneManager.GetActiveScene().buildIndex == 11)
		{
			SetLevel(SaveManager.SaveManagerRef.GetMainMenuSelectedSceneID());
		}
	}

	public void SetLevel(int Level_)
	{
		SceneManager.LoadScene(Level_);
	}
}
