using UnityEngine;
using System.IO;

public class d_SerializingDataFills : MonoBehaviour
{
    /// <summary>
    /// Writes a filled list to a file, then reads it back.
    /// </summary>
    void Start()
    {
        //* 1

        SerialFiller.IsFilling = true; //....Start DataFilling

        SerialFiller.Break(Color.red, "Player Team"); //... DataFill Colors
        SerialFiller.Break("ABC", "Target Name"); //........DataFill String!
        SerialFiller.Break(Vector3.up, "Enemy Move"); //....DataFill Unitys Vector3!


        // Packs every collected value and its id into one buffer.
        byte[] _DataFill = SerialFiller.BreakDataFill(); //....Get DataFills Buffer
        File.WriteAllBytes("DataFile", _DataFill); //...........Write Into File (Binary)


        //* 2

        SerialFiller.DataFill = null; //..................Memory Release : Used when deserialize DataFills. In this case it's Good.


        // The path is relative to the working directory.
        _DataFill = File.ReadAllBytes("DataFile"); //......Read DataFill File (Binary)
        // Replace mode swaps the current list for the values read from the buffer.
        SerialFiller.MakeDataFill(_DataFill, SerialFiller.MakeType.Replace); //..........Write Data in Buffer Explicit

        Color _RedColor = (Color)SerialFiller.DataFill[0].Value;
        string _PlayerTeam = SerialFiller.DataFill[0].Id;

        Debug.Log(_RedColor); //.............................Get Extracted Color
        Debug.Log(_PlayerTeam); //..........................Get Player Team Name

        //SerialFiller now get DataFill Data!
    }
}
