using UnityEngine;
using System.Collections.Generic;

public class f_MultipleDataFills : MonoBehaviour
{
	void Start ()
	{
		// With filling on, each Break below also appends to the shared DataFill.
		SerialFiller.IsFilling = true;
		
		// Break multiple data types to the Data Fill and break the Data Fill
		SerialFiller.Break ( new Vector3 ( 1, 2, 3 ), "Target"      );
		SerialFiller.Break ( Color.red              , "Target"      );
		SerialFiller.Break ( new Vector3 ( 2, 3, 4 ), "Source"      );
		SerialFiller.Break ( Color.gray             , "Player Team" );
		SerialFiller.Break ( new Vector3 ( 3, 4, 5 ), "Target"      );
		SerialFiller.Break ( Color.yellow           , "Target"      );
		SerialFiller.Break ( new Vector3 ( 4, 5, 6 ), "Source"      );
		SerialFiller.Break ( Color.blue             , "Enemy Team"  );
		SerialFiller.Break ( new Vector3 ( 5, 6, 7 ), "Target"      );
		
		// Get a range of Serial Filler Data
		List<SerialFillerData> dataFill = SerialFiller.DataFill.GetRange ( 2, 3 );
		
		// Break the Serial Filler Data range
		byte[] bytes = SerialFiller.BreakDataFill ( dataFill );
		
		// Search the Serial Filler Data range for a specific Id
		List<SerialFillerData> searchResults = SerialFiller.SearchDataFill ( "Target", dataFill );
		
		// If DataFill started empty, the range holds entries 2 to 4 (Source, Player Team, Target),
		// so the search returns one entry.
		Debug.Log ( bytes         );
		Debug.Log ( searchResults );
	}
}
