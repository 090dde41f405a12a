using UnityEngine;

/// <summary>
/// The coins and the vehicles' prices and lock keys; coins and locks are kept in PlayerPrefs.
/// </summary>
public static class StoreManager
{
	public const string ISPLAYING_SOUND = "IsPlayingSound";
	const string COINS = "Coins";

	public static string[] BikeUnlock = { "Bike0", "Bike1", "Bike2", "Bike3", "Bike4", "Bike5", "Bike6", "Bike7", "Bike8", "Bike9", "Bike10", "Bike11", "Bike12", "Bike13", "Bike14" };
	public static int[] BikeCost = { 0, 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 12000, 14000, 16000, 18000 };

	public static int GET_COINS()
	{
		return PlayerPrefs.GetInt(COINS);
	}

	public static void ADDCOINS(int coins)
	{
		PlayerPrefs.SetInt(COINS, GET_COINS() + coins);
	}

	/// <summary>
	/// Deducts the cost and answers true when the coins reach it; else leaves them unchanged.
	/// </summary>
	public static bool CHECK_AND_DEDUCTCOINS(int cost)
	{
		if (GET_COINS() < cost)
			return false;
		ADDCOINS(-cost);
		return true;
	}
}
