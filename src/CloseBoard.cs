using UnityEngine;
using UnityEngine.UI;

public class CloseBoard : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Any piece touching this collider is hidden and handed to GameEngine's quitExtraElements.
	/// </summary>
	void OnCollisionEnter2D( Collision2D coll) {
		coll.collider.gameObject.SetActive(false);
		GameEngine gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
		gameEngine.quitExtraElements(coll.collider.gameObject);

	}

	// Update is called once per frame
	void Update () {
	
	}
}
