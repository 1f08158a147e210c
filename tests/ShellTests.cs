using form;
using main;
using Xunit;
using static tests.Play;

namespace tests
{
	public class ShellTests
	{
		[Fact]
		public void NewGameReachesTheClubMap()
		{
			NewGame(0);
			Assert.Same(Ap.frmGame_, Top);
		}
	}
}
