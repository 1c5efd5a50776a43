/*
 * Serializable description of a gacha prize: its identifiers, names, type and amount.
 */
using UnityEngine;

[System.Serializable]
public struct GachaPrize
{
public string id;
public string name;
public string fullName;
public string type;
public int amount;
}
