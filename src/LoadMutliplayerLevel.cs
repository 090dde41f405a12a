/*
 * Opening shows this page and asks for the Game scene, which loads at the next frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMutliplayerLevel : MonoBehaviour
{
	public void Open()
	{
		gameObject.SetActive(true);
		SceneManager.LoadScene("Game");
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
