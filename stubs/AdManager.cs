// Plain stand-in of the ads, in-app purchase and share services: it logs what the service would
// do. The reward video answers with VideoWatched; a purchase answers unpaid, and only a test, through
// the internal Pays, can make it pay.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public enum PageType { Menu, Upgrade, PreLF, LC }

	public static AdManager instance;
	/// <summary>true: the reward video is watched to the end; false: it is skipped.</summary>
	public bool VideoWatched = true;
	internal bool Pays;

	void Awake()
	{
		instance = this;
	}

	public void RunActions(PageType page, int level, int extra = 0)
	{
		Debug.Log("ads: " + page + " page, level " + level);
	}

	public void ShowLCMoreGames()
	{
		Debug.Log("ads: more games shown");
	}

	public void HideLCMoreGames()
	{
		Debug.Log("ads: more games hidden");
	}

	public void FacebookShare(int id)
	{
		Debug.Log("share: " + id);
	}

	public void ShowRewardVideoWithCallback(System.Action<bool> callback)
	{
		Debug.Log("ads: reward video " + (VideoWatched ? "watched" : "skipped"));
		callback(VideoWatched);
	}

	/// <summary>Item 1 is every vehicle; paid, it calls the purchase callback UpgradePage.UNLOCK_ALL_CARS.</summary>
	public void BuyItem(int item, bool consumable, System.Action<bool> callback)
	{
		Debug.Log("purchase: item " + item + (Pays ? " paid" : " unpaid"));
		if (Pays && item == 1)
			UpgradePage.UNLOCK_ALL_CARS();
		callback?.Invoke(Pays);
	}
}
