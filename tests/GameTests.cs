/*
 * xUnit tests that drive the example's scene builders through Engine.Frame and the scripts' public
 * methods, checking what the player would see and keep. Engine state, PlayerPrefs and the scripts'
 * flags are static, so parallel runs are turned off, and the constructor, run anew for each test,
 * clears prefs, resets flags and time scale and reloads Menu. The helpers find scene objects by
 * component type or unique name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each thing the player does, then the rules they rest on; each loads the example's scenes afresh.</summary>
public class GameTests
{
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		InGameUIManager.isFromIngame = InGameUIManager.isPlayerFirst = InGameUIManager.isAiPlayerFirst = false;
		Time.timeScale = 1;
		Scenes.Register();
		Load("Menu");
	}

	/// <summary>
	/// The load happens inside this frame, which also wakes and starts the new scene's objects.
	/// </summary>
	static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Takes the first matching component in creation order and throws when the scene has none.
	/// </summary>
	static T Get<T>() where T : Component => Engine.Objects.Select(g => g.GetComponent<T>()).First(c => c != null);
	/// <summary>
	/// Single throws unless exactly one object has the name, so clones sharing a name are counted
	/// instead.
	/// </summary>
	static GameObject Named(string name) => Engine.Objects.Single(g => g.name == name);
	static bool Shown(string name) => Named(name).activeInHierarchy;
	static string TextOf(string name) => Named(name).GetComponent<Text>().text;
	static string Lock(int vehicle) => PlayerPrefs.GetString(StoreManager.BikeUnlock[vehicle]);

	[Fact]
	public void Start_OpensMenu_OrVehiclePageOnceAfterAGame()
	{
		Assert.True(Shown("MenuPage"));
		Assert.Equal("0", TextOf("Coins"));
		StoreManager.ADDCOINS(700);
		// With the flag set, reloading Menu opens the vehicle page instead, and the flag is
		// cleared so this happens once.
		InGameUIManager.isFromIngame = true;
		Load("Menu");
		Assert.True(Shown("UpgradePage"));
		Assert.Equal("700", TextOf("Coins"));
		Assert.False(InGameUIManager.isFromIngame);
	}

	[Fact]
	public void ThanksGift_AddsCoins_FliesThemAndClosesPopup()
	{
		Get<MenuPage>().ShowThanksPopup();
		Get<MenuPage>().ClaimThanksCoins();
		Assert.Equal(2000, StoreManager.GET_COINS());
		Assert.Equal("2000", TextOf("Coins"));
		// 98 frames of 0.02 s: all ten flown coins are at the end point by 1.96 s, gone by 2.04 s,
		// and the popup closes between 2.04 and 2.14 s.
		Scenes.Wait(1.96f);
		var coins = Engine.Objects.Where(g => g.name == "Coin(Clone)").ToList();
		Assert.Equal(10, coins.Count);
		Assert.All(coins, c => Assert.Equal(Named("CoinEndPosi").transform.position, c.transform.position));
		Scenes.Wait(0.08f);
		Assert.DoesNotContain(Engine.Objects, g => g.name == "Coin(Clone)");
		Assert.True(Shown("Thankyoupopup"));
		Scenes.Wait(0.1f);
		Assert.False(Shown("Thankyoupopup"));
	}

	[Fact]
	public void Sound_StoresTrueFirst_ThenEachTapFlips()
	{
		UIManager.Obj.ShowSettingPage();
		// Start runs only in a frame, so one is run before the stored sound value is checked.
		Engine.Frame();
		Assert.Equal("true", PlayerPrefs.GetString(StoreManager.ISPLAYING_SOUND));
		Assert.Equal("SOUND OFF", TextOf("SoundTxt"));
		// Sound on shows the label SOUND OFF; a tap mutes the listener and shows the SoundOn
		// sprite.
		Get<SettingPage>().OnSoundClick();
		Assert.Equal("SOUND ON", TextOf("SoundTxt"));
		Assert.Equal("SoundOn", Get<Image>().sprite.name);
		Assert.Equal(0, AudioListener.volume);
		Get<SettingPage>().OnSoundClick();
		Assert.Equal(1, AudioListener.volume);
		Get<SettingPage>().ShowMenu();
		Assert.True(Shown("MenuPage"));
	}

	[Fact]
	public void Sound_OtherStoredValue_ChangesNothing()
	{
		UIManager.Obj.ShowSettingPage();
		Engine.Frame();
		// With an unexpected stored word such as "maybe", the tap leaves it, the label and the
		// volume unchanged.
		PlayerPrefs.SetString(StoreManager.ISPLAYING_SOUND, "maybe");
		Get<SettingPage>().OnSoundClick();
		Assert.Equal("maybe", PlayerPrefs.GetString(StoreManager.ISPLAYING_SOUND));
		Assert.Equal("SOUND OFF", TextOf("SoundTxt"));
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void VehiclePage_WritesLocks_ShowsFirstVehicle_TapToContinueOnce()
	{
		// Opening the vehicle page writes a lock word for each vehicle: the first unlocked, the
		// last locked.
		Get<MenuPage>().SinglePlayer();
		Assert.Equal("Unlock", Lock(0));
		Assert.Equal("Lock", Lock(14));
		Assert.True(Shown("Vehicle0"));
		Assert.Equal(Named("CarPosi").transform.position, Named("Vehicle0").transform.position);
		Assert.False(Shown("PrevBtn"));
		Assert.True(Shown("NextBtn") && Shown("UnlockAllBtn") && Shown("TaptoContinueBtn"));
		UIManager.Obj.ShowUpgradePage();
		Assert.False(Shown("TaptoContinueBtn"));
	}

	[Fact]
	public void Browse_ShowsOneVehicle_PriceAndShareOnLockedOnes()
	{
		Get<MenuPage>().SinglePlayer();
		Get<UpgradePage>().Next();
		// Exactly one vehicle is active after a Next; vehicle 1 is locked, so its price from
		// BikeCost and the share button show.
		Assert.Equal(new[] { "Vehicle1" }, Engine.Objects.Where(g => g.name.StartsWith("Vehicle") && g.activeSelf).Select(g => g.name));
		Assert.True(Shown("PrevBtn") && Shown("FbshareBtn"));
		Assert.Equal("$ 1000", TextOf("PlayText"));
		Get<UpgradePage>().Next();
		Assert.False(Shown("FbshareBtn"));
		Get<UpgradePage>().Prev();
		Get<UpgradePage>().Prev();
		Assert.False(Shown("PrevBtn"));
	}

	[Fact]
	public void Browse_NextAtTheLast_StaysThere()
	{
		Get<MenuPage>().SinglePlayer();
		// Sixteen taps from vehicle 0 would pass the last index, 14; the page stops there and
		// hides Next.
		for (int i = 0; i < 16; i++)
			Get<UpgradePage>().Next();
		Assert.True(Shown("Vehicle14"));
		Assert.False(Shown("NextBtn"));
	}

	[Fact]
	public void PlayOrBuy_UnlockedPlays_LockedBuysWithCoins()
	{
		// 1500 coins against vehicle 1's cost of 1000: the first press buys it, leaves 500 and
		// stays on the page; the second press plays.
		StoreManager.ADDCOINS(1500);
		Get<MenuPage>().SinglePlayer();
		Get<UpgradePage>().Next();
		Get<UpgradePage>().ShowLevelSelection();
		Assert.Equal("Unlock", Lock(1));
		Assert.Equal("500", TextOf("Coins"));
		Assert.True(Shown("UpgradePage"));
		Get<UpgradePage>().ShowLevelSelection();
		Assert.True(Shown("LevelselectionPage"));
	}

	[Fact]
	public void PlayOrBuy_TooFewCoins_UnpaidPurchaseUnlocksNothing()
	{
		StoreManager.ADDCOINS(999);
		Get<MenuPage>().SinglePlayer();
		Get<UpgradePage>().Next();
		Get<UpgradePage>().ShowLevelSelection();
		Assert.Equal(999, StoreManager.GET_COINS());
		Assert.Equal("Lock", Lock(1));
		Assert.True(Shown("UpgradePage"));
	}

	[Fact]
	public void UnlockAll_Paid_UnlocksEveryVehicle_AndHidesTheButton()
	{
		Get<MenuPage>().SinglePlayer();
		Engine.Frame();
		// With Pays set the purchase callback runs, and every BikeUnlock key must then read
		// Unlock.
		AdManager.instance.Pays = true;
		Get<UpgradePage>().UnlockAllCars();
		Assert.All(StoreManager.BikeUnlock, key => Assert.Equal("Unlock", PlayerPrefs.GetString(key)));
		Assert.Equal("Done", PlayerPrefs.GetString("Unlockallcars"));
		UIManager.Obj.ShowUpgradePage();
		Assert.False(Shown("UnlockAllBtn"));
	}

	[Fact]
	public void Share_UnlocksTheSharedVehicle_EvenAfterBrowsingOn()
	{
		Get<MenuPage>().SinglePlayer();
		Get<UpgradePage>().Next();
		// Shares vehicle 1, then vehicle 5 after four Nexts, and browses back to 2; after 3.1 s
		// both shared vehicles are unlocked while the one on show stays locked at its own price.
		Get<UpgradePage>().ShareToUnlcok();
		for (int i = 0; i < 4; i++)
			Get<UpgradePage>().Next();
		Get<UpgradePage>().ShareToUnlcok();
		for (int i = 0; i < 3; i++)
			Get<UpgradePage>().Prev();
		Scenes.Wait(3.1f);
		Assert.Equal("Unlock", Lock(1));
		Assert.Equal("Unlock", Lock(5));
		Assert.Equal("Lock", Lock(2));
		Assert.Equal("$ 2000", TextOf("PlayText"));
	}

	[Fact]
	public void Level_LoadsTheGame()
	{
		Get<LevelselectionPage>().SelectLevel(2);
		Assert.Equal(2, LevelselectionPage.CurrentLevel);
		Assert.True(Shown("LoadingPage"));
		Engine.Frame();
		Assert.Equal("Game", Engine.SceneName);
	}

	[Fact]
	public void Multiplayer_BetThenVehicle_LoadsTheGame()
	{
		Get<MenuPage>().MultiPlayer();
		Get<MultiplayerPage>().SelectBet(500);
		Assert.Equal(500, MultiplayerPage.BetAmount);
		Get<UpgradePage>().ShowLevelSelection();
		Assert.True(Shown("LoadMutliplayerLevel"));
		Engine.Frame();
		Assert.Equal("Game", Engine.SceneName);
	}

	[Fact]
	public void StoreAndLoading_OpenOverThePage_UntilTheNextShow()
	{
		UIManager.Obj.ShowStorePage();
		UIManager.Obj.ShowLoadingPage();
		Assert.True(Shown("MenuPage") && Shown("StorePage") && Shown("LoadingPage"));
		UIManager.Obj.ShowSettingPage();
		Assert.False(Shown("StorePage") || Shown("LoadingPage"));
	}

	[Fact]
	public void Pause_StopsTime_ContinueOrRetry()
	{
		Load("Game");
		Get<PausePage>().Open();
		Assert.Equal(0, Time.timeScale);
		Get<PausePage>().ContinueTheGame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PausePage") || InGameUIManager.isGamepause);
		Get<PausePage>().Open();
		Get<PausePage>().Retry();
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("LevelFailPage"));
	}

	[Fact]
	public void MultiplayerPause_RetryLosesTheRace()
	{
		Load("Game");
		Get<MultiplayerPause>().Open();
		Get<MultiplayerPause>().ContinueTheGame();
		Assert.False(Shown("MultiplayerPause"));
		Get<MultiplayerPause>().Open();
		Get<MultiplayerPause>().Retry();
		Assert.Equal("You Lost", TextOf("Tittle"));
		Assert.Equal("0", TextOf("RewardCoins"));
		// TrophyBtn is the only Button in the Game scene, so Get<Button> finds it.
		Assert.False(Get<Button>().interactable);
	}

	[Fact]
	public void ContinueOffer_CountsDown_ThenFails()
	{
		Load("Game");
		Get<ResumePage>().Open();
		foreach (var count in new[] { "4", "3", "2", "1" })
		{
			// The counter reads 4 at 0.5 s, 3 at 1.5 s and so on, each checked half a second into
			// its second.
			Scenes.Wait(0.5f);
			Assert.Equal(count, TextOf("CounterText"));
			Scenes.Wait(0.5f);
		}
		// At 4.2 s the count is 0 and the fill empty, yet the fail page waits; by 4.6 s it has
		// replaced the offer.
		Scenes.Wait(0.2f);
		Assert.Equal("0", TextOf("CounterText"));
		Assert.Equal(0, Get<Image>().fillAmount);
		Assert.False(Shown("LevelFailPage"));
		Scenes.Wait(0.4f);
		Assert.False(Shown("ResumePage"));
		Assert.True(Shown("LevelFailPage"));
	}

	[Fact]
	public void ContinueOffer_FinishedVideoContinues_SkippedOneFails()
	{
		Load("Game");
		Get<ResumePage>().Open();
		Get<ResumePage>().WatchVideo();
		// A watched video closes the offer, and over five seconds the fail page never appears.
		Scenes.Wait(5);
		Assert.False(Shown("ResumePage") || Shown("LevelFailPage"));
		AdManager.instance.VideoWatched = false;
		Get<ResumePage>().Open();
		Get<ResumePage>().WatchVideo();
		// A skipped video leaves the fill full and brings the fail page between 0.4 and 0.6 s
		// later.
		Scenes.Wait(0.4f);
		Assert.Equal(1, Get<Image>().fillAmount);
		Assert.False(Shown("LevelFailPage"));
		Scenes.Wait(0.2f);
		Assert.False(Shown("ResumePage"));
		Assert.True(Shown("LevelFailPage"));
	}

	[Fact]
	public void MultiplayerResult_WinCreditsTheBet_NextGoesToMenu()
	{
		// The bet is static, so it is set before the load and survives it.
		MultiplayerPage.BetAmount = 500;
		Load("Game");
		InGameUIManager.isPlayerFirst = true;
		InGameUIManager.Obj.ShowMultiplayerPage();
		Assert.Equal("You Won", TextOf("Tittle"));
		Assert.Equal("Race Again", TextOf("ButtonTittle"));
		Assert.Equal("500", TextOf("RewardCoins"));
		Assert.Equal(500, StoreManager.GET_COINS());
		Assert.Equal(10, Engine.Objects.Count(g => g.name == "Coin(Clone)"));
		Get<MultiplayerComplete>().Next();
		Assert.True(Shown("LoadingPage"));
		Engine.Frame();
		Assert.True(Shown("MenuPage"));
	}

	[Fact]
	public void MultiplayerResult_NeitherFirst_KeepsTheLabels()
	{
		Load("Game");
		InGameUIManager.Obj.ShowMultiplayerPage();
		Assert.Equal("Result", TextOf("Tittle"));
		Assert.True(Get<Button>().interactable);
	}

	[Fact]
	public void LevelFail_Home_OpensTheVehiclePage()
	{
		Load("Game");
		Get<LevelFailPage>().Home();
		Assert.True(Shown("LoadingPage"));
		Engine.Frame();
		Assert.True(Shown("UpgradePage"));
	}

	[Fact]
	public void LowFuel_BlinksWhileActive()
	{
		Load("Game");
		// Activating LowFuel gives it OnEnable; the fuel object is on at 0.35 s and off at 0.65 s.
		Named("LowFuel").SetActive(true);
		Scenes.Wait(0.35f);
		Assert.True(Named("FuleObject").activeSelf);
		Scenes.Wait(0.3f);
		Assert.False(Named("FuleObject").activeSelf);
		Scenes.Wait(0.3f);
		// Deactivating the indicator stops its coroutines, and 0.6 s later the fuel object's own
		// flag is on.
		Named("LowFuel").SetActive(false);
		Scenes.Wait(0.6f);
		Assert.True(Named("FuleObject").activeSelf);
	}
}
