using java.io;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using main;

namespace game
{
	/// <summary>
	/// One of the 15 facility lots of the club map. A built facility that is open (state 1) takes
	/// in trainees from the rest area; each one stays USETENANT_TIME[0] frames and pays the
	/// facility's use price and research points when leaving.
	/// </summary>
	public class Tenant
	{
		/// <summary>Frames a trainee stays in a facility.</summary>
		public static readonly int[] USETENANT_TIME = new int[] { 100 };

		/// <summary>Main-map address of each lot (x, y): it covers x..x+1 and y-1..y.</summary>
		static readonly int[][] ADDRESS = new int[][]
		{
			new int[] { 3, 9 }, new int[] { 3, 11 }, new int[] { 3, 13 }, new int[] { 3, 15 },
			new int[] { 7, 7 }, new int[] { 9, 7 }, new int[] { 7, 19 }, new int[] { 9, 19 },
			new int[] { 16, 3 }, new int[] { 18, 3 }, new int[] { 20, 3 },
			new int[] { 22, 7 }, new int[] { 22, 9 }, new int[] { 22, 11 }, new int[] { 22, 13 }
		};

		public int id_;
		/// <summary>Training root the lot belongs to (1 = only with the second pitches).</summary>
		public int root_;
		/// <summary>tenantData_ index of the facility built here, -1 for an empty lot.</summary>
		public int tenantDataId_ = -1;
		/// <summary>0 empty or closed, 1 open.</summary>
		public int state_;
		public int[] address_ = new int[2];
		/// <summary>Trainees inside (TPlayer).</summary>
		public Vector useTPlayers_ = new Vector();
		int[] temp_useTPlayersId_ = new int[0];
		int[] spos_ = new int[2];
		int[] cpos_ = new int[2];

		public Tenant(int id)
		{
			id_ = id;
		}

		public void Init(int root)
		{
			root_ = root;
			address_[0] = ADDRESS[id_][0];
			address_[1] = ADDRESS[id_][1];
			tenantDataId_ = -1;
			state_ = 0;
			useTPlayers_.RemoveAllElements();
		}

		/// <summary>Puts up that facility on the lot; it opens at once.</summary>
		public void BuildTenant(int tenantDataId)
		{
			tenantDataId_ = tenantDataId;
			ChangeState(1);
		}

		/// <summary>Pulls the facility down: its users come out and the lot is empty again on the map.</summary>
		public void DestructTenant()
		{
			while (useTPlayers_.Size() > 0)
			{
				Release((TPlayer)useTPlayers_.FirstElement());
			}
			tenantDataId_ = -1;
			ChangeState(0);
			AppData.GetInstance().mapMain_.UpdateTenantMapcip();
		}

		public void ChangeState(int state)
		{
			state_ = state;
		}

		/// <summary>Counts the users' time; a user whose time is up pays and goes on to the next facility.</summary>
		public void Update()
		{
			for (int i = useTPlayers_.Size() - 1; i >= 0; i--)
			{
				TPlayer tp = (TPlayer)useTPlayers_.ElementAt(i);
				tp.useTenantCnt_++;
				if (tp.useTenantCnt_ >= USETENANT_TIME[0])
				{
					Serve();
					Release(tp);
					tp.AddCommandWait(20 + GameUtil.Random(40));
					tp.AddCommandTenantIn();
				}
			}
		}

		/// <summary>Takings of one user: the use price and the facility's research points.</summary>
		void Serve()
		{
			AppData apdat = AppData.GetInstance();
			TenantData td = apdat.tenantData_[tenantDataId_];
			MapMain.GetTenantScreenPos(this, spos_);
			apdat.AddMoney(td.paramUsePrice_, 1);
			apdat.AddEffectMoneyUp(spos_[0], spos_[1], td.paramUsePrice_);
			for (int i = 0; i < td.paramResearch_.Length; i++)
			{
				if (td.paramResearch_[i] > 0)
				{
					UserData.GetInstance().AddResearchPoint(i, td.paramResearch_[i]);
					apdat.AddEffectRpUp(spos_[0], spos_[1], i, td.paramResearch_[i]);
				}
			}
		}

		/// <summary>The user comes out beside the centre fence.</summary>
		void Release(TPlayer tp)
		{
			useTPlayers_.RemoveElement(tp);
			tp.useTenantCnt_ = 0;
			tp.flag_ = BitUtil.Off(tp.flag_, 1);
			tp.pos_.Set(MapMain.MOVE_POINT[7]);
		}

		/// <summary>The monthly upkeep of a built facility.</summary>
		public void PayKeepCost()
		{
			if (tenantDataId_ != -1)
			{
				AppData.GetInstance().SubMoney(AppData.GetInstance().tenantData_[tenantDataId_].paramKeepCost_, 1);
			}
		}

		/// <summary>Queues the users' posts (face and time bar, z-sort type 10) above the lot.</summary>
		public void Draw(Graphics g)
		{
			MapMain.GetTenantScreenPos(this, spos_);
			Camera.ConvertScreenToCamera(spos_, cpos_);
			for (int i = 0; i < useTPlayers_.Size(); i++)
			{
				TPlayer tp = (TPlayer)useTPlayers_.ElementAt(i);
				AppData.GetInstance().InsertGameObject(10, tp.trainingId_[TPlayer.TID_ID], cpos_[1] + 30, 0, 0, 0, cpos_[0], cpos_[1] - 24 - i * 18, false, 0);
			}
		}

		/// <summary>The lot's state for the game save: facility, state and the users inside.</summary>
		public void Serialize(OutputStream os)
		{
			StreamUtil.WriteShort(os, (short)tenantDataId_);
			StreamUtil.WriteShort(os, (short)state_);
			StreamUtil.WriteShort(os, (short)useTPlayers_.Size());
			for (int i = 0; i < useTPlayers_.Size(); i++)
			{
				StreamUtil.WriteShort(os, (short)((TPlayer)useTPlayers_.ElementAt(i)).trainingId_[TPlayer.TID_ID]);
			}
		}

		/// <summary>Reads what Serialize wrote; the users are found again in Deserialize2, once tPlayers_ is loaded.</summary>
		public void Deserialize(InputStream stream)
		{
			tenantDataId_ = StreamUtil.ReadShort(stream);
			state_ = StreamUtil.ReadShort(stream);
			temp_useTPlayersId_ = new int[StreamUtil.ReadShort(stream)];
			for (int i = 0; i < temp_useTPlayersId_.Length; i++)
			{
				temp_useTPlayersId_[i] = StreamUtil.ReadShort(stream);
			}
		}

		public void Deserialize2()
		{
			useTPlayers_.RemoveAllElements();
			for (int i = 0; i < temp_useTPlayersId_.Length; i++)
			{
				useTPlayers_.AddElement(UserData.GetInstance().tPlayers_[temp_useTPlayersId_[i]]);
			}
		}
	}
}
