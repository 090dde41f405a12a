// The start: does Unity's part. It builds the scenes as a scene file would, loads "Menu", runs
// frames and takes the player's clicks from standard input, a line at a time:
//   Target.Member [value]   calls a public method of a component type or GameObject name in the
//                           scene, as a button's On Click does, or sets a public field
//   wait SECONDS            runs that many seconds of frames
// After each line it runs a frame and prints the scene.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builders must be in Engine.Scenes before a load, which looks the scene name up there.
Scenes.Register();
SceneManager.LoadScene("Menu");
// LoadScene only records the name; this frame builds Menu and gives its objects Awake, OnEnable,
// Start and Update before the first print.
Engine.Frame();
Scenes.Print();
for (string line; (line = Console.ReadLine()) != null;)
{
	if (line.Trim() == "")
		continue;
	Console.WriteLine("> " + line.Trim());
	// When Run throws, no frame runs for that line, but the scene is still printed.
	try
	{
		Scenes.Run(line.Trim());
		Engine.Frame();
	}
	catch (Exception e)
	{
		// Reflection calls wrap the script's exception, so the inner message is the useful one.
		Console.WriteLine("can't: " + (e.InnerException ?? e).Message);
	}
	Scenes.Print();
}

public static class Scenes
{
	public static void Register()
	{
		Engine.Scenes["Menu"] = Menu;
		Engine.Scenes["Game"] = Game;
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.Objects; position is a world position,
	/// and a null parent leaves it at the root.
	/// </summary>
	static GameObject New(string name, Component parent = null, Vector3 position = default)
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent?.transform);
		g.transform.position = position;
		return g;
	}

	/// <summary>
	/// AddComponent's Wake does nothing while a scene is loading, so a builder's scripts get Awake
	/// only in the next frame, after every field is wired.
	/// </summary>
	static T Add<T>(string name, Component parent = null) where T : Component, new() => New(name, parent).AddComponent<T>();

	static Text Label(string name, Component parent, string text)
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>An asset, as a prefab is: not in the scene.</summary>
	static GameObject Prefab(string name)
	{
		// Out of Engine.Objects it gets no frames and is never printed or found by Run; the clones
		// Instantiate makes of it do join the scene.
		var g = New(name);
		Engine.Objects.Remove(g);
		return g;
	}

	static void Menu()
	{
		var ui = Add<UIManager>("UIManager");
		Add<AdManager>("AdManager");
		var menu = ui._menupage = Add<MenuPage>("MenuPage");
		menu.Thankyoupopup = New("Thankyoupopup", menu);
		menu.CoinEffect = Prefab("Coin");
		menu.Parent = menu.gameObject;
		menu.CoinInitPosi = New("CoinInitPosi", menu, new Vector3(0, -100, 0));
		menu.CoinEndPosi = New("CoinEndPosi", menu, new Vector3(-300, 250, 0));
		menu.Path = New("Path");
		ui._levelselectionpage = Add<LevelselectionPage>("LevelselectionPage");
		var setting = ui._settingpage = Add<SettingPage>("SettingPage");
		setting.SoundTxt = Label("SoundTxt", setting, "SOUND");
		setting.SoundImg = Add<Image>("SoundImg", setting);
		setting.SoundOn = new Sprite { name = "SoundOn" };
		setting.SoundOff = new Sprite { name = "SoundOff" };
		var upgrade = ui._upgradepage = Add<UpgradePage>("UpgradePage");
		// Fifteen vehicle buttons, one per entry of StoreManager.BikeUnlock and BikeCost.
		upgrade.AllUpgrades = Enumerable.Range(0, 15).Select(i => Add<Button>("Vehicle" + i, upgrade).gameObject).ToArray();
		// The price label hangs under a PriceTag child of the page, not under the page itself.
		upgrade.PlayText = Label("PlayText", New("PriceTag", upgrade).transform, "PLAY");
		upgrade.UnlockAllPopup = New("UnlockAllPopup", upgrade);
		upgrade.CarPosi = New("CarPosi", upgrade, new Vector3(0, 1, 5));
		upgrade.NextBtn = New("NextBtn", upgrade);
		upgrade.PrevBtn = New("PrevBtn", upgrade);
		upgrade.UnlockAllBtn = New("UnlockAllBtn", upgrade);
		upgrade.TaptoContinueBtn = New("TaptoContinueBtn", upgrade);
		upgrade.FbshareBtn = New("FbshareBtn", upgrade);
		ui._storepage = Add<StorePage>("StorePage");
		ui._loadingpage = Add<LoadingPage>("LoadingPage");
		ui._multiplayerpage = Add<MultiplayerPage>("MultiplayerPage");
		ui._loadmultilevel = Add<LoadMutliplayerLevel>("LoadMutliplayerLevel");
		var coins = Add<UpdateMyCoins>("Coins");
		// The text shares its object with UpdateMyCoins, so the Coins print line shows it.
		coins.CoinsTxt = coins.gameObject.AddComponent<Text>();
	}

	static void Game()
	{
		var ui = Add<InGameUIManager>("InGameUIManager");
		Add<AdManager>("AdManager");
		var resume = ui._resumepage = Add<ResumePage>("ResumePage");
		resume.FillImgae = Add<Image>("FillImage", resume);
		resume.CounterText = Label("CounterText", resume, "");
		var result = ui._multiplayercomplete = Add<MultiplayerComplete>("MultiplayerComplete");
		result.Tittle = Label("Tittle", result, "Result");
		result.ButtonTittle = Label("ButtonTittle", result, "Next");
		result.RewardCoins = Label("RewardCoins", result, "");
		result.TrophyBtn = Add<Button>("TrophyBtn", result);
		result.CoinEffect = Prefab("Coin").transform;
		result.PlayerInitPosi = New("PlayerInitPosi", result, new Vector3(0, -100, 0)).transform;
		result.EndPosi = New("EndPosi", result, new Vector3(-300, 250, 0)).transform;
		result.Parent = result.transform;
		ui._levelfailpage = Add<LevelFailPage>("LevelFailPage");
		ui._loadingpage = Add<LoadingPage>("LoadingPage");
		var fuel = Add<LowFuelIndicator>("LowFuel");
		fuel.FuleObject = New("FuleObject", fuel);
		fuel.FuleObject.SetActive(false);
		// Deactivated while loading, these get Awake and OnEnable only when later activated;
		// PausePage and MultiplayerPause are held by no field and are found by type.
		foreach (var page in new Component[] { Add<PausePage>("PausePage"), Add<MultiplayerPause>("MultiplayerPause"), resume, result, ui._levelfailpage, ui._loadingpage, fuel })
			page.gameObject.SetActive(false);
	}

	/// <summary>
	/// Counts frames, not game time: 0.5 gives 25 frames, and with timeScale 0 the frames still run
	/// while game time stands still.
	/// </summary>
	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds * 50); i > 0; i--)
			Engine.Frame();
	}

	/// <summary>Follows one typed line; throws with the reason when it can't.</summary>
	public static void Run(string line)
	{
		// At most two parts, so a value may hold spaces.
		var words = line.Split(' ', 2);
		var value = words.Length > 1 ? words[1] : null;
		if (words[0] == "wait")
		{
			// Invariant culture reads a dot as the decimal mark.
			Wait(float.Parse(value, CultureInfo.InvariantCulture));
			return;
		}
		var member = words[0].Split('.');
		if (member.Length != 2)
			throw new ArgumentException("write Target.Member [value] or wait SECONDS");
		// The first component with that type name, in creation order, wins, else a GameObject of
		// that name; the cast gives both sides of ?? one type.
		object target = (UnityEngine.Object)Engine.Objects.SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == member[0])
			?? Engine.Objects.FirstOrDefault(g => g.name == member[0]);
		// Without a scene instance the type comes from the game's assembly, so a static field such
		// as MultiplayerPage.BetAmount can still be set.
		var type = target?.GetType() ?? typeof(UIManager).Assembly.GetType(member[0]) ?? throw new ArgumentException("no " + member[0] + " in the scene");
		if (type.GetField(member[1]) is FieldInfo field)
		{
			field.SetValue(target, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
			return;
		}
		// An instance method taking no argument when no value was typed and one otherwise; the
		// first match is taken.
		var method = type.GetMethods().FirstOrDefault(m => m.Name == member[1] && !m.IsStatic && m.GetParameters().Length == (value == null ? 0 : 1))
			?? throw new ArgumentException("no public method " + member[1] + (value == null ? "()" : "(value)") + " on " + member[0]);
		if (target == null)
			throw new ArgumentException("no " + member[0] + " in the scene");
		// The text is converted to the parameter type, so "LevelselectionPage.SelectLevel 2"
		// passes the int 2.
		method.Invoke(target, value == null ? null : new[] { Convert.ChangeType(value, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
	}

	public static void Print()
	{
		Console.WriteLine(FormattableString.Invariant($"scene {Engine.SceneName} | coins {StoreManager.GET_COINS()} | time scale {Time.timeScale} | volume {AudioListener.volume}"));
		// Only objects active in the hierarchy are listed, so a hidden page hides its children
		// too.
		foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
		{
			var line = "  " + g.name;
			if (g.GetComponent<Text>() is Text text)
				line += " \"" + text.text + "\"";
			if (g.GetComponent<Image>() is Image image)
				line += FormattableString.Invariant($" fill {image.fillAmount:0.##}") + (image.sprite ? " " + image.sprite.name : "");
			if (g.GetComponent<Button>() is Button button && !button.interactable)
				line += " (off)";
			if (!g.transform.position.Equals(default(Vector3)))
				line += " at " + g.transform.position;
			Console.WriteLine(line);
		}
	}
}
