/*
 * One localisation row: a key, a _value field and a text per language, set field by field or all
 * at once through the six-argument constructor.
 */
namespace DataTypes {
	public class Lang {
		public string id;
		public string _value;
		public string en;
		public string fr;
		public string de;
		public string nl;
		public Lang() {}
		public Lang(string id, string _value, string en, string fr, string de, string nl) { this.id = id; this._value = _value; this.en = en; this.fr = fr; this.de = de; this.nl = nl; }
	}

}
