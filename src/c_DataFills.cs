using UnityEngine;
using System.Collections.Generic;

public class c_DataFills : MonoBehaviour
{
    /// <summary>
    /// While filling is on, broken values collect in the shared list in call order.
    /// </summary>
    void Start()
    {
        SerialFiller.IsFilling = true; //........Start DataFilling

        SerialFiller.Break(Color.red, "Player Team"); //... DataFill Colors
        SerialFiller.Break("ABC", "Target Name"); //........DataFill String!
        SerialFiller.Break(Vector3.up, "Enemy Move"); //....DataFill Unitys Vector3!


        // The list keeps the call order, so index 0 is the first value broken.
        List<SerialFillerData> _DataFill = SerialFiller.DataFill;
        Color _RedColor = (Color)SerialFiller.DataFill[0].Value;
        string _PlayerTeam = SerialFiller.DataFill[0].Id;

        Debug.Log(_DataFill); //.............................Get all Broke Objects in DataFill List
        Debug.Log(_RedColor); //.............................Get Extracted Color
        Debug.Log(_PlayerTeam); //..........................Get Player Team Name

        //SerialFiller now get DataFill Data!
    }
}
