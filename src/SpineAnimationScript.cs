/*
 * Whenever its Animator state is entered, this behaviour plays animationName on track 0 of the
 * SkeletonAnimation, replacing what is there, with the given looping and speed.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class SpineAnimationScript : StateMachineBehaviour
{
    public string animationName;
    public float speed;
    public bool isLooping;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SkeletonAnimation skeletonAnimation = animator.GetComponent<SkeletonAnimation>();
        TrackEntry trackEntry = skeletonAnimation.state.SetAnimation(0, animationName, isLooping);
        trackEntry.timeScale = speed;
    }

}
