// Stand-in for UnityEngine.Networking's NetworkWriter: writes values as bytes; GameObject, Transform and NetworkIdentity as their instance id (0 for none).
using System.IO;

namespace UnityEngine.Networking
{
	public class NetworkWriter
	{
		readonly MemoryStream stream = new MemoryStream();
		readonly BinaryWriter w;

		public NetworkWriter() { w = new BinaryWriter(stream); }

		public byte[] ToArray() { return stream.ToArray(); }

		void floats(params float[] values) { foreach (float f in values) w.Write(f); }
		/// <summary>
		/// Unity writes a GameObject, Transform or NetworkIdentity as its network id; this writes
		/// GetInstanceID, which means nothing outside this process.
		/// </summary>
		void id(Object o) { w.Write(o ? o.GetInstanceID() : 0); }

		// A bool flag first, so null comes back as null.
		public void Write(string value) { w.Write(value != null); if (value != null) w.Write(value); }
		public void Write(Color value) { floats(value.r, value.g, value.b, value.a); }
		public void Write(Color32 value) { w.Write(value.r); w.Write(value.g); w.Write(value.b); w.Write(value.a); }
		public void Write(GameObject value) { id(value); }
		public void Write(Transform value) { id(value); }
		public void Write(NetworkIdentity value) { id(value); }
		public void Write(Matrix4x4 value) { for (int i = 0; i < 16; i++) w.Write(value[i]); }
		public void Write(NetworkHash128 value) { w.Write((ulong)(value.Value >> 64)); w.Write((ulong)value.Value); }
		public void Write(NetworkInstanceId value) { w.Write(value.Value); }
		public void Write(NetworkSceneId value) { w.Write(value.Value); }
		public void Write(Plane value) { Write(value.normal); w.Write(value.distance); }
		public void Write(Quaternion value) { floats(value.x, value.y, value.z, value.w); }
		public void Write(Ray value) { Write(value.origin); Write(value.direction); }
		public void Write(Rect value) { floats(value.x, value.y, value.width, value.height); }
		public void Write(Vector2 value) { floats(value.x, value.y); }
		public void Write(Vector3 value) { floats(value.x, value.y, value.z); }
		public void Write(Vector4 value) { floats(value.x, value.y, value.z, value.w); }
		public void Write(MessageBase msg) { msg.Serialize(this); }
	}
}
