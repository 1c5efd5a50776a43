using UnityEngine;
using System.Collections.Generic;

namespace Google2u
{
	/// <summary>
	/// One line of the rates sheet. _type is game_over (with its distance threshold in _value),
	/// collect_bone, game_over_splash or hint. A hint's "\n" is kept as the two characters, which
	/// UiManager turns into a line break.
	/// </summary>
	[System.Serializable]
	public class GameOverRatesRow
	{
		public string _type;
		public string _body;
		public string _value;

		public GameOverRatesRow (string type, string body, string value)
		{
			_type = type;
			_body = body;
			_value = value;
		}
	}

	/// <summary>
	/// game_over rows are listed in rising threshold order, as PlayerData.getGameOverRate needs.
	/// </summary>
	public class GameOverRates : MonoBehaviour
	{
		public List<GameOverRatesRow> Rows = new List<GameOverRatesRow> {
			new GameOverRatesRow ("game_over", "Barely left the gate. 4/10", "100"),
			new GameOverRatesRow ("game_over", "A fair stroll. 7/10", "500"),
			new GameOverRatesRow ("game_over", "Now that is a run! 10/10", "1000"),
			new GameOverRatesRow ("game_over", "Legendary zoomies. 14/10", "2000"),
			new GameOverRatesRow ("collect_bone", "Bone acquired. 11/10", "0"),
			new GameOverRatesRow ("collect_bone", "Crunchy! 12/10", "0"),
			new GameOverRatesRow ("game_over_splash", "Wet dog. Still a 10/10", "0"),
			new GameOverRatesRow ("hint", "Hold left or right to steer", "0"),
			new GameOverRatesRow ("hint", "Watch out for the water,\\nwet dogs stop running", "0")
		};
	}
}
