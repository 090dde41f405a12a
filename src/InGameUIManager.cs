using UnityEngine;

public class InGameUIManager : MonoBehaviour
{
	public static InGameUIManager Obj;

	public static bool isSinglePlayer;
	public static bool isFromIngame;
	public static bool isPlayerFirst;
	public static bool isAiPlayerFirst;
	public static bool isGamepause;
	public static bool IsResume;

	public ResumePage _resumepage;
	public MultiplayerComplete _multiplayercomplete;
	public LevelFailPage _levelfailpage;
	public LoadingPage _loadingpage;

	void Awake()
	{
		Obj = this;
	}

	public void ShowLoadingPage()
	{
		_loadingpage.Open();
	}

	public void ShowMultiplayerPage()
	{
		_multiplayercomplete.Open();
	}

	public void ShowLevelFailPage()
	{
		_levelfailpage.Open();
	}

	/// <summary>
	/// Called through Invoke when the continue offer runs out or its video is skipped.
	/// </summary>
	public void ClosePreLeveFail()
	{
		_resumepage.Close();
		ShowLevelFailPage();
	}

	/// <summary>
	/// After a finished video play goes on, unpaused as the pause pages leave it.
	/// </summary>
	public void ContinueTheGame()
	{
		isGamepause = false;
	}
}
