/*
 * Exposes two UI Text references on a component; it has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChatElement : MonoBehaviour
{
    public Text name_Text;
    public Text infoText;
}
