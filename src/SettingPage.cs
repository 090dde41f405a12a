/*
 * Sound settings page that keeps a "true"/"false" string in PlayerPrefs under
 * StoreManager.ISPLAYING_SOUND. Start seeds it as "true", OnSoundClick flips it, and CheckSound
 * applies it to AudioListener.volume, the icon and the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPage : MonoBehaviour
{
	public Text SoundTxt;
	public Image SoundImg;
	public Sprite SoundOn;
	public Sprite SoundOff;
	void Awake()
	{	
		
	}
	// Start is called before the first frame update
	void Start()
	{	
		if (!PlayerPrefs.HasKey(StoreManager.ISPLAYING_SOUND))
		{
			PlayerPrefs.SetString(StoreManager.ISPLAYING_SOUND, "true");
		}
		
		CheckSound();
	}
	
	
	public void Open()
	{
		gameObject.SetActive(true);
		CheckSound();
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void ShowMenu()
	{
		if(UIManager.Obj)
		{
			UIManager.Obj.ShowMenuPage();
		}
	}
	
	private void CheckSound()
	{
		// The label names the action a click performs, so it reads "SOUND OFF" while sound is on.
		// Any other stored value matches neither branch and changes nothing.
		if (PlayerPrefs.GetString(StoreManager.ISPLAYING_SOUND) == "true")
		{
			if(SoundTxt!=null)
			SoundTxt.text = "SOUND OFF";
			
			SoundImg.sprite = SoundOff;
			AudioListener.volume = 1;
		}
		else if (PlayerPrefs.GetString(StoreManager.ISPLAYING_SOUND) == "false")
		{  
		    if(SoundTxt!=null)
			SoundTxt.text = "SOUND ON";
			
			SoundImg.sprite = SoundOn;
			AudioListener.volume = 0;
			
		}
	}

	public void OnSoundClick()
	{
		// Only the two known strings toggle; CheckSound then applies the new state.
		if (PlayerPrefs.GetString(StoreManager.ISPLAYING_SOUND) == "true")
		{
			PlayerPrefs.SetString(StoreManager.ISPLAYING_SOUND, "false");
			
		}
		else if (PlayerPrefs.GetString(StoreManager.ISPLAYING_SOUND) == "false")
		{
			PlayerPrefs.SetString(StoreManager.ISPLAYING_SOUND, "true");
			
		}
		
		CheckSound();	
		
		Debug.Log("Code for OnSoundClick :::");
	}

	public void MoreGames()
	{
		
	}
	
}
