/*
 * The localisation sheet: one Lang row per text the game shows.
 */
using System.Collections.Generic;

namespace DataTypes {
	public class SheetLang {
		public List<Lang> rows = new List<Lang>();
		public void Init() {
			rows.Add(new Lang("pairsleft", "Pairs left:", "Pairs left:", "Paires restantes :", "Verbleibende Paare:", "Resterende paren:"));
		}
	}

}
