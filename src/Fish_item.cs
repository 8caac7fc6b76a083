/*
 * Holds the image, count label and button for one entry, with an id and count hidden from the
 * Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fish_item : MonoBehaviour {
	
	public Text countText ;

	[HideInInspector]
	public int Id;
	[HideInInspector]
	public int count;
	
	public Image img;
	
	
	public MyButton button;
	
	
	
}
