// Represent the point data
// Same as Java, C++, C#

namespace GOLib.ExtendType {
	/// <summary>
	/// Mutable integer point whose Set, Scale and Offset change it in place and return this for
	/// chaining, while Clone gives an independent copy. Scale truncates the factor first, so
	/// Scale(2.9f) doubles and Scale(0.5f) gives (0, 0).
	/// </summary>
	public class Point {
		public int x;
		public int y;

		public Point() {
		}

		public Point(int x, int y) {
			this.x = x;
			this.y = y;
		}

		public Point(Point p) {
			x = p.x;
			y = p.y;
		}

		public virtual Point Set(int x, int y) {		
			this.x = x;
			this.y = y;
			return this;
		}

		public virtual Point Set(Point p) {		
			x = p.x;
			y = p.y;
			return this;
		}

		public virtual Point Clone() {
			return new Point(this);
		}

		public virtual Point Scale(float f) {			
			x *= (int) f;
			y *= (int) f;
			return this;
		}

		public virtual Point Offset(int dx, int dy) {			
			x += dx;
			y += dy;
			return this;
		}

		public virtual Point Offset(Point d) {			
			x += d.x;
			y += d.y;
			return this;
		}
	}
}
