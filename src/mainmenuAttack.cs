/*
 * Animator state behaviour with no overrides, so only the defaults run.
 */
using UnityEngine;

public class mainmenuAttack : StateMachineBehaviour {

}
