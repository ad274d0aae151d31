using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
public class hideMenu : MonoBehaviour, IPointerDownHandler {
	private GUIController test;
	// Use this for initialization
	void Awake()
	{
		// Needs an object named Logo carrying GUIController when this wakes.
		test = GameObject.Find ("Logo").GetComponent<GUIController> ();
	}
	public void OnPointerDown (PointerEventData data) {
		test.HideWindow ();
	}
}
