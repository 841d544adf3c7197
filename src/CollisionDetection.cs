/*
 * Watches the player vehicle's contacts to end a level. Touching a crash plane, by collision or
 * trigger, fails the level and stops the camera follow. Reaching the finish trigger completes the
 * level. The static GameplayScript.isGameComplete flag lets only the first outcome count, and
 * iscomp keeps the fail screen from appearing after a completion. Each outcome then runs a timed
 * sequence: a banner, a please-wait image at 2 seconds, and the GameplayScript screen 1 second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollisionDetection : MonoBehaviour 
{
	public GameObject pleasewaitimg,Controls;

	private bool iscomp;
	void Start()
	{
		// The flag is static, so it must be reset for each new level or no outcome would register.
		GameplayScript.isGameComplete = false ;
		iscomp = false;
	}
	void OnCollisionEnter(Collision collider)
	{
		if(collider.gameObject.tag == "CrashPlane" && ! GameplayScript.isGameComplete)
		{
			GameplayScript.isGameComplete = true;
			FindObjectOfType<UnityStandardAssets.Utility.SmoothFollow>().target = null;
			GameFail ();
		
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		if(collider.tag.Equals("FinishPoint") && !GameplayScript.isGameComplete)
		{
			GameplayScript.isGameComplete = true;
			GameComplete();
			iscomp = true;
		}
		if(collider.tag.Equals("checkpoint"))
		{
			// A checkpoint is disabled on contact, so it triggers only once.
			collider.gameObject.SetActive(false);
		}

		if(collider.tag.Equals("CrashPlane") && ! GameplayScript.isGameComplete)
		{
			GameplayScript.isGameComplete = true;
			FindObjectOfType<UnityStandardAssets.Utility.SmoothFollow>().target = null;
			GameFail ();
			
		}
	}
	
	private void GameComplete()
	{
		GameObject.Find("LevelComplete").GetComponent<Image>().enabled = true;
		Controls.SetActive(false);
		// These Invoke calls name their methods by string, so renaming those methods breaks the
		// timed sequence.
		Invoke("AdsCalling",1.0f);
		Invoke ("pleasewaitcomp",2.0f);
	}
	
	
	public void GameFail()
	{
		if (!iscomp) 
		{
			GameObject.Find ("LevelFailed").GetComponent<Image> ().enabled = true;
			Controls.SetActive(false);
			Invoke ("AdsCalling", 1.0f);
			Invoke ("pleasewaitfail", 2.0f);
		}
	}
	void AdsCalling()
	{

	}
	void pleasewaitfail()
	{
		GameObject.Find("LevelFailed").GetComponent<Image>().enabled = false;
		pleasewaitimg.SetActive (true);
		Invoke ("showgameover",1.0f);
	}
	void pleasewaitcomp()
	{
		GameObject.Find ("LevelComplete").GetComponent<Image> ().enabled = false;
		pleasewaitimg.SetActive (true);
		Invoke ("showgamecomp",1.0f);
	}
	void showgameover()
	{
		FindObjectOfType<GameplayScript> ().ShowGameOver ();
	}
	void  showgamecomp()
	{
		FindObjectOfType<GameplayScript>().ShowGameComplete();
	}
}
