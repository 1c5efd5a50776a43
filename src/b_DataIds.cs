using UnityEngine;

public class b_DataIds : MonoBehaviour
{
    /// <summary>
    /// Breaks a value with an id attached, and reads the id back when rebuilding.
    /// </summary>
    void Start()
    {
        //BREAKING OBJECT
        byte[] _BrokeObject = SerialFiller.Break(Color.red, "Player Team"); //I'm naming the Data to be broken

        //REMAKING OBJECT FROM BYTES BUFFER
        string _Id;
        // The id comes back through the out parameter.
        Color _ColorObject = (Color)SerialFiller.Make(_BrokeObject, out _Id);

        Debug.Log(_Id); //.........................Get the given Name 
        Debug.Log(_ColorObject); //.........................Constructed Red Color

        //SerialFiller now get Color Object!
    }
}
