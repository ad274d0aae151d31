/*
 * Drives the level-select menu. On Start it reads the saved unlocked-level count from PlayerPrefs
 * and enables level buttons and next-world links up to that count. UI events call the public
 * methods to re-run that pass, set the Animator's world, or start a level through GameEngine.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour{

	private GameObject test;
	public GameObject BackButtonFromMap;

	private int UnlockedLevels;

	// Use this for initialization
	void Start () {
		loadLevelsInfo ();
	}

	private void loadLevelsInfo(){
		string s = PlayerPrefs.GetString ("Levels_Info");
		// PlayerPrefs returns an empty string for a missing key, so a fresh save unlocks only
		// level 1. A non-integer value makes int.Parse throw.
		if (s != string.Empty) {
			UnlockedLevels = int.Parse (s);
			unlockLevels (UnlockedLevels);
		
		} else {
			unlockLevels (1);
		}

	}

	private void unlockLevels(int total){
		GameObject[] levels = GameObject.FindGameObjectsWithTag ("LevelButton"); 
		GameObject[] worlds = GameObject.FindGameObjectsWithTag ("nextWorld"); 

		foreach (GameObject lvl in levels) {
			Button sel = lvl.GetComponent<Button>();
			// Each button's name must be its level number. With total 25, buttons 1 to 25 become
			// clickable.
			if (int.Parse(lvl.name) <= total) {
				sel.interactable = true;
			} else {
				sel.interactable = false;
			}
		}

		// Every world link and arrow is switched off first, so the checks below enable only the
		// thresholds that were reached.
		foreach (GameObject wlds in worlds) {
			Button sel = wlds.GetComponent<Button>();
			sel.interactable = false;
		}

		//Hide levels arrows
		foreach (GameObject arrw in GameObject.Find ("GameEngine").GetComponent<GameEngine> ().Arrows) {
			arrw.SetActive (false);
		}


		//20
		if (total >= 20) {
			GameObject.Find ("NextWorld1").GetComponent<Button> ().interactable = true;
			GameObject.Find ("GameEngine").GetComponent<GameEngine> ().Arrows [0].SetActive (true);
		}
		//40
		if (total >= 40) {
			GameObject.Find ("NextWorld2").GetComponent<Button> ().interactable = true;
			GameObject.Find ("GameEngine").GetComponent<GameEngine> ().Arrows [1].SetActive (true);

		}
		//60
		if (total >= 60) {
			GameObject.Find ("NextWorld3").GetComponent<Button> ().interactable = true;
			GameObject.Find ("GameEngine").GetComponent<GameEngine> ().Arrows [2].SetActive (true);

		
		}
		//80
		if (total >= 80) {
			GameObject.Find ("NextWorld4").GetComponent<Button> ().interactable = true;
			GameObject.Find ("GameEngine").GetComponent<GameEngine> ().Arrows [3].SetActive (true);
		
		}



	}



	/// <summary>
	/// Re-applies the unlock pass only. UnlockedLevels and PlayerPrefs are left unchanged.
	/// </summary>
	public void unlocklvl(int levels){
		
		unlockLevels (levels);
	}

	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Sets the Animator's world integer one above the given world. prevWorld sets it one below.
	/// </summary>
	public void nextWorld(int from){
		GetComponent<Animator>().SetInteger("world", from + 1);
	}


	public void prevWorld(int from){
		GetComponent<Animator>().SetInteger("world", from - 1);
	}

	public void loadLevelNumber(int Level){
		Debug.Log ("Load Level: " + Level);
		GetComponent<Animator>().SetBool("goplay", true);
		GameObject.Find ("GameEngine").GetComponent<GameEngine> ().PlayLevel (Level);
	}

}
