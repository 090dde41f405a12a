using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelFailPage : MonoBehaviour
{
	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Back to the menu scene, which opens the vehicle page once since isFromIngame is set.
	/// </summary>
	public void Home()
	{
		InGameUIManager.isFromIngame = true;
		InGameUIManager.Obj.ShowLoadingPage();
		SceneManager.LoadScene("Menu");
		Close();
	}
}
