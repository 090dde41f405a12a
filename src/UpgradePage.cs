/*
 * Shows one vehicle model at a time at the CarPosi spawn point, lets the player page through them,
 * and starts play with, buys or unlocks the shown one. Each slot's lock state is kept as an
 * "Unlock" or "Lock" string in PlayerPrefs under the StoreManager.BikeUnlock key of the same
 * index. Open seeds missing keys and resets to slot 0, Next and Prev move Index, and each of these
 * ends in AssignLocks, which refreshes the UI from the stored states. Start stores the instance in
 * Obj so the static UNLOCK_ALL_CARS can refresh the page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePage : MonoBehaviour {

	/// <summary>
	/// Default state per slot, used only when no key exists yet, so only slot 0 starts unlocked. It
	/// is indexed alongside AllUpgrades, so Open throws if AllUpgrades has more than 15 entries.
	/// </summary>
	string[] UpgradeLocks =new string[15] {"Unlock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock" };

	public GameObject[] AllUpgrades;

	public Text PlayText;

	int Index;
	/// <summary>
	/// Filled by ShareToUnlcok and emptied first-in-first-out by each delayed UnlockCar, so two
	/// shares within 3 seconds unlock both slots in order.
	/// </summary>
	Queue<int> SharedIndexes = new Queue<int> ();
	int CarUnlockCount;

	public GameObject UnlockAllPopup;

	public GameObject CarPosi;


	public GameObject NextBtn,PrevBtn,UnlockAllBtn,TaptoContinueBtn;

	public static int SelectedCar;
	static int PageOpenCount = 0;

	public static UpgradePage Obj;
	public GameObject FbshareBtn;
	void Start () {
		Obj = this;
	}

	public void Open () {

		gameObject.SetActive (true);

		FbshareBtn.SetActive (false);

		HideUnlockAllPopup();


		CarUnlockCount = 0;
		for (int i = 0; i < AllUpgrades.Length; i++) {

			// Only missing keys are written, so unlocks from earlier sessions are kept when the
			// page reopens.
			if (!PlayerPrefs.HasKey (StoreManager.BikeUnlock [i]))
				PlayerPrefs.SetString (StoreManager.BikeUnlock [i], UpgradeLocks[i]);
		}

		for (int i = 0; i < AllUpgrades.Length; i++)
			AllUpgrades [i].SetActive (false);


		Index = 0;
		AllUpgrades [Index].transform.position = CarPosi.transform.position;
		AllUpgrades [Index].transform.rotation = CarPosi.transform.rotation;
		AllUpgrades [Index].SetActive (true);

		AssignLocks ();

		PrevBtn.SetActive (false);
		NextBtn.SetActive (true);





		if (!PlayerPrefs.HasKey ("Unlockallcars"))
			PlayerPrefs.SetString ("Unlockallcars", "Lock");

		if (PlayerPrefs.GetString ("Unlockallcars") != "Done") {
			UnlockAllBtn.SetActive (true);
		} else {
			UnlockAllBtn.SetActive (false);
		}



		// The first Open ever writes the key and shows the hint; every later Open hides it.
		if (!PlayerPrefs.HasKey ("Taptocontinue")) {
			PlayerPrefs.SetString ("Taptocontinue","Done");
			TaptoContinueBtn.SetActive (true);
		}
		else
			TaptoContinueBtn.SetActive (false);



		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.Upgrade, 1, 0);
		}

	}

	public void Close () {

		gameObject.SetActive (false);
	}


	void ShowUnlockAllPopup () {

		UnlockAllPopup.SetActive (true);
	}

	public void HideUnlockAllPopup () {

		UnlockAllPopup.SetActive (false);
	}




	public void Next () {

		// Index stops at the last slot, and the Next button is hidden once that slot is reached.
		if (Index < AllUpgrades.Length-1) 
			Index++;

		for (int i = 0; i < AllUpgrades.Length; i++)
			AllUpgrades [i].SetActive (false);

		if (Index > 0)
			PrevBtn.SetActive (true);

		if (Index >= AllUpgrades.Length-1) 
			NextBtn.SetActive (false);


		AllUpgrades [Index].transform.position = CarPosi.transform.position;
		AllUpgrades [Index].transform.rotation = CarPosi.transform.rotation;
		AllUpgrades [Index].SetActive (true);

		AssignLocks ();
	}

	public void Prev () {

		if (Index > 0) 
			Index--;

		for (int i = 0; i < AllUpgrades.Length; i++)
			AllUpgrades [i].SetActive (false);

		if (Index <= 0)
			PrevBtn.SetActive (false);

		// Index is never negative here, so the Next button is shown after every Prev.
		if (Index >= 0) 
			NextBtn.SetActive (true);


		AllUpgrades [Index].transform.position = CarPosi.transform.position;
		AllUpgrades [Index].transform.rotation = CarPosi.transform.rotation;
		AllUpgrades [Index].SetActive (true);


		AssignLocks ();
	}




	public void ShowLevelSelection () {


		// An unlocked slot is remembered in SelectedCar and opens single- or multiplayer level
		// selection. A locked slot is bought if StoreManager can deduct its cost, and if it
		// cannot, the unlock-all purchase starts instead.
		if (PlayerPrefs.GetString(StoreManager.BikeUnlock[Index]) == "Unlock") {
			SelectedCar = Index;

			if (InGameUIManager.isSinglePlayer) {
				UIManager.Obj.ShowLevelSelectionPage ();
			} else {
				UIManager.Obj.ShowLoadMultiLevel ();
			}

		} else if (StoreManager.CHECK_AND_DEDUCTCOINS(StoreManager.BikeCost[Index])) {

			PlayerPrefs.SetString (StoreManager.BikeUnlock [Index], "Unlock");
			AssignLocks ();

			if(UpdateMyCoins.Obj)
				UpdateMyCoins.Obj.UpdateCoins ();
			
		} else {
			Debug.Log ("Oepn Store Page...");
				UnlockAllCars ();
		}
	}



	public void UnlockAllCars () {
		Debug.Log ("unlock all Here....");

		if (AdManager.instance) {
			AdManager.instance.BuyItem (1, true, null);
		}

	}


	/// <summary>
	/// Writes every key even when no page instance exists; the refresh only runs once Start has set
	/// Obj.
	/// </summary>
	public static void UNLOCK_ALL_CARS () {
		for (int i = 0; i < StoreManager.BikeUnlock.Length; i++) {
			PlayerPrefs.SetString (StoreManager.BikeUnlock [i], "Unlock");
		}
		if (Obj)
			Obj.AssignLocks ();
	}


	public void AssignLocks () {

		CarUnlockCount = 0;
		for (int i = 0; i < AllUpgrades.Length; i++) {

			if (PlayerPrefs.GetString (StoreManager.BikeUnlock [i]) == "Unlock") {
				if (AllUpgrades [i].GetComponent<Button> ())
					AllUpgrades [i].GetComponent<Button> ().interactable = true;

				CarUnlockCount++;
			} else { 
				if (AllUpgrades [i].GetComponent<Button> ())
					AllUpgrades [i].GetComponent<Button> ().interactable = false;
			}
		}





		// The share offer appears only while slot 1 or slot 5 is shown and still locked.
		if((Index == 1 && PlayerPrefs.GetString (StoreManager.BikeUnlock [Index]) != "Unlock") || (Index == 5 && PlayerPrefs.GetString (StoreManager.BikeUnlock [Index]) != "Unlock"))
			FbshareBtn.SetActive (true);
		else 
			FbshareBtn.SetActive (false);



		// Once every slot counts as unlocked, this flag makes the next Open hide UnlockAllBtn.
		if (CarUnlockCount >= AllUpgrades.Length) {

			PlayerPrefs.SetString ("Unlockallcars", "Done");
		}



		// An unlocked slot hides the price label's parent; a locked slot with cost 500 shows "$
		// 500".
		if (PlayerPrefs.GetString (StoreManager.BikeUnlock [Index]) == "Unlock") {
			PlayText.text = "PLAY";
			PlayText.gameObject.transform.parent.gameObject.SetActive (false);
		} else {
			PlayText.gameObject.transform.parent.gameObject.SetActive (true);
			PlayText.text = "$ " + StoreManager.BikeCost[Index].ToString ();
		}


	}


	public void ShareToUnlcok () {
		AdManager.instance.FacebookShare (0);

		// Unlocks the shared vehicle after a fixed 3 second delay, whatever the share result, even
		// if the player browsed on or shared another one meanwhile.
		SharedIndexes.Enqueue (Index);
		Invoke ("UnlockCar", 3);

	}

	/// <summary>
	/// Runs through Invoke. It hides the share and price controls whichever slot is dequeued,
	/// because AssignLocks recomputes both for the current Index.
	/// </summary>
	void UnlockCar () {
		FbshareBtn.SetActive (false);
		PlayText.gameObject.transform.parent.gameObject.SetActive (false);
		PlayerPrefs.SetString (StoreManager.BikeUnlock [SharedIndexes.Dequeue ()], "Unlock");
		AssignLocks ();
	}
}
