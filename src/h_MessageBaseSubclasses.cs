using UnityEngine;

public class h_MessageBaseSubclasses : MonoBehaviour
{
    /// <summary>
    /// Break uses the NetworkWriter path only if the type derives from MessageBase, and
    /// BinaryFormatter otherwise; Make picks the same path from the stored type name.
    /// </summary>
    void Start()
    {
        // Create a MyMessageBase subclass
        MyMessageBaseSubclass myMessageBaseSubclass = new MyMessageBaseSubclass
        {
            PlayerTeam     = Color.yellow,
            TargetPosition = new Vector3 ( 1, 2, 3 ),
            LevelName      = "Dungeon"
        };
        
        // Serialize the subclass for saving
        byte[] bytes = SerialFiller.Break ( myMessageBaseSubclass, null );
        
        // Deserialize the byte array into the subclass for loading
        myMessageBaseSubclass = (MyMessageBaseSubclass) SerialFiller.Make ( bytes );
        
        Debug.Log ( myMessageBaseSubclass );
    }
}
