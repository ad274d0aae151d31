using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows and hides a shared tooltip object near the mouse.
/// </summary>
public class tooltip : MonoBehaviour {

public GameObject Tooltip;
	public string tip = "im an Tooltip";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
	
	}

	public void Showtooltip () {
	
		// Writes tip into the Text on the tooltip's first child, which must exist.
		Tooltip.transform.GetChild (0).GetComponent<Text> ().text = tip;

		// Offsets the tooltip 50 units right of and above the mouse's screen position.
		Vector3 tooltipPosition = new Vector3 (Input.mousePosition.x + 50f, Input.mousePosition.y + 50f);
		Tooltip.transform.position = tooltipPosition;

		// Toggles visibility, so alternate calls show and hide the tooltip.
		Tooltip.SetActive (!Tooltip.activeSelf);
	}
}
