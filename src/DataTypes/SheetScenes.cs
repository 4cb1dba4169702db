/*
 * The scenes sheet; the game reads no rows of it yet.
 */
namespace DataTypes {
	public class SheetScenes {
		public void Init() {}
	}

}
