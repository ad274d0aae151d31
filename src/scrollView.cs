using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Forwards drag and scroll input to GameEngine while it is Waiting or Playing. Either input
/// switches the game to Playing and sets hasMove.
/// </summary>
public class scrollView : MonoBehaviour, IDragHandler, IEndDragHandler, IScrollHandler {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void OnDrag (PointerEventData data) {
		if (validState()) {
			GameEngine gameEngine = GameObject.Find ("GameEngine").GetComponent<GameEngine> ();
			gameEngine.state = GameEngine.GameState.Playing;
			GameEngine.hasMove = true;
			// scrollMove stays true until OnEndDrag, and ObjectHide reads it to ignore clicks that
			// end a drag.
			GameEngine.scrollMove = true;
		}
	}

	public void OnEndDrag (PointerEventData data) 
	{
		if (validState ()) {
			GameEngine.scrollMove = false;
		}
	}

	/// <summary>
	/// True only in the Waiting or Playing state. It finds GameEngine by name on every call.
	/// </summary>
	private bool validState(){
		GameEngine gameEngine = GameObject.Find ("GameEngine").GetComponent<GameEngine> ();
		bool valid = false;
		if (gameEngine.state == GameEngine.GameState.Waiting || gameEngine.state == GameEngine.GameState.Playing) {
			valid = true;
		}
		return valid;
	}


	public void OnScroll (PointerEventData data) {
		if (validState()) {
			GameEngine.hasMove = true;
			GameEngine gameEngine = GameObject.Find ("GameEngine").GetComponent<GameEngine> ();
			gameEngine.state = GameEngine.GameState.Playing;
		}
	}



}
