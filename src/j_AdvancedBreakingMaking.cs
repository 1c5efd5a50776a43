/*
 * Exercises the fill switches, range breaking and every MakeType merge on the shared DataFill; the
 * counts below assume DataFill starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class j_AdvancedBreakingMaking : MonoBehaviour
{
	void Start()
	{
		SerialFiller.IsFilling = true;
		
		// Break examples
		SerialFiller.Break ( new Vector3 ( 1, 2, 3 ), "Target"      );
		SerialFiller.Break ( Color.red              , "Target"      );
		SerialFiller.Break ( new Vector3 ( 2, 3, 4 ), "Source"      );
		SerialFiller.Break ( Color.gray             , "Player Team" );
		SerialFiller.Break ( new Vector3 ( 3, 4, 5 ), "Target"      );
		SerialFiller.Break ( Color.yellow           , "Target"      );
		SerialFiller.Break ( new Vector3 ( 4, 5, 6 ), "Source"      );
		SerialFiller.Break ( Color.blue             , "Enemy Team"  );
		SerialFiller.Break ( new Vector3 ( 5, 6, 7 ), "Target"      );
		
		SerialFiller.IsFilling = true; // Already true
		
		// Break overrides
		byte[] bytes             = SerialFiller.Break (  Color.blue       , null, true );
		                               SerialFiller.IsFilling = false;
		                               // With IsFilling false, the override records this one,
		                               // making ten entries.
		                               SerialFiller.Break (  Matrix4x4.zero , null, true );
		// From index 5 to the end: entries 5 to 9, five in all.
		byte[] bytesFullDataFill = SerialFiller.BreakDataFill ( null    ,   5    );
	    // Entries 3 to 7.
	    byte[] bytesFromIndex    = SerialFiller.BreakDataFill ( null    ,   3, 5  );
	    
	    // Make examples
        SerialFiller.MakeDataFill ( bytesFullDataFill ); // Replaces Data Fill by default
        SerialFiller.MakeDataFill ( bytesFullDataFill,  SerialFiller.MakeType.Append  );
        // DataFill holds 5 entries after Replace, 10 after Append, then 15 with the new five
        // first.
        SerialFiller.MakeDataFill ( bytesFullDataFill,  SerialFiller.MakeType.Prepend );
        // Returns five freshly decoded entries and leaves DataFill at fifteen.
        List<SerialFillerData> returnedMadeDataFill = SerialFiller.MakeDataFill ( bytesFullDataFill,  SerialFiller.MakeType.Ignore  );
        
        Debug.Log ( bytes                  );
        Debug.Log ( bytesFullDataFill      );
        Debug.Log ( bytesFromIndex         );
        Debug.Log ( returnedMadeDataFill   );
	}
}
