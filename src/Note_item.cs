/*
 * Plays per-id "_idle" or "_exp" clips on the attached tk2d animator; Stop raises the stop flag
 * and hides the object shortly after.
 */
using UnityEngine;


public class Note_item : MonoBehaviour {

	[HideInInspector]
	public bool stop;
	private tk2dSpriteAnimator anim;
	
	void Awake(){
		anim = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Use this for initialization
	void Start () {
		stop=false;
	}

	public void Stop(){
		stop=true;
		// Invoke finds "time" by its name string, so renaming that method silently breaks the
		// delayed deactivation.
		Invoke ("time", 0.05f);
	}

	void time(){
		gameObject.SetActive(false);
	}

	public void play_idle(int id){
		// For id 3 this plays the clip "note_3_idle".
		string note_idle = "note_" + id + "_idle";
		anim.Play (note_idle);
	}

	public void play_exp(int id){
		string note_exp = "note_" + id + "_exp";
		anim.Play (note_exp);
	}
}
