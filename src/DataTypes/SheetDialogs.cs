/*
 * The dialogs sheet; the game reads no rows of it yet.
 */
namespace DataTypes {
	public class SheetDialogs {
		public void Init() {}
	}

}
