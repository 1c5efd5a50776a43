// Stand-in for UnityEngine.Networking's MessageBase, NetworkIdentity and the id structs NetworkHash128, NetworkInstanceId, NetworkSceneId.
namespace UnityEngine.Networking
{
	public abstract class MessageBase
	{
		public virtual void Serialize(NetworkWriter writer) { }
		public virtual void Deserialize(NetworkReader reader) { }
	}

	/// <summary>
	/// Empty here; Unity's NetworkIdentity carries the object's netId and authority state.
	/// </summary>
	public class NetworkIdentity : MonoBehaviour { }

	public struct NetworkHash128
	{
		public readonly System.UInt128 Value;
		public NetworkHash128(System.UInt128 value) { Value = value; }
	}

	public struct NetworkInstanceId
	{
		public readonly uint Value;
		public NetworkInstanceId(uint value) { Value = value; }
	}

	public struct NetworkSceneId
	{
		public readonly uint Value;
		public NetworkSceneId(uint value) { Value = value; }
	}
}
