/*
 * Holds a purchasable character's store SKU, its price text and its names.
 */
using UnityEngine;

public struct CharacterProduct
{
	public string sku;
	public string price;
	public string shortName;
	public string longName;
}
