/*
 * Marks an object as a character panel anchor with an Inspector-set index.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class CharacterPanelAnchor : MonoBehaviour
{
    public int Index;
}
