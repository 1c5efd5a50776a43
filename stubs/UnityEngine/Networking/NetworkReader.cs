// Stand-in for UnityEngine.Networking's NetworkReader: reads back what NetworkWriter wrote; objects are found again among live ones by instance id.
using System.IO;

namespace UnityEngine.Networking
{
	public class NetworkReader
	{
		readonly MemoryStream stream;
		readonly BinaryReader r;

		public NetworkReader(byte[] buffer) { stream = new MemoryStream(buffer); r = new BinaryReader(stream); }

		public int Position { get { return (int)stream.Position; } }

		/// <summary>
		/// Unity's reader takes a network id and looks it up among spawned objects; this one takes
		/// a local instance id, so it finds objects only in the same process.
		/// </summary>
		T find<T>() where T : Object { int id = r.ReadInt32(); return id == 0 ? null : Object.FindObjectFromInstanceID(id) as T; }

		public string ReadString() { return r.ReadBoolean() ? r.ReadString() : null; }
		public Color ReadColor() { return new Color(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
		public Color32 ReadColor32() { return new Color32(r.ReadByte(), r.ReadByte(), r.ReadByte(), r.ReadByte()); }
		public GameObject ReadGameObject() { return find<GameObject>(); }
		public Transform ReadTransform() { return find<Transform>(); }
		public NetworkIdentity ReadNetworkIdentity() { return find<NetworkIdentity>(); }
		public Matrix4x4 ReadMatrix4x4() { Matrix4x4 m = new Matrix4x4(); for (int i = 0; i < 16; i++) m[i] = r.ReadSingle(); return m; }
		public NetworkHash128 ReadNetworkHash128() { ulong high = r.ReadUInt64(); return new NetworkHash128(new System.UInt128(high, r.ReadUInt64())); }
		public NetworkInstanceId ReadNetworkId() { return new NetworkInstanceId(r.ReadUInt32()); }
		public NetworkSceneId ReadSceneId() { return new NetworkSceneId(r.ReadUInt32()); }
		public Plane ReadPlane() { return new Plane(ReadVector3(), r.ReadSingle()); }
		public Quaternion ReadQuaternion() { return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
		public Ray ReadRay() { return new Ray(ReadVector3(), ReadVector3()); }
		public Rect ReadRect() { return new Rect(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
		public Vector2 ReadVector2() { return new Vector2(r.ReadSingle(), r.ReadSingle()); }
		public Vector3 ReadVector3() { return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
		public Vector4 ReadVector4() { return new Vector4(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }

		public T ReadMessage<T>() where T : MessageBase, new() { T msg = new T(); msg.Deserialize(this); return msg; }
	}
}
