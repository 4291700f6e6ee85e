/*
 * Serializable record of a player's name, scene object, items, life, damage, level and spells.
 */
using UnityEngine;

[System.Serializable]
public class Player
{
    public string name;
    public GameObject obj;
    public string[] items;
    public int life;
    public float damage;
    public int level;
    public MagicSpell[] spells;

}
