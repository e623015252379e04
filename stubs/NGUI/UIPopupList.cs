// Stand-in for the NGUI UI plug-in: UIPopupList (a drop-down list; src only requires its presence on an object).
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
}
