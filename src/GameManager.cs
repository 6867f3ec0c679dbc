/*
 * Runs one gameplay scene. Awake reads the saved "Level", activates that level's root object and
 * arms a per-level string flag, and Update polls PlayerPrefs flags each frame to show the fail or
 * complete panels. The "fail" flag comes from the player's collision handler and "Comp" from an
 * enemy's. Each flag is reset once handled, so its panel and ad fire once. On Next it writes the
 * unlock keys that the menu scene reads.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	public GameObject[] levels;
	public GameObject Complete;
	public GameObject PausePanel;
	public GameObject goimage;
	public GameObject CurrentCam;
	public GameObject NewEnemy;
	public GameObject GameFail;
	public GameObject NewCam;
	/// <summary>
	/// Seconds since the scene started; goimage is hidden once this reaches 2.
	/// </summary>
	float time;
	/// <summary>
	/// Completions in this scene load. Awake zeroes it, so the interstitial in the completion
	/// blocks shows only on the first completion.
	/// </summary>
	float count;
	
	void Awake () {
		count = 0;
		// Levels 1 to 5 map to levels[0] to levels[4]; any other saved value activates nothing and
		// arms no flag.
		if(PlayerPrefs.GetInt("Level") == 1)
		{
			PlayerPrefs.SetString("fail","false");
			PlayerPrefs.SetString("Abc","true");
			levels[0].SetActive(true);
		}

		if(PlayerPrefs.GetInt("Level") == 2)
		{
			PlayerPrefs.SetString("fail","false");
			PlayerPrefs.SetString("Abcd","true");
			levels[1].SetActive(true);
		}

		if(PlayerPrefs.GetInt("Level") == 3)
		{
			PlayerPrefs.SetString("fail","false");
			PlayerPrefs.SetString("Abcde","true");
			levels[2].SetActive(true);
		}

		if(PlayerPrefs.GetInt("Level") == 4)
		{
			PlayerPrefs.SetString("fail","false");
			PlayerPrefs.SetString("Abcdef","true");
			levels[3].SetActive(true);
		}

		if(PlayerPrefs.GetInt("Level") == 5)
		{
			PlayerPrefs.SetString("fail","false");
			PlayerPrefs.SetString("Abcdefg","true");
			levels[4].SetActive(true);
		}	
	}

	void Start () {
	}

	void Update()
	{
		time += Time.deltaTime;
		
		if (time >= 2f) {
			goimage.SetActive(false);
		}
		// Heath_Check writes "fail" when the player dies; clearing it here keeps the ad and the
		// GameFail panel from repeating every frame.
		if (PlayerPrefs.GetString("fail") == "true") {
			AdManager.Instance.ShowAdMobInterstitial ();
			GameFail.SetActive(true);
			PlayerPrefs.SetString("fail","false");
		}
		if (PlayerPrefs.GetString("Abc") == "true" && PlayerPrefs.GetInt("Level") == 1) {
			// The level is won when no active object tagged Enemy remains, and clearing "Abc"
			// keeps this block from running again.
			if (GameObject.FindWithTag ("Enemy") == null) {
				print ("Level_1 Complete");
				Complete.SetActive (true);
				count++;
				if (count == 1f) {
					AdManager.Instance.ShowAdMobInterstitial ();
				}
				PlayerPrefs.SetString ("Abc", "false");
			}
		}
		
		if(PlayerPrefs.GetString("Abcd") == "true" && PlayerPrefs.GetInt("Level") == 2 ){
			if(GameObject.FindWithTag("Enemy") == null) {
				print ("Level_2 Complete");
				count++;
				Complete.SetActive (true);
				if(count == 1f)
				{
					print("count"+count);
					AdManager.Instance.ShowAdMobInterstitial();
				}
				PlayerPrefs.SetString("Abcd","false");
			}
		}

		if ( PlayerPrefs.GetString("Abcde") == "true" && PlayerPrefs.GetInt("Level") == 3)
		{
			// On levels 3 to 5, clearing the enemies does not win the level: it brings in extra
			// objects and a camera, and the win waits for "Comp" from an enemy with Comp set.
			if( GameObject.FindWithTag("Enemy") == null)
			{
				levels[5].SetActive(true);
				CurrentCam.SetActive(true);
				NewEnemy.SetActive(true);
				StartCoroutine(CameraOn());
			}

			if(PlayerPrefs.GetString("Comp") == "true"){
			print("Level_3 Complete");
				count++;
			Complete.SetActive(true);
				PlayerPrefs.SetString("Comp","false");
				if(count == 1f) {
					print("count"+count);
					AdManager.Instance.ShowAdMobInterstitial();
				}
			PlayerPrefs.SetString("Abcde","false");
			}
		}

		if(PlayerPrefs.GetString("Abcdef") == "true" && PlayerPrefs.GetInt("Level") == 4)
		{
			if( GameObject.FindWithTag("Enemy") == null)
			{
				CurrentCam.SetActive(true);
				NewEnemy.SetActive(true);
				StartCoroutine(CameraOn());
				levels[6].SetActive(true);
			}

			if(PlayerPrefs.GetString("Comp") == "true"){
				count++;
				Complete.SetActive(true);
				PlayerPrefs.SetString("Comp","false");
				if(count == 1f) {
					print("count"+count);
					AdManager.Instance.ShowAdMobInterstitial();
				}
				PlayerPrefs.SetString("Abcdef","false");
			}
		}

		if(PlayerPrefs.GetString("Abcdefg") == "true" && PlayerPrefs.GetInt("Level") == 5)
		{
			if( GameObject.FindWithTag("Enemy") == null)
			{
				CurrentCam.SetActive(true);
				NewEnemy.SetActive(true);
				StartCoroutine(CameraOn());
				levels[7].SetActive(true);	
				levels[8].SetActive(true);
			}
			
			// Level 5 also needs every Enemy-tagged object gone, not only the one that wrote
			// "Comp".
			if(PlayerPrefs.GetString("Comp") == "true" && GameObject.FindWithTag("Enemy") == null){
				count++;
				Complete.SetActive(true);
				PlayerPrefs.SetString("Comp","false");
				if(count == 1f) {
					print("count"+count);
					AdManager.Instance.ShowAdMobInterstitial();
				}
				PlayerPrefs.SetString("Abcdefg","false");
			}
		}

		
}
	public void Restart()
	{
		Application.LoadLevel(Application.loadedLevel);
		AdManager.Instance.ShowAdMobInterstitial ();
	}
	public void Home()
	{
		Application.LoadLevel(0);
		AdManager.Instance.ShowAdMobInterstitial ();
	}
	public void PauseBtn()
	{
		PausePanel.SetActive(true);
		NewCam.SetActive(true);
		levels[9].SetActive(false);
		levels[10].SetActive(false);
		AdManager.Instance.ShowAdMobInterstitial ();
	}
	/// <summary>
	/// Switches the extra camera and NewEnemy off again 7 seconds after the coroutine starts.
	/// </summary>
	IEnumerator CameraOn()
	{
		yield return new WaitForSeconds(7f);
		CurrentCam.SetActive(false);
		NewEnemy.SetActive(false);
	}
	public void ResumeBtn()
	{
		Time.timeScale = 1;
		NewCam.SetActive(false);
		levels[9].SetActive(true);
		levels[10].SetActive(true);
		PausePanel.SetActive(false);
	}
	public void NextButton()
	{
		// Each block writes a progress key that the menu's level buttons compare against, for
		// example "level1" set to 2 unlocks level 2. It also writes "Next" and an unlock flag so
		// the menu opens its level screen on the next level. Loading scene 0 does not end this
		// method, but only the block matching "Level" runs.
		if(PlayerPrefs.GetInt("Level") == 1)
		{
			PlayerPrefs.SetInt("level1",2);
			PlayerPrefs.SetString("Next","true");
			PlayerPrefs.SetString("NextUnlock2","true");
			Application.LoadLevel(0);
		}
		if(PlayerPrefs.GetInt("Level") == 2)
		{
			PlayerPrefs.SetInt("level2",3);
			PlayerPrefs.SetString("Next","true");
			PlayerPrefs.SetString("NextUnlock3","true");
			Application.LoadLevel(0);
		}
		if(PlayerPrefs.GetInt("Level") == 3)
		{
			PlayerPrefs.SetInt("level3",4);
			PlayerPrefs.SetString("Next","true");
			PlayerPrefs.SetString("NextUnlock4","true");
			Application.LoadLevel(0);
		}
		if(PlayerPrefs.GetInt("Level") == 4)
		{
			PlayerPrefs.SetInt("level4",5);
			PlayerPrefs.SetString("Next","true");
			PlayerPrefs.SetString("NextUnlock5","true");
			Application.LoadLevel(0);
		}
		if(PlayerPrefs.GetInt("Level") == 5)
		{
			PlayerPrefs.SetInt("level",6);
			PlayerPrefs.SetString("Next","true");
			PlayerPrefs.SetString("NextUnlock6","true");
			Application.LoadLevel(0);
		}
		
	}
}
