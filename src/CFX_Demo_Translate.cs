using UnityEngine;

/// <summary>
/// Demo mover of the effect prefabs; CFX_AutoStopLoopedEffect switches it off (enabled = false)
/// when the looped effect stops.
/// </summary>
public class CFX_Demo_Translate : MonoBehaviour
{
}
