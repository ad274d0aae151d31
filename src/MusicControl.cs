using UnityEngine;

public class MusicControl : MonoBehaviour {
	

	public AudioClip menumusic;
	public AudioClip gameMusic1;

	private static MusicControl _instance;

	/// <summary>
	/// The first instance survives scene loads; later copies destroy their own object.
	/// </summary>
	void Awake(){
		if (!_instance) 
		{
			_instance = this;
		} else {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}


	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
	
	}








}
