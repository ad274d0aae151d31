/*
 * Drives the main menu. Start looks up the panels and buttons, adds a click sound to the buttons,
 * hides the panels and applies the saved audio settings. Button handlers toggle the mode menu,
 * credits and exit dialog, load game scenes or open a web page. Escape closes the credits, the
 * exit dialog or the mode menu, checked in that order, and otherwise opens the exit dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GUIController : MonoBehaviour {

	// Buttons variables
	GameObject[] Buttons = new GameObject[3];

	private GameObject MenuMode;
	private GameObject ExitDialog;

	// Credits animation object
	public Animator CreditsAnimator;

	// Others animation objects
	public GameObject AnimateObjects;

	// Tool tip
	public GameObject Tooltip;

	public AudioClip clickSound;

	private bool showCredits;
	private bool showDialog;
	private bool showTooltip;
	public bool EnableTooltip;
	// Use this for initialization
	void Start () {

		// GameObject.Find only sees active objects, so these lookups must come before the
		// SetActive(false) calls below.
		MenuMode = GameObject.Find("MenuMode");
		ExitDialog = GameObject.Find("ExitDialog");

		Buttons[0] = GameObject.Find("PlayButton");
		Buttons[1] = GameObject.Find("CreditsButton");
		Buttons[2] = GameObject.Find("MoreButton");

		// Runs while MenuMode and ExitDialog are still active, since FindObjectsOfType returns
		// only active objects, so their buttons get the click sound too.
		setAudioClickEffect();

		MenuMode.SetActive(false);
		ExitDialog.SetActive(false);

		getSavedSettings();
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(showCredits)
				HideCredits();
			else if(showDialog)
				cancelExit();
			else if(MenuMode.activeSelf)
				HideWindow();
			else if(!showCredits && !MenuMode.activeSelf)
				exitDialogGame();
		}
	}

	// Show dialog to exit game
	private void exitDialogGame() {
		showDialog = true;
		ExitDialog.SetActive(true);
	}

	public void cancelExit() {
		showDialog = false;
		ExitDialog.SetActive(false);
	}

	public void exitGame() {
		Application.Quit();
	}

	private void getSavedSettings() {
		// A missing key defaults to 1, so music and effects start on until a 0 is saved.
		int music = PlayerPrefs.GetInt("music", 1);
		int effect = PlayerPrefs.GetInt("effect", 1);

		if(music == 1) {
			if(!GameObject.Find("GameMusic").GetComponent<AudioSource>().isPlaying)
				GameObject.Find("GameMusic").GetComponent<AudioSource>().Play();
		}
		else
			GameObject.Find("GameMusic").GetComponent<AudioSource>().Stop();

		if(effect == 1)
			GameObject.Find("EffectPlayer").GetComponent<AudioSource>().mute = false;
		else
			GameObject.Find("EffectPlayer").GetComponent<AudioSource>().mute = true;
		
	}

	// Control play button action
	public void PlayGame () {
		// Toggles the menu but always hides the main buttons; HideWindow brings them back.
		MenuMode.SetActive(!MenuMode.activeSelf);
		controlButtons(false);
	}

	// Hide Window
	public void HideWindow() {
		if(MenuMode.activeSelf) {
			MenuMode.SetActive(false);
			controlButtons(true);
		}
	}

	private void controlButtons(bool show) {
		foreach(GameObject button in Buttons){
			// Skips buttons that Find did not locate, which are null.
			if(button)
				button.SetActive(show);
		}
	}

	// Load new scene
	public void playFreeMode() {
		SceneManager.LoadScene("FreeGameMode");
	}
	public void playHistoryMode() {
		SceneManager.LoadScene("HistoryGameMode");
	}

	public void play2PlayersMode() {
		SceneManager.LoadScene("2PlayerScene");
	}

	// Show credits screen
	public void GoCredits() {
		HideWindow();
		showCredits = true;
		AnimateObjects.SetActive(false);
		CreditsAnimator.SetBool("Credits", showCredits);
	}

	// Hide credits screen
	public void HideCredits() {
		showCredits = false;
		CreditsAnimator.SetBool("Credits", showCredits);
		// Reactivates the object cycle, and the next line asks AnimateObjects to restart its
		// sequence.
		AnimateObjects.SetActive(true);
		// restart dance circle animation
		FindObjectOfType<AnimateObjects>().restartAnimations = true;
	}

	public void MoreGames() {
		HideWindow();

		// The Lite version opens a different page than the other versions.
		if(GamePlay.otherversion == OtherVersion.Lite)
			Application.OpenURL("http://www.lanmeza.example/");
		else
		 	Application.OpenURL("http://www.lanmeza.example/index.php/products/win8apps");
	}

	public void ClearGameData() {
		PlayerPrefs.DeleteAll();
	}

	private void setAudioClickEffect() {
		Button[] buttons = FindObjectsOfType<Button>();

		foreach(Button button in buttons) {
			// Each listener captures the EffectPlayer source, so its mute setting from
			// getSavedSettings also silences click sounds.
			AudioSource EffectPlayer = GameObject.Find("EffectPlayer").GetComponent<AudioSource>();

			button.onClick.AddListener(() => {
				EffectPlayer.PlayOneShot(clickSound);
			});
		}
	}

}
