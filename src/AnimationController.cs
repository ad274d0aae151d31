using UnityEngine;
using UnityEngine.UI;

public class AnimationController : MonoBehaviour {

	private bool starsShown = false;
	public bool ShowParticles = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Animator anim = GetComponent<Animator>();
		AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo( 0 );

		// The starsShown field makes this spawn stars only once, the first time the stop state is
		// seen.
		if(info.nameHash == Animator.StringToHash("Base Layer.stop") && !starsShown && ShowParticles) {
			GameEngine gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
			GameObject stars = Instantiate(gameEngine.starsParticles);
			stars.transform.SetParent(transform.FindChild("ImageWin"));
			starsShown = true;
		}
	}
}
