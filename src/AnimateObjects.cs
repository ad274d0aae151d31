/*
 * Plays the objects one at a time in a loop. StartAnimation activates objects[index], and Update
 * hides it once its Animator's base layer reaches the stop state, then advances index and
 * schedules the next. Setting restartAnimations reschedules activation after one second.
 */
using UnityEngine;

public class AnimateObjects : MonoBehaviour {

	public GameObject[] objects;
	// Allow start others images animation
	public bool restartAnimations = false;
	public bool pauseAnimation = false;

	private int index;

	// Use this for initialization
	void Start () {
		Invoke ("StartAnimation", 1.5f);
	}
	
	// Update is called once per frame
	void Update () {
		Animator anim = objects[index].GetComponent<Animator>();
		AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo( 0 );

		if(restartAnimations) { // Restart animations
			Invoke ("StartAnimation", 1f);
			restartAnimations = false;
			return;
		}


		if(!restartAnimations && info.nameHash == Animator.StringToHash("Base Layer.stop")) {
			objects[index].SetActive(false);
			index++;
			// Wraps back to 0 after index 5.
			if(index == 6){
				index =0;
			}
			Invoke ("StartAnimation", 0.5f);

		}

	}

	void StartAnimation() {
		if(!restartAnimations) { 
			objects[index].SetActive(true);
			restartAnimations = false;
		}
	}
}
