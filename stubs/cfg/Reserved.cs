// Stand-in for the porting framework's bririlin.reserved.Object (only named by a using alias).
namespace bririlin.reserved {
	public class Object {
	}
}
