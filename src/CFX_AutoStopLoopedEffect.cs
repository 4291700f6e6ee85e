/*
 * Counts down effectDuration seconds after each enable, then stops this particle system and its
 * children and disables any CFX_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    //Stop looped effect after N seconds
    public float effectDuration = 2.5f;

    float d;

    void OnEnable()
    {
        d = effectDuration;
    }

    void Update()
    {
        // Once d drops to zero or below, this branch is skipped, so the stop runs once per enable.
        if (d > 0)
        {
            d -= Time.deltaTime;
            if (d <= 0)
            {
                GetComponent<ParticleSystem>().Stop(true);
                if (gameObject.GetComponent<CFX_Demo_Translate>() != null)
                {
                    gameObject.GetComponent<CFX_Demo_Translate>().enabled = false;
                }
            }
        }
    }
}
