/*
 * SelectLevel keeps the level in a static that outlives the load, shows the loading page and asks
 * for the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelselectionPage : MonoBehaviour
{
	public static int CurrentLevel;

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void SelectLevel(int level)
	{
		CurrentLevel = level;
		UIManager.Obj.ShowLoadingPage();
		SceneManager.LoadScene("Game");
	}
}
