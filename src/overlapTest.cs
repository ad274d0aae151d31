using UnityEngine;
using UnityEngine.UI;

public class overlapTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void FixedUpdate(){
		Collider2D col = this.gameObject.GetComponent<Collider2D>();
		// IsTouchingLayers takes a layer mask, not the layer index NameToLayer returns.
		bool overLap = col.IsTouchingLayers(LayerMask.NameToLayer("ObjectsToFind"));
		// Tests a local position against the collider and only logs a hit.
		bool overLap2 = col.OverlapPoint(this.transform.localPosition);
		if (overLap2) {
			Debug.Log ("GOTCHA!!");
		}
	}


}
