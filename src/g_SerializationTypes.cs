/*
 * Breaks a bool, a float, an int and a string through the BinaryFormatter path, then one value of
 * each listed Unity type through the NetworkWriter path, discarding the returned bytes. Whether
 * these entries also enter DataFill depends on IsFilling, which this script does not set.
 */
using UnityEngine;
using UnityEngine.Networking;

public class g_SerializationTypes : MonoBehaviour
{
    void Start()
    {
        // Test serialization of basic C# types
        SerialFiller.Break (  true     );
        SerialFiller.Break (  1.23f    );
        SerialFiller.Break (  987      );
        SerialFiller.Break ( "ABC"     );
        
        // Test serialization of basic Unity types
        SerialFiller.Break (   new Color()          );
        SerialFiller.Break (   new Color32()        );
        SerialFiller.Break (           gameObject   );
        SerialFiller.Break (   new Matrix4x4()      );
        SerialFiller.Break (   new NetworkHash128() );
        SerialFiller.Break ( GetComponent<NetworkIdentity>() );
        SerialFiller.Break (   new NetworkInstanceId()       );
        SerialFiller.Break (   new NetworkSceneId()          );
        SerialFiller.Break (   new Plane()          );
        SerialFiller.Break (   new Quaternion()     );
        SerialFiller.Break (   new Ray()            );
        SerialFiller.Break (   new Rect()           );
        SerialFiller.Break (           gameObject.transform );
        SerialFiller.Break (   new Vector2()        );
        SerialFiller.Break (   new Vector3()        );
        SerialFiller.Break (   new Vector4()        );
    }
}
