/*
 * Marks a findable object. While firstCollide is set, the object grows on each physics step until
 * its first collision clears the flag. A mouse release reports the object's ids to GameEngine, but
 * only when no scroll drag is in progress and the game is Playing.
 */
using UnityEngine;

public class ObjectHide : MonoBehaviour {


    public int[] idFind;
    public bool firstCollide;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown() {

	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (firstCollide) {
			Debug.Log ("colision");
			firstCollide = false;
		}
	}

	void FixedUpdate(){
		if (firstCollide) {
			Vector3 newScale = this.gameObject.transform.localScale;
			// Adds 10 to the x and y scale on each fixed step, not scaled by time.
			newScale.x += 10f;
			newScale.y += 10f;
			this.gameObject.transform.localScale = newScale;
		}
	}

	void OnMouseUp() {
		Debug.Log ("Hey!!!!");
		// A release that ends a drag counts only as movement, so scrolling never registers a find.
		if (GameEngine.scrollMove) {
			GameEngine.hasMove = true;
		} else {
			GameEngine gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();

			if (gameEngine.state == GameEngine.GameState.Playing) {
				GameEngine.hasMove = true;
				gameEngine.state = GameEngine.GameState.Playing;


                gameEngine.IdFounded(idFind, this.gameObject);
			}

		}

	}





    
}
