/*
 * Continuously scrolls the map while the pointer is held on this element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class moveMap : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	bool pressed = false;

	// Use this for initialization
	void Start () {

	}

	public float Direccion = 1f;
	// Update is called once per frame
	void  Update(){
		// GameEngine.moveMap receives Direccion once per frame until the pointer is released.
		if (this.pressed) {
			GameEngine gameEngine = GameObject.Find ("GameEngine").GetComponent<GameEngine> ();


			gameEngine.moveMap (Direccion);


		}
	}

	public void OnPointerDown (PointerEventData eventData) {
		this.pressed = true;
	}

	public void OnPointerUp (PointerEventData eventData) {
		this.pressed = false;
	}
		
}
