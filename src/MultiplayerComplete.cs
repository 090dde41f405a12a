/*
 * Runs the multiplayer result panel: Open shows it, sets win or loss text from the shared
 * InGameUIManager flags, credits the bet to the store and plays a coin animation on a win, then
 * triggers ads if an AdManager exists. Next shows the loading page, loads the Menu scene and hides
 * the more-games ad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MultiplayerComplete : MonoBehaviour
{
    public Text Tittle;
    public Text ButtonTittle;
    public Text RewardCoins;
    public Button TrophyBtn;

    public Transform CoinEffect;
    public Transform PlayerInitPosi;
    public Transform EndPosi;
    public Transform Parent;
    List<Transform> TempCoins;
    void Start()
    {
       
    }

    public void Open()
    {
        gameObject.SetActive(true);

        // The player's win is tested first, so it takes precedence; with neither flag set, the
        // texts keep their earlier values and nothing is credited.
        if (InGameUIManager.isPlayerFirst)
        {
            Tittle.text = "You Won";
            ButtonTittle.text = "Race Again";
            StoreManager.ADDCOINS(MultiplayerPage.BetAmount);
            RewardCoins.text = MultiplayerPage.BetAmount.ToString();
            CoinAnim();
        }
        else if (InGameUIManager.isAiPlayerFirst)
        {
            Tittle.text = "You Lost";
            ButtonTittle.text = "Race Again";
            RewardCoins.text = "0";
            TrophyBtn.interactable = false;
        }

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LC, LevelselectionPage.CurrentLevel, 0);
            AdManager.instance.ShowLCMoreGames();
        }
    }

   


    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Next()
    {
        InGameUIManager.isFromIngame = false;
        InGameUIManager.Obj.ShowLoadingPage();
        SceneManager.LoadScene("Menu");
        if (AdManager.instance)
        {
            AdManager.instance.HideLCMoreGames();
        }
        Close();
    }  
    public void CoinAnim()
    {
        for(int i=0; i < 10; i++)
        {
            Transform coin = Instantiate(CoinEffect);
            coin.SetParent(Parent);
            coin.position = PlayerInitPosi.position;

            // Coin i starts 0.1 s after coin i-1, so the tenth starts at 0.9 s and lands at 1.9 s,
            // before the 2 s Destroy below.
            iTween.MoveTo(coin.gameObject, iTween.Hash("position", EndPosi.position, "time", 1, "easetype", iTween.EaseType.linear, "delay", i * 0.1f, "islocal", false));
            Destroy(coin.gameObject, 2);
        }
    }
    void Update()
    {
        
    }
}
