/*
 * Main menu page: Open shows the page and its Path object, hides the thank-you popup and runs menu
 * ad actions, while the play buttons set InGameUIManager.isSinglePlayer before UIManager swaps
 * pages. Claiming the thank-you reward adds coins, refreshes the coin display and plays a coin
 * animation, then closes the popup after it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPage : MonoBehaviour
{
	public GameObject Thankyoupopup;
	public GameObject CoinEffect;
	public GameObject Parent;
	public GameObject CoinInitPosi;
	public GameObject CoinEndPosi;
	
	public GameObject Path;
	
	void Awake()
	{	
		
	}
	
	
	void Start()
	{	
		
	}
	
	public void Open()
	{
		gameObject.SetActive(true);
		Path.SetActive(true);
		CloseThanksPopup();
		
		// The key is stored only once; later opens leave it as it is.
		if(!PlayerPrefs.HasKey("Thankyou"))
		{
			PlayerPrefs.SetString("Thankyou","Done");
			
		}
		
		
		if(AdManager.instance)
		{
			AdManager.instance.RunActions(AdManager.PageType.Menu,1);
		}
	}

	public void SinglePlayer()
	{
		InGameUIManager.isSinglePlayer = true;
		UIManager.Obj.ShowUpgradePage();
	}

	public void MultiPlayer()
	{
		InGameUIManager.isSinglePlayer = false;
		UIManager.Obj.ShowMultiPage();
	}

	public void Close()
	{
		gameObject.SetActive(false);
		Path.SetActive(false);
	}
	
	public void ShowThanksPopup()
	{
		Thankyoupopup.SetActive(true);
	}
	
	public void ClaimThanksCoins()
	{
		StoreManager.ADDCOINS(2000);
		
		if(UpdateMyCoins.Obj)
		{
			UpdateMyCoins.Obj.UpdateCoins();
		}
		CoinAnim();
		// 2.1 s outlasts the animation: the last of the ten coins starts at 0.9 s, lands at 1.9 s
		// and is destroyed at 2 s.
		Invoke("CloseThanksPopup",2.1f);
		
	}
	
	public void CloseThanksPopup()
	{
		Thankyoupopup.SetActive(false);
	}
	
	public void CoinAnim()
	{
	for(int i=0; i<10; i++)
		{
			GameObject coin = Instantiate(CoinEffect);
			coin.transform.SetParent(Parent.transform);	
			coin.transform.position = CoinInitPosi.transform.position;
			iTween.MoveTo(coin,iTween.Hash("position",CoinEndPosi.transform.position,"time",1,"easetype",   iTween.EaseType.linear,"delay",i*0.1f,"islocal",false));
			Destroy(coin,2);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	public void MoreGames()
	{
		
	}

}
