/*
 * Hides the GUIController window on the Logo object whenever this UI element receives a pointer
 * press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
/// <summary>
/// The controller is looked up once in Awake, so Logo must exist when this object wakes.
/// </summary>
public class hideMenu : MonoBehaviour, IPointerDownHandler {
	private GUIController guiController;
	// Use this for initialization
	void Awake()
	{
		guiController = GameObject.Find ("Logo").GetComponent<GUIController> ();
	}
	public void OnPointerDown (PointerEventData data) {
		guiController.HideWindow ();
	}
}
