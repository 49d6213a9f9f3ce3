/*
 * Animator state behaviour whose enter and exit overrides are empty, so entering or leaving the
 * state runs nothing here.
 */
using UnityEngine;

namespace Tan.Animation
{
    public class AnimatorEventForwarder : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
