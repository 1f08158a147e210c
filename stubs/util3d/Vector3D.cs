// Stand-in for the porting framework's Vector3D (bririlin.unity.m3d4.util3d): a mutable float 3-vector.
namespace bririlin.unity.m3d4.util3d {
	public class Vector3D {
		public float x_, y_, z_;
		public Vector3D() { }
		public Vector3D(float x, float y, float z) { x_ = x; y_ = y; z_ = z; }
		public void Set(float x, float y, float z) { x_ = x; y_ = y; z_ = z; }
		public void Set(Vector3D v) { Set(v.x_, v.y_, v.z_); }
		public void Add(float x, float y, float z) { x_ += x; y_ += y; z_ += z; }
		public void Add(Vector3D v) { Add(v.x_, v.y_, v.z_); }
	}
}
