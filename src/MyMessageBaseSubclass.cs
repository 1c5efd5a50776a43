/*
 * Network message carrying a team color, a target position and a level name.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MyMessageBaseSubclass : MessageBase
{
    public Color PlayerTeam;
    public Vector3 TargetPosition;
    public string LevelName;

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(PlayerTeam);
        writer.Write(TargetPosition);
        writer.Write(LevelName);
    }

    /// <summary>
    /// Reads fields in the same order Serialize writes them; changing one order without the other
    /// misreads the message.
    /// </summary>
    public override void Deserialize(NetworkReader reader)
    {
        PlayerTeam = reader.ReadColor();
        TargetPosition = reader.ReadVector3();
        LevelName = reader.ReadString();
    }
}
