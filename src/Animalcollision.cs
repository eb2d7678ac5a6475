/*
 * Handles collisions for the object it sits on. Touching a "Fruits" object reports that object's
 * name to SetGameObjectives, spawns a spark for 1.3 seconds, plays a sound and hides the fruit. An
 * "Attacker" stops following WayPath and faces this object while in contact, then resumes on exit.
 * HideCams switches to the second camera in slow motion with player and controls disabled, and a
 * coroutine restores them afterwards.
 */
using UnityEngine;
using System.Collections;

public class Animalcollision : MonoBehaviour
{
	private string LastHitObject;
	public Camera MainCam;
	public Camera SecondCam;
	public AudioClip foxSound;
	public AudioClip stagSound;
	public AudioClip zebraSound;
	public AudioClip cowSound;
	public AudioClip SheepSound;
	public AudioClip raptorSound;
	public GameObject GameObjectObjectives;
	public GameObject GameController_;
	public GameObject SparkInstantiate;
	public AudioClip SparSound;

	void Start ()
	{
		// Resets the stored score to 0 each time this component starts.
		PlayerPrefs.SetInt("ScoreValue", 0);
		PlayerPrefs.Save();
	}

	void OnCollisionEnter (Collision collision)
	{	
		if (collision.collider.tag == "Fruits") {
			GameObjectObjectives.GetComponent<SetGameObjectives>().SendMessage("ObjectiveStatus", collision.collider.name);
			GameObject spark = Instantiate(SparkInstantiate, collision.transform.position, collision.transform.rotation);
			Destroy(spark, 1.3f);
			Camera.main.GetComponent<AudioSource>().PlayOneShot(SparSound);
			// Needs the fruit to have at least one child, which is hidden first.
			collision.collider.transform.GetChild(0).gameObject.SetActive(false);
			// collision.gameObject belongs to the rigidbody and may differ from the collider's
			// object, so its tag is checked separately.
			if(collision.gameObject.tag.Equals("Fruits")){
				collision.gameObject.SetActive (false);
			}
		}
	}
	
	void OnCollisionStay (Collision animal)
	{	
		// Runs on each physics step while contact lasts, so the attacker keeps turning toward this
		// object.
		if (animal.collider.tag == "Attacker") {
			animal.collider.gameObject.GetComponent<WayPath>().enabled = false;
			animal.collider.transform.LookAt(gameObject.transform);

			// Names must match exactly; other attackers only stop and turn.
			switch (animal.collider.name) {
				
			case "STANDARD_WOLF":
				animal.collider.GetComponent<Animation>().Play("getHit");
				break;
				
			case "Comp":
				animal.collider.GetComponent<Animation>().Play("Comp|AttackA");
				break;
				
			case "ELEPHANT":
				animal.collider.GetComponent<Animation>().Play("TuskComboAttack");
				break;
			}
			 
		}
	}
	
	void OnCollisionExit (Collision animal)
	{
		if (animal.collider.tag == "Attacker") {
			animal.collider.gameObject.GetComponent<WayPath>().enabled = true;

			switch (animal.collider.name) {
				
			case "STANDARD_WOLF":
				animal.collider.GetComponent<Animation>().Play("run");
				break;
				
			case "Comp":
				animal.collider.GetComponent<Animation>().Play("Comp|Run");
				break;
				
			case "ELEPHANT":
				animal.collider.GetComponent<Animation>().Play("amble");
				break;
			}

		}
	}

	public void HideCams ()
	{
		gameObject.GetComponentInParent<PlayerScript>().enabled = false;
		GameController_.GetComponent<GameControllerScript>().SendMessage("HideControls");
		Time.timeScale = 0.2f;
		MainCam.enabled = false;
		SecondCam.enabled = true;
		SecondCam.GetComponent<Animation>().Play();
		StartCoroutine(Collision_Action());
	}

	IEnumerator Collision_Action ()
	{
		// WaitForSeconds counts scaled time, so at timeScale 0.2 this lasts about 6.5 real
		// seconds.
		yield return(new WaitForSeconds(1.3f));
		gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
		MainCam.enabled = true;
		SecondCam.enabled = false;
		gameObject.GetComponentInParent<PlayerScript>().enabled = true;
		GameController_.GetComponent<GameControllerScript>().SendMessage("ResetControls");
	}
}
