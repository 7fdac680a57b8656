/*
 * Animation event handlers that set Animator integer parameters back to 0, returning the animator
 * to idle after the disappear or plus-one animations.
 */
using UnityEngine;

public class DisappearAnimationEvents : MonoBehaviour {

	void Disappear_GotoIdleState()
	{
		GetComponent<Animator>().SetInteger ("ShowDisappearPlus1", 0);
	}

	//BONUS: SHURIKEN, PLUS+1 ANIMATION OVERRIDES
	void ShowPlus1_GotoIdleState() 
	{
		GetComponent<Animator>().SetInteger ("Plus1OnlyShow", 0);
	}
}
