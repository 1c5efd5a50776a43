/*
 * Keeps the items sheet as a fixed list of rows, each pairing a lookup name with its display name;
 * GetRow finds a row by that name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Google2u
{
	[System.Serializable]
	public class ItemsRow
	{
		public string _name;
		public string _full_name;

		public ItemsRow (string name, string fullName)
		{
			_name = name;
			_full_name = fullName;
		}
	}

	public class Items : MonoBehaviour
	{
		public List<ItemsRow> Rows = new List<ItemsRow> {
			new ItemsRow ("ball", "TENNIS BALL"),
			new ItemsRow ("frisbee", "FRISBEE"),
			new ItemsRow ("skateboard", "SKATEBOARD")
		};

		/// <summary>
		/// The row named id, or null when there is none.
		/// </summary>
		public ItemsRow GetRow (string id)
		{
			// A linear scan with ordinal, case-sensitive matching; when two rows share a name, the
			// first one listed wins.
			for (int i = 0; i < Rows.Count; i++) {
				if (Rows [i]._name == id) {
					return Rows [i];
				}
			}
			return null;
		}
	}
}
