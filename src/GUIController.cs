using UnityEngine;

/// <summary>
/// The main menu's controller. The menu is not part of this code; the Mission scene only sets its flag.
/// </summary>
public class GUIController : MonoBehaviour
{
	public static bool forwardButtonFlag;
}
