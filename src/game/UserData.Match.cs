using bririlin.unity.m3d4.util3d;

namespace game
{
	public partial class UserData
	{
		public GameManager gm_;
		public Team[] teams_;
		public Ball ball_;
		public Player disp_player;

		/// <summary>
		/// Collision boxes {x, z, w, h} centred on an object's position: 0 player, 1 ball,
		/// 2 keeper catch, 3 tackle reach, 4 header reach, 5 arrival at a goal position.
		/// </summary>
		public static readonly int[][] COLLISION_DATA = new int[][]
		{
			new int[]{ 0, 0, 20, 20 },
			new int[]{ 0, 0, 10, 10 },
			new int[]{ 0, 0, 36, 50 },
			new int[]{ 0, 0, 36, 36 },
			new int[]{ 0, 0, 28, 28 },
			new int[]{ 0, 0, 12, 12 }
		};
		public Vector3D[][] COLLISION_GPOS;
		public int[][][] COLLISION_SPOS;
		public int[][] temp_collisionData = new int[][]{ new int[4], new int[4] };
	}
}
