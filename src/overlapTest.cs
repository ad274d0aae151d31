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
		// IsTouchingLayers takes a layer mask, so the layer index NameToLayer returns is shifted into one.
		bool touching = col.IsTouchingLayers(1 << LayerMask.NameToLayer("ObjectsToFind"));
		// Tests its own world position against the collider and only logs a hit.
		bool overlapsPoint = col.OverlapPoint(this.transform.position);
		if (overlapsPoint) {
			Debug.Log ("GOTCHA!!");
		}
	}


}
