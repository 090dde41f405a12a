using UnityEngine;

public class MultiplayerPage : MonoBehaviour
{
	/// <summary>
	/// Credited by MultiplayerComplete when the player wins.
	/// </summary>
	public static int BetAmount;

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void SelectBet(int amount)
	{
		BetAmount = amount;
		UIManager.Obj.ShowUpgradePage();
	}
}
