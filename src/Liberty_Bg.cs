/*
 * Groups seven Text references: a top title with two info lines and a bottom title with three.
 */
using UnityEngine;
using UnityEngine.UI;

public class Liberty_Bg : MonoBehaviour {
    public Text title_top;
    public Text info_top_1;
    public Text info_top_2;
    public Text title_bottom;
    public Text info_bottom_1;
    public Text info_bottom_2;
    public Text info_bottom_3;
}
