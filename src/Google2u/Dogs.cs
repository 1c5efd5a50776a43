using UnityEngine;
using System.Collections.Generic;

namespace Google2u
{
	/// <summary>
	/// One dog of the sheet. The comma lists hold one entry per level; charge times set the level
	/// cap (their length - 1), so xp caps, turning speeds and skin unlocks have the same length.
	/// An xp cap of -1 marks the top level (HomeUiManager shows it as MAX).
	/// </summary>
	[System.Serializable]
	public class DogsRow
	{
		public string _type;
		public string _full_name;
		public string _breed;
		public string _charge_times;
		public string _xp_caps;
		public string _turning_speeds;
		public string _gender;
		public string _level;
		public string _sku;
		public string _num_of_skins;
		public string _skin_unlocks;

		public DogsRow (string type, string fullName, string breed, string chargeTimes, string xpCaps, string turningSpeeds, string gender, string level, string sku, string numOfSkins, string skinUnlocks)
		{
			_type = type;
			_full_name = fullName;
			_breed = breed;
			_charge_times = chargeTimes;
			_xp_caps = xpCaps;
			_turning_speeds = turningSpeeds;
			_gender = gender;
			_level = level;
			_sku = sku;
			_num_of_skins = numOfSkins;
			_skin_unlocks = skinUnlocks;
		}
	}

	/// <summary>
	/// The dogs sheet. The first dog is owned from the start (level 0); the others are locked
	/// (level -1) until bought by their sku or won from a crate.
	/// </summary>
	public class Dogs : MonoBehaviour
	{
		public List<DogsRow> Rows = new List<DogsRow> {
			new DogsRow ("pug", "BISCUIT", "PUG", "0.5,0.6,0.7,0.8", "100,250,500,-1", "0.4,0.5,0.6,0.7", "BOY", "0", "dog_pug", "3", "0,1,0,1"),
			new DogsRow ("rex", "REX", "GERMAN SHEPHERD", "0.6,0.7,0.8,0.9", "150,300,600,-1", "0.5,0.6,0.7,0.8", "BOY", "-1", "dog_rex", "2", "0,1,0,0"),
			new DogsRow ("daisy", "DAISY", "CORGI", "0.4,0.5,0.6,0.7", "120,280,550,-1", "0.6,0.7,0.8,0.9", "GIRL", "-1", "dog_daisy", "2", "0,0,1,0")
		};
	}
}
