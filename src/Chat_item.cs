/*
 * Caches this GameObject's Text component for other scripts to use.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chat_item : MonoBehaviour {

    [HideInInspector]
    public Text text;

	void Awake () {
        // Null if the GameObject has no Text component.
        text=this.GetComponent<Text>();
	}
	

}
