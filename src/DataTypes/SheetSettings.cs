/*
 * The settings sheet; the game reads no rows of it yet.
 */
namespace DataTypes {
	public class SheetSettings {
		public void Init() {}
	}

}
