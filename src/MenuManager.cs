using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

	public GameObject levelScreen;
	public GameObject MenuButtons;
	public GameObject Loading;
	public GameObject Setting;
	public Sprite SoundOff;
	public Sprite SoundOn;
	public GameObject[] levelimage;


	void Awake () {
		GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = false;
		GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = false;
		if(PlayerPrefs.GetString("Next") == "true")
		{
			levelScreen.SetActive(true);
			MenuButtons.SetActive(false);
			if(PlayerPrefs.GetString("NextUnlock2") == "true")
			{
				levelimage[1].SetActive(true);
				PlayerPrefs.SetInt("Level",2);
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = true;
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = true;
			PlayerPrefs.SetString("NextUnlock2","false");
			}
			if(PlayerPrefs.GetString("NextUnlock3") == "true")
			{
				levelimage[2].SetActive(true);
				PlayerPrefs.SetInt("Level",3);
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = true;
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = true;
				PlayerPrefs.SetString("NextUnlock3","false");
			}
			if(PlayerPrefs.GetString("NextUnlock4") == "true")
			{
				levelimage[3].SetActive(true);
				PlayerPrefs.SetInt("Level",4);
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = true;
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = true;
				PlayerPrefs.SetString("NextUnlock4","false");
			}		
			if(PlayerPrefs.GetString("NextUnlock5") == "true")
			{
				levelimage[4].SetActive(true);
				PlayerPrefs.SetInt("Level",5);
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = true;
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = true;
				PlayerPrefs.SetString("NextUnlock5","false");
			}
			PlayerPrefs.SetString("Next","false");
		}
	
	}
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			#if UNITY_EDITOR
			UnityEditor.EditorApplication.isPlaying = false;
			#else
			Application.Quit();
			#endif
		}
	}
	void Start () {
		if (PlayerPrefs.GetInt ("SOUND", 1) == 0) {
			AudioListener.pause = true;
			Setting.transform.FindChild ("On").GetComponent<Image> ().sprite = SoundOff;
		} else {
			AudioListener.pause = false;
			Setting.transform.FindChild ("On").GetComponent<Image> ().sprite = SoundOn;
		}
	}

	public void Play()
	{
		levelScreen.SetActive(true);
	}

	public void SoundButtonClick(){
		if (PlayerPrefs.GetInt ("SOUND", 1) == 1) {
			print ("Of");
			PlayerPrefs.SetInt ("SOUND", 0);
			AudioListener.pause = true;
			Setting.transform.FindChild ("On").GetComponent<Image> ().sprite = SoundOff;
		} else {
			print ("ON");
			PlayerPrefs.SetInt ("SOUND", 1);
			AudioListener.pause = false;
			Setting.transform.FindChild ("On").GetComponent<Image> ().sprite = SoundOn;

		}
	}

	public void BackButton()
	{
		HeyZapAdscCall.Instance.ShowHeyzapInterstitialAd ();
		levelScreen.SetActive(false);
		Setting.SetActive (false);
		MenuButtons.SetActive(true);
	}
	public void SettingButton()
	{
		Setting.SetActive(true);
	}
	public void LevelStart()
	{
		HeyZapAdscCall.Instance.ShowHeyzapInterstitialAd ();

		if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 
		   || PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5)
		{
			Loading.SetActive(true);
			Application.LoadLevel(1);
		}
	}



	public void LevelsButton(int id)
	{
		if(id == 1)
		{
			levelimage[0].SetActive(true);
			GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Lock_2").gameObject.SetActive(false);
			GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = true;
			GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = true;
			levelimage[3].SetActive(false);
			levelimage[2].SetActive(false);
			levelimage[1].SetActive(false);
			levelimage[4].SetActive(false);
			PlayerPrefs.SetInt("Level",1);
		}

		if (id == 2){
			
			if(PlayerPrefs.GetInt("level1") >= 2)
			{
			GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = true;
			GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Lock_2").gameObject.SetActive(false);
			GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = true;
			}
			else{
			GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Lock_2").gameObject.SetActive(true);
			GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = false;
			GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = false;
			
			}
			levelimage[1].SetActive(true);
			levelimage[3].SetActive(false);
			levelimage[2].SetActive(false);
			levelimage[4].SetActive(false);
			levelimage[0].SetActive(false);
			PlayerPrefs.SetInt("Level",2);
		}		
		if (id == 3){
			
			if(PlayerPrefs.GetInt("level2") >= 3 )
			{
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = true;
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Lock_2").gameObject.SetActive(false);
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = true;
			}
			else
			{
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Lock_2").gameObject.SetActive(true);
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = false;
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = false;
				
			}
			levelimage[2].SetActive(true);
			levelimage[3].SetActive(false);
			levelimage[4].SetActive(false);
			levelimage[1].SetActive(false);
			levelimage[0].SetActive(false);
			PlayerPrefs.SetInt("Level",3);
		}
		
		if (id == 4){
			
			if(PlayerPrefs.GetInt("level3") >= 4)
			{
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = true;
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Lock_2").gameObject.SetActive(false);
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = true;
			}
			else{
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Lock_2").gameObject.SetActive(true);
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = false;
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = false;
				
			}
			levelimage[3].SetActive(true);
			levelimage[4].SetActive(false);
			levelimage[2].SetActive(false);
			levelimage[1].SetActive(false);
			levelimage[0].SetActive(false);
			PlayerPrefs.SetInt("Level",4);
		}	
		
		if (id == 5){
			
			if(PlayerPrefs.GetInt("level4") >= 5)
			{
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = true;
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Lock_2").gameObject.SetActive(false);
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = true;
			}
			else{
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Lock_2").gameObject.SetActive(true);
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Button>().interactable = false;
				GameObject.Find("Canvas").transform.Find("LevelScreen").transform.Find("Start").GetComponent<Animator>().enabled = false;
				
			}
			levelimage[4].SetActive(true);
			levelimage[3].SetActive(false);
			levelimage[2].SetActive(false);
			levelimage[1].SetActive(false);
			levelimage[0].SetActive(false);
			PlayerPrefs.SetInt("Level",5);
		}
	}
	public void OpenLink(int value){
		if (value == 1) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.crashgame");
		}
		if (value == 2) {
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}

		if (value == 3) {
			Application.OpenURL("https://www.facebook.com/ExampleStudio");
		}
		if (value == 4) {
			Application.OpenURL("https://plus.google.com/u/1/000000000000000000000");
		}
		if (value == 5) {
			Application.OpenURL("https://twitter.com/ExampleStudio");
		}
	}

}
