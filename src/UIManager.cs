/*
 * Scene-level page switcher: Awake publishes the instance as Obj, and each Show method hides all
 * eight pages before opening one, except the store and loading pages, which open on top.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public static UIManager Obj;

	public MenuPage _menupage;
	public LevelselectionPage _levelselectionpage;
	public SettingPage _settingpage;
	public UpgradePage _upgradepage;
	public StorePage _storepage;
	public LoadingPage _loadingpage;
	public MultiplayerPage _multiplayerpage;
	public LoadMutliplayerLevel _loadmultilevel;
	void Awake()
	{
		// This is set in Awake so other scripts' Start calls can reach UIManager.Obj.
		Obj = this;
	}
	// Use this for initialization
	void Start()
	{	
		// After returning from gameplay the upgrade page opens instead of the menu, and the flag
		// is cleared so later loads start at the menu.
		if(!InGameUIManager.isFromIngame)
		{
			
			ShowMenuPage();
		}
		else
		{
			ShowUpgradePage();
			InGameUIManager.isFromIngame = false;
		}
		
		LevelCompletePage.isBonusLevel = false;
		

	}


void HideAll()
	{	
		_menupage.Close();
		_levelselectionpage.Close();
		_settingpage.Close();
		_upgradepage.Close();
		_storepage.Close();
		_loadingpage.Close();
		_multiplayerpage.Close();
		_loadmultilevel.Close();
	}
	public void ShowMenuPage()
	{
		HideAll();
		 _menupage.Open();
	}

public void ShowLevelSelectionPage()
	{
		HideAll();
		 _levelselectionpage.Open();
	}

public void ShowSettingPage()
	{
		HideAll();
		 _settingpage.Open();
	}

public void ShowUpgradePage()
	{
		HideAll();
		 _upgradepage.Open();
	}

public void ShowStorePage()
	{
		 _storepage.Open();
	}

	public void ShowLoadingPage()
	{
		_loadingpage.Open();
	}

	public void ShowMultiPage()
	{
		HideAll();
		_multiplayerpage.Open();
	}

	public void ShowLoadMultiLevel()
	{
		HideAll();
		_loadmultilevel.Open();
	}
}
