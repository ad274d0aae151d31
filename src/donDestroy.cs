using UnityEngine;

public class donDestroy : MonoBehaviour {
    
    private static donDestroy _instance;

	// Use this for initialization
	void Start () {
		if (!_instance) 
		{
			_instance = this;
		} else {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
