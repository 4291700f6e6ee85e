/*
 * Serializable pair of a spell name and a Unity object as its target.
 */
using UnityEngine;

[System.Serializable]
public class MagicSpell
{
    public string name;
    public UnityEngine.Object target;
}
