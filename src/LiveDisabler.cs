/*
 * Destroys the assigned object as soon as this component wakes.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class LiveDisabler : MonoBehaviour
{
    [FormerlySerializedAs("debugCanvas")]
    [SerializeField]
    private GameObject objectToDisable;

    private void Awake()
    {
        Destroy(objectToDisable);
    }
}
