/*
 * Holds two images, a text label and an integer index as Inspector-assigned references.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gallery_element : MonoBehaviour {
	public Image f_img;
	public Image img;
	public Text txt;
	public int index;
}
