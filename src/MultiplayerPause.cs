/*
 * Pause panel: Close clears the shared pause flag, and Retry records the race as an AI win before
 * showing the multiplayer page.
 */
using UnityEngine;

public class MultiplayerPause : MonoBehaviour
{
    void Start()
    {

    }

   public void Open()
    {       
        gameObject.SetActive(true);
    }
    public void Close()
    {
        gameObject.SetActive(false);
        InGameUIManager.isGamepause = false;
    }

    public void Retry()
    {
        Close();
        InGameUIManager.isAiPlayerFirst = true;
        InGameUIManager.isPlayerFirst = false;
        InGameUIManager.Obj.ShowMultiplayerPage();
    }

    public void ContinueTheGame()
    {
        Close();
    }

    void Update()
    {
        
    }
}
