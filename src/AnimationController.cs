using UnityEngine;
using UnityEngine.UI;

public class AnimationController : MonoBehaviour {

	private bool particles = false;
	public bool ShowParticles = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Animator anim = GetComponent<Animator>();
		AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo( 0 );

		// The particles field makes this spawn stars only once, the first time the stop state is
		// seen.
		if(info.nameHash == Animator.StringToHash("Base Layer.stop") && !particles && ShowParticles) {
			GameEngine GE = GameObject.Find("GameEngine").GetComponent<GameEngine>();
			GameObject particles = Instantiate(GE.starsParticles);
			particles.transform.SetParent(transform.FindChild("ImageWin"));
			this.particles = true;
		}
	}
}
