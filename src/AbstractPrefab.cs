/*
 * Sends animator triggers and bool parameters to every Animator cached under this object at Awake,
 * so one call drives all of a prefab's animated parts together.
 */
using UnityEngine;

public abstract class AbstractPrefab : MonoBehaviour {

    private Animator[] AnimationControllers;

    public void Awake()
    {
        // Cached once; animators added later, or on objects inactive at Awake, are not driven by
        // Trigger or SetState.
        AnimationControllers = GetComponentsInChildren<Animator>();
    }

    public void Trigger(string ID)
    {
        foreach (var AnimationController in AnimationControllers)
        {
            AnimationController.SetTrigger(ID);
        }
    }
    
    public void SetState(string ID, bool IsTrue)
    {
        foreach (var AnimationController in AnimationControllers)
        {
            AnimationController.SetBool(ID, IsTrue);
        }
    }
}
