using UnityEngine;
using System.Collections.Generic;

namespace Google2u
{
	/// <summary>
	/// One crate prize. _type is character, warp, coins or hat; a character prize's name is the
	/// dog's name and a hat prize's name is the hat's child name under Hat. _odds is how many
	/// draw slots it gets; _amount is the warp distance or the bones.
	/// </summary>
	[System.Serializable]
	public class GachaRow
	{
		public string _name;
		public string _full_name;
		public string _type;
		public string _odds;
		public string _amount;

		public GachaRow (string name, string fullName, string type, string odds, string amount)
		{
			_name = name;
			_full_name = fullName;
			_type = type;
			_odds = odds;
			_amount = amount;
		}
	}

	public class Gacha : MonoBehaviour
	{
		public List<GachaRow> Rows = new List<GachaRow> {
			new GachaRow ("rex", "REX", "character", "1", "0"),
			new GachaRow ("daisy", "DAISY", "character", "1", "0"),
			new GachaRow ("pug", "BISCUIT", "character", "1", "0"),
			new GachaRow ("warp", "500M  START  WARP", "warp", "2", "500"),
			new GachaRow ("bones", "150  BONES", "coins", "3", "150"),
			new GachaRow ("cap", "BASEBALL  CAP", "hat", "2", "0"),
			new GachaRow ("crown", "CROWN", "hat", "1", "0")
		};
	}
}
