// Represent the pair data
// Same as Java, C++, C#

namespace GOLib.ExtendType {
	/// <summary>
	/// Mutable two-value holder; both Set overloads overwrite the fields and return this for
	/// chaining, while Clone builds a new pair holding the same d1 and d2, sharing any referenced
	/// objects.
	/// </summary>
	public class Pair <T1, T2> {
		public T1 d1;
		public T2 d2;

		public Pair() {
		}

		public Pair(T1 d1, T2 d2) {
			this.d1 = d1;
			this.d2 = d2;
		}

		public Pair(Pair<T1, T2> p) {
			this.d1 = p.d1;
			this.d2 = p.d2;
		}

		public virtual Pair<T1, T2> Set(T1 d1, T2 d2) {		
			this.d1 = d1;
			this.d2 = d2;
			return this;
		}

		public virtual Pair<T1, T2> Set(Pair<T1, T2> p) {		
			d1 = p.d1;
			d2 = p.d2;
			return this;
		}

		public virtual Pair<T1, T2> Clone() {
			return new Pair<T1, T2>(this);
		}
	}
}
