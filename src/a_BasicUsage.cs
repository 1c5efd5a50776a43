using UnityEngine;

public class a_BasicUsage : MonoBehaviour
{
    /// <summary>
    /// Breaks a single value into bytes and rebuilds it from them.
    /// </summary>
    void Start()
    {
        //BREAKING OBJECT
        byte[] _BrokeObject = SerialFiller.Break(Color.red); //Serialize Color in this case and converted to Bytes Buffer

        //REMAKING OBJECT FROM BYTES BUFFER
        Color _ColorObject = (Color)SerialFiller.Make(_BrokeObject); //....Restored to original 'Color' Type
        // Prints the rebuilt colour, which should be red.
        Debug.Log(_ColorObject); //.............................Constructed Red Color

        //SerialFiller now get Color Object!
    }
}
