/*
 * Per-frame debug probes around startcheck against the ObjectsToFind layer, logging what they hit.
 */
using UnityEngine;

public class testcollider : MonoBehaviour {
	public GameObject startcheck;
	// Use this for initialization
	void Start () {}
	// Update is called once per frame
	void Update () {

		if (isOverLapping (startcheck)) {
			Debug.Log (true);
		}

		RaycastHit hit;
		Bounds bounds = startcheck.GetComponent<Collider2D>().bounds;

		// Casts a 2D ray of length 1.2 along startcheck's local right axis. The layer index is
		// shifted into a mask containing only ObjectsToFind.
		RaycastHit2D hit2D = Physics2D.Raycast(startcheck.transform.position, startcheck.transform.TransformDirection(Vector2.right),1.2f, 1 << LayerMask.NameToLayer ("ObjectsToFind"));
		// Draws the same direction at unit length, so the drawn line is shorter than the 1.2 cast.
		Debug.DrawRay(startcheck.transform.position, startcheck.transform.TransformDirection(Vector2.right), Color.magenta);

		if (hit2D) {
			Debug.Log ("true!!");
			Debug.Log (hit2D.collider.gameObject.name);
		}


		if (Physics.Raycast (startcheck.transform.position, startcheck.transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity)) {
		}



	}

	private bool isOverLapping(GameObject objectStart){
		bool overlapping = false;
		Ray ray = Camera.main.ScreenPointToRay(objectStart.transform.localPosition);
		RaycastHit[] hits = Physics.RaycastAll(objectStart.transform.position, Vector3.forward, Mathf.Infinity, 1 << LayerMask.NameToLayer ("ObjectsToFind"));  

		// The preallocated buffer holds at most 50 colliders, so the count never exceeds 50.
		Collider2D[] resultsArray = new Collider2D[50];
		Vector2 point = objectStart.transform.position;
		int numOfResults = Physics2D.OverlapPointNonAlloc(point, resultsArray, 1 << LayerMask.NameToLayer ("ObjectsToFind"));

		if (numOfResults > 0) {
			Collider2D hit = resultsArray [0];
		}
		return overlapping;
	}


}
