namespace form {
	/// <summary>Popup message ids (rows of UserData.POPUP_MEM) that the tables raise by name.</summary>
	public class PopUpDialog {
		public const int FOOTBALLER_LVUP = game.UserData.POPUPMEM_ID_LVUP_PLAYER;
	}
}
