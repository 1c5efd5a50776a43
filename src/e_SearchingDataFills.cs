using UnityEngine;
using System.Collections.Generic;

public class e_SearchingDataFills : MonoBehaviour
{
    /// <summary>
    /// Ids may repeat, so a search returns every match rather than one value.
    /// </summary>
    void Start()
    {
        SerialFiller.IsFilling = true; //....Start DataFilling

        // Four entries here share the "Target" id, two vectors and two colours, so a search by id
        // alone mixes types.
        SerialFiller.Break(new Vector3(1, 2, 3), "Target");
        SerialFiller.Break(Color.red, "Target");
        SerialFiller.Break(new Vector3(2, 3, 4), "Source");
        SerialFiller.Break(Color.gray, "Player Team");
        SerialFiller.Break(new Vector3(3, 4, 5), "Target");
        SerialFiller.Break(Color.yellow, "Target");

        SerialFiller.Break(new Vector3(4, 5, 6), "Source");
        SerialFiller.Break(Color.blue, "Enemy Team");
        // A search by both type and id here returns the three vectors tagged Target.
        SerialFiller.Break(new Vector3(5, 6, 7), "Target");

        //* Searching DataFills

        // Get all the Vector3(s) in DataFill List:
        List<SerialFillerData> _Vectors = SerialFiller.SearchDataFill(typeof(Vector3));

        // Get all Targets:
        List<SerialFillerData> _Targets = SerialFiller.SearchDataFill("Target");

        // Get Only Vectors and Looking to a Certain Target Name :D
        List<SerialFillerData> _TargetVectors = SerialFiller.SearchDataFill(typeof(Vector3), "Target");

        Debug.Log(_Vectors); //.............................Get all Broke Vectors in DataFill List
        Debug.Log(_Targets); //.............................Get all Broke Targets in DataFill List
        Debug.Log(_TargetVectors); //.......................Get only Vectors In Target Named in DataFill List

        //SerialFiller just get Searched DataFill Data!
    }
}
