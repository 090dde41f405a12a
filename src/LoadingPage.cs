using UnityEngine;

/// <summary>
/// Shown on top of the current page, since UIManager opens it without hiding others.
/// </summary>
public class LoadingPage : MonoBehaviour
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
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
