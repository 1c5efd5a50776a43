using UnityEngine;

public class i_BinaryFormatterReady : MonoBehaviour
{
    /// <summary>
    /// Make rebuilds this only if FillBinder accepts it and its fields, meaning they are declared
    /// in this assembly or otherwise pass IsFillType.
    /// </summary>
    void Start()
    {
        // Create a BinaryFormatter-ready class
        MyBinaryFormatterReady myBinaryFormatterReady = new MyBinaryFormatterReady
        {
            LevelNumber = 4,
            PlayerName  = "Sue",
            TimeLeft    = 1.23f
        };
        
        // Serialize the class for saving
        byte[] bytes = SerialFiller.Break ( myBinaryFormatterReady, null );
        
        // Deserialize the byte array into the class for loading
        myBinaryFormatterReady = (MyBinaryFormatterReady) SerialFiller.Make ( bytes );
        
        Debug.Log ( myBinaryFormatterReady );
    }
}
