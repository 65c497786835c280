using UnityEngine;

public class Death : StateMachineBehaviour
{
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        Debug.Log(animator.gameObject);
        // Destroy waits until the end of the frame, so animator stays usable below.
        Destroy(animator.GetComponentInParent<Transform>().gameObject);
        Destroy(animator.gameObject);
    }

    void OnEnable()
    {
        Debug.Log("ONENABLE");
    }
}
