using UnityEngine;

public class PausePage : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// A timeScale of 0 freezes physics and timed play until Close sets it back to 1.
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
        Time.timeScale = 0;
    }
    public void Close()
    {
        gameObject.SetActive(false);
        InGameUIManager.isGamepause = false;
        Time.timeScale = 1;
    }

    public void Retry()
    {
        // Close runs first so time is running again before the fail page shows.
        Close();
        InGameUIManager.Obj.ShowLevelFailPage();
    }

    public void ContinueTheGame()
    {
        Close();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
