/*
 * Shrinks an enemy's separate health bar on each hit from a Player-tagged object, with the step
 * size and death threshold chosen by the saved "Level". At the threshold it spawns Blast and
 * destroys the enemy after 0.25 s. When Comp is set it also writes the "Comp" flag that
 * GameManager waits for on levels 3 to 5.
 */
using UnityEngine;

public class Enemies_Health : MonoBehaviour {

	public GameObject health;
	public GameObject Blast;
	public bool Comp;

	void Start () {
	}

	void Update () {
	}

	void OnCollisionEnter(Collision col)
	{
		if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5) {
		
		if (col.gameObject.tag == "Player" && health.transform.localPosition.x > -0.306) {

			health.transform.localScale -= new Vector3(0.045f,0,0);
			// From a start at x 0, 12 hits leave -0.300, which is still above -0.306, and the 13th
			// hit reaches -0.325 and kills the enemy.
			health.transform.localPosition -= new Vector3(0.025f,0,0);
			
			if (health.transform.localPosition.x <= -0.306)
			{
				health.transform.localScale = new Vector3(-0.0009687036f,0,0);
				if (Comp) {
					PlayerPrefs.SetString("Comp","true");
				}
				Instantiate(Blast,transform.position,transform.rotation);
				Destroy(this.gameObject,0.25f);
			}
		}

		 }

		if ( PlayerPrefs.GetInt("Level") == 2) {
			if (col.gameObject.tag == "Player" && health.transform.localPosition.x > -0.286) {

			health.transform.localScale -= new Vector3(0.065f,0,0);
			health.transform.localPosition -= new Vector3(0.035f,0,0);
			
			if (health.transform.localPosition.x <= -0.286)
			{
				health.transform.localScale = new Vector3(-0.0009687036f,0,0);
				Instantiate(Blast,transform.position,transform.rotation);
				Destroy(this.gameObject,0.25f);
			}
		}
		}
	}
}
