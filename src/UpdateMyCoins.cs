/*
 * Displays the stored coin count in a UI text, refreshing on start, on each enable, and whenever
 * other code calls UpdateCoins.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateMyCoins : MonoBehaviour {
	public Text CoinsTxt;

	public static UpdateMyCoins Obj;

	void Awake(){
		// The last instance to wake replaces any earlier one here.
		Obj = this;
	}

	void Start () {
		UpdateCoins ();
	}

	void OnEnable(){
		UpdateCoins ();
	}

	public void UpdateCoins(){
		if (CoinsTxt != null) {
			CoinsTxt.text = StoreManager.GET_COINS ().ToString ();
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
