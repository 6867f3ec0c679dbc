/*
 * Shrinks the player's separate health bar on every collision, with hits from Enemy-tagged objects
 * costing more than other contacts; the amounts depend on which level root object is active. When
 * the bar's local x reaches -0.356, it writes "fail", which GameManager polls to show its fail
 * panel. It then spawns Blast and destroys the player after 0.5 s.
 */
using UnityEngine;

public class Heath_Check : MonoBehaviour {

	public GameObject health;
	public GameObject GameFail;
	public GameObject Blast;

	void Start () {
	}

	void Update () {
	}
	void OnCollisionEnter(Collision col)
	{
		// A dead player only waits to be destroyed; a further collision must not set "fail" or blast again.
		if (health.transform.localPosition.x <= -0.356) return;
		// GameObject.Find returns only active objects, so this selects the damage amounts of
		// whichever level root is switched on.
		if(GameObject.Find("Level_1") || GameObject.Find("Level_2"))
		{
			
			if (col.gameObject.tag == "Enemy") {

				health.transform.localScale -= new Vector3(0.009f,0,0);
				// On levels 1 and 2, starting from x 0, 74 enemy hits leave about -0.3552 and the
				// 75th hit reaches -0.36, which ends the game.
				health.transform.localPosition -= new Vector3(0.0048f,0,0);
				
				if (health.transform.localPosition.x <= -0.356)
				{
					PlayerPrefs.SetString("fail","true");
					health.transform.localScale = new Vector3(-0.0009687036f,0,0);
					Instantiate(Blast,transform.position,transform.rotation);
					Destroy(this.gameObject,0.5f);
				}
			}
			else {
				
				health.transform.localScale -= new Vector3(0.007f,0,0);
				health.transform.localPosition -= new Vector3(0.0035f,0,0);
				
				if (health.transform.localPosition.x <= -0.356)
				{
					PlayerPrefs.SetString("fail","true");
					health.transform.localScale = new Vector3(-0.0009687036f,0,0);
					Instantiate(Blast,transform.position,transform.rotation);
					Destroy(this.gameObject,0.5f);
				}
			}
		}


		
		if(GameObject.Find("Level_3") || GameObject.Find("Level_4") || GameObject.Find("Level_5"))
		{
			
			if (col.gameObject.tag == "Enemy") {

				health.transform.localScale -= new Vector3(0.02f,0,0);
				// On levels 3 to 5, each enemy hit moves the bar 0.0095, nearly double the amount
				// on levels 1 and 2.
				health.transform.localPosition -= new Vector3(0.0095f,0,0);
				
				if (health.transform.localPosition.x <= -0.356)
				{
					PlayerPrefs.SetString("fail","true");
					health.transform.localScale = new Vector3(-0.0009687036f,0,0);
					Instantiate(Blast,transform.position,transform.rotation);
					Destroy(this.gameObject,0.5f);
				}
			}
			else {
				
				health.transform.localScale -= new Vector3(0.007f,0,0);
				health.transform.localPosition -= new Vector3(0.0035f,0,0);
				
				if (health.transform.localPosition.x <= -0.356)
				{
					PlayerPrefs.SetString("fail","true");
					health.transform.localScale = new Vector3(-0.0009687036f,0,0);
					Instantiate(Blast,transform.position,transform.rotation);
					Destroy(this.gameObject,0.5f);
				}
			}
		}


	}

}
