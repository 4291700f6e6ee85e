/*
 * Marks an object as a spellcast panel anchor with an Inspector-set index.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class SpellcastPanelAnchor : MonoBehaviour
{
    public int Index;
}
