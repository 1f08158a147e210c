using bririlin.unity.m3d4.util3d;

namespace game
{
	/// <summary>
	/// Shared math helpers of the match and the training screens.
	/// </summary>
	public class GameUtil
	{
		//	ロブの最大角度（通常パス / ロングパス・センタリング）
		public const int MAX_ANGLE = 30;
		public const int MAX_ANGLE2 = 45;

		private static readonly float[] SIN_TABLE = MakeSinTable();
		private static readonly System.Random random_ = new System.Random();

		public static float MAX_ANGLEDATA_SIN = Sin(MAX_ANGLE);
		public static float MAX_ANGLEDATA_COS = Cos(MAX_ANGLE);
		public static float MAX_ANGLEDATA_SIN2 = Sin(MAX_ANGLE2);
		public static float MAX_ANGLEDATA_COS2 = Cos(MAX_ANGLE2);

		private static Vector3D crossPos_ = new Vector3D();

		public GameUtil()
		{
		}

		private static float[] MakeSinTable()
		{
			float[] t = new float[360];
			for (int i = 0; i < t.Length; i++)
			{
				t[i] = (float)System.Math.Sin(i * System.Math.PI / 180);
			}
			return t;
		}

		/// <summary>
		/// Maps v from [a1,a2] onto [b1,b2]; either range may be reversed. With clamp the result
		/// stays between b1 and b2. An empty input range gives b1 below a1 and b2 otherwise.
		/// </summary>
		public static float RateConvert(float v, float a1, float a2, float b1, float b2, bool clamp)
		{
			if (a1 == a2)
			{
				return v < a1 ? b1 : b2;
			}
			float r = b1 + (v - a1) * (b2 - b1) / (a2 - a1);
			if (clamp)
			{
				float min = b1 < b2 ? b1 : b2;
				float max = b1 < b2 ? b2 : b1;
				if (r < min) r = min;
				if (r > max) r = max;
			}
			return r;
		}

		public static int RateConvert(int v, int a1, int a2, int b1, int b2, bool clamp)
		{
			if (a1 == a2)
			{
				return v < a1 ? b1 : b2;
			}
			int r = (int)(b1 + ((long)v - a1) * ((long)b2 - b1) / ((long)a2 - a1));
			if (clamp)
			{
				int min = b1 < b2 ? b1 : b2;
				int max = b1 < b2 ? b2 : b1;
				if (r < min) r = min;
				if (r > max) r = max;
			}
			return r;
		}

		public static float RateConvert(float v, float a1, float a2, float b1, float b2)
		{
			return RateConvert(v, a1, a2, b1, b2, true);
		}

		public static int RateConvert(int v, int a1, int a2, int b1, int b2)
		{
			return RateConvert(v, a1, a2, b1, b2, true);
		}

		/// <summary>0..n-1; 0 when n is 0 or less.</summary>
		public static int Random(int n)
		{
			if (n <= 0)
			{
				return 0;
			}
			return random_.Next(n);
		}

		/// <summary>Degrees; any integer angle.</summary>
		public static float Sin(int deg)
		{
			return SIN_TABLE[((deg % 360) + 360) % 360];
		}

		public static float Cos(int deg)
		{
			return Sin(deg + 90);
		}

		/// <summary>
		/// Start speed for v += a; y += v that peaks at height h after t frames.
		/// </summary>
		public static float SetVStop(float h, int t)
		{
			return 2 * h / t;
		}

		public static float SetAStop(float h, int t)
		{
			return -2 * h / ((float)t * t);
		}

		/// <summary>
		/// Start speed for v += a; x += v that covers dist in t frames while the speed falls
		/// linearly to rate times the start speed.
		/// </summary>
		public static float SetVdecreV(float rate, float dist, int t)
		{
			return dist / (t - (1 - rate) * (t + 1) / 2);
		}

		public static float SetAdecreV(float rate, float dist, int t)
		{
			return -(1 - rate) * SetVdecreV(rate, dist, t) / t;
		}

		public static void Sub(Vector3D a, Vector3D b, Vector3D var_out)
		{
			var_out.Set(a.x_ - b.x_, a.y_ - b.y_, a.z_ - b.z_);
		}

		/// <summary>
		/// Rectangle overlap; touching counts. With yUp, (x, y) is the top-left corner of a box
		/// spanning [y-h, y]; otherwise it spans [y, y+h].
		/// </summary>
		public static bool ChRectHitRect(float x1, float y1, float w1, float h1, float x2, float y2, float w2, float h2, bool yUp)
		{
			if (x1 > x2 + w2 || x2 > x1 + w1)
			{
				return false;
			}
			if (yUp)
			{
				return y1 - h1 <= y2 && y2 - h2 <= y1;
			}
			return y1 <= y2 + h2 && y2 <= y1 + h1;
		}

		/// <summary>Segments p1-p2 and q1-q2 cross in the x/z plane.</summary>
		public static bool ChCrossLine(Vector3D p1, Vector3D p2, Vector3D q1, Vector3D q2)
		{
			float d1 = Cross(q1, q2, p1);
			float d2 = Cross(q1, q2, p2);
			float d3 = Cross(p1, p2, q1);
			float d4 = Cross(p1, p2, q2);
			return d1 * d2 < 0 && d3 * d4 < 0;
		}

		private static float Cross(Vector3D a, Vector3D b, Vector3D p)
		{
			return (b.x_ - a.x_) * (p.z_ - a.z_) - (b.z_ - a.z_) * (p.x_ - a.x_);
		}

		/// <summary>
		/// Foot of the perpendicular from p onto line l1-l2 (x/z), kept on the segment when clamp
		/// is set. The result is a shared vector.
		/// </summary>
		public static Vector3D GetCrossPoint(Vector3D l1, Vector3D l2, Vector3D p, bool clamp)
		{
			float dx = l2.x_ - l1.x_;
			float dz = l2.z_ - l1.z_;
			float len = dx * dx + dz * dz;
			float t = 0;
			if (len > 0)
			{
				t = ((p.x_ - l1.x_) * dx + (p.z_ - l1.z_) * dz) / len;
			}
			if (clamp)
			{
				if (t < 0) t = 0;
				if (t > 1) t = 1;
			}
			crossPos_.Set(l1.x_ + dx * t, 0, l1.z_ + dz * t);
			return crossPos_;
		}
	}
}
