// Represent the int value rectangle

namespace GOLib.ExtendType {
	using System;

	public class RectInt {
		public int left;
		public int top;
		public int right;
		public int bottom;

		/**
		 * Create a new empty rectangle
		 */
		public RectInt() : this(0, 0, 0, 0) {
		}

		/**
		 * Create a new rectangle with the same coordinates as the specified
		 * rectangle.
		 */
		public RectInt(RectInt rect) : this(rect.left, rect.top, rect.right, rect.bottom) {
		}

		/**
		 * Create a new rectangle with the specified coordinates. Note: no range
		 * checking is performed, so the caller must ensure that {@code left <=
		 * right} and {@code top <= bottom}.
		 *
		 * @param left
		 * the X coordinate of the left side of the rectangle
		 * @param top
		 * the Y coordinate of the top of the rectangle
		 * @param right
		 * the X coordinate of the right side of the rectangle
		 * @param bottom
		 * the Y coordinate of the bottom of the rectangle
		 */
		public RectInt(int left, int top, int right, int bottom) {
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}

		/**
		 * Returns the calculated width of the rectangle
		 *
		 * @return rectangle width
		 */
		public virtual int Width() {
			// Counts both edges. E.g. (0,0,2,2) has width 3.
			return right - left + 1;
		}

		/**
		 * Returns the calculated height of the rectangle
		 *
		 * @return rectangle height
		 */
		public virtual int Height() {
			return bottom - top + 1;
		}
		
		/**
		 *  Calculated the square of the rectangle
		 * 
		 * @return rectangle square
		 */
		public virtual int Square() {
			// E.g. (0,0,2,2) gives 3 * 3 = 9.
			return this.Width() * this.Height();
		}

		/**
		 * Sets the coordinates of this rectangle. Note: no range checking is
		 * performed, so the caller must ensure that {@code left <= right} and
		 * {@code top <= bottom}.
		 *
		 * @param left
		 * the X coordinate of the left side of the rectangle
		 * @param top
		 * the Y coordinate of the top of the rectangle
		 * @param right
		 * the X coordinate of the right side of the rectangle
		 * @param bottom
		 * the Y coordinate of the bottom of the rectangle
		 */
		public virtual RectInt Set(int left, int top, int right, int bottom) {
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
			return this;
		}

		/**
		 * Sets the values of this rectangle to the values of the specified
		 * rectangle.
		 *
		 * @param rect
		 * the rectangle from which to copy the coordinates.
		 */
		public virtual RectInt Set(RectInt rect) {		
			return Set(rect.left, rect.top, rect.right, rect.bottom);
		}

		/**
		 * Returns true if the specified rectangle is empty, i.e. either its
		 * width, its height or both are <= 0.
		 *
		 * @return true if this rectangle is empty.
		 */
		public virtual bool IsEmpty {
			get {
				// Treats right and bottom as exclusive, so a rectangle with left == right counts
				// as empty even though Width() returns 1.
				return right <= left || bottom <= top;
			}
		}

		/**
		 * Makes the rectangle empty. All coordinates are set to 0.
		 *
		 * @return this rectangle which has only zeros as coordinate values.
		 */
		public virtual RectInt SetEmpty() {
			left = right = top = bottom = 0;
			return this;
		}

		/**
		 * Compute the intersection with the {@code other} rectangle and return
		 * it as a new rectangle with the coordinates of the common surface of the
		 * two rectangles.
		 *
		 * @param other
		 * the rectangle with which to intersect.
		 * @return the intersection of {@code this}and {@code other}.
		 */
		public virtual RectInt Intersect (RectInt other) {
			// Rectangles that do not overlap give a result with left > right or top > bottom.
			// Check IsEmpty on it.
			RectInt rect = new RectInt();
			rect.left = Math.Max (left, other.left);
			rect.right = Math.Min (right, other.right);
			rect.top = Math.Max (top, other.top);
			rect.bottom = Math.Min (bottom, other.bottom);
			return rect;
		}

		/**
		 * Enlarges the rectangle to also cover the location specified by the
		 * given coordinates. If the specified location is already inside the
		 * rectangle, the rectangle will not be changed.
		 *
		 * @param x
		 * the x-coordinate of the location to be covered.
		 * @param y
		 * the y-coordinate of the location to be covered.
		 * @return this.
		 */
		public virtual RectInt Union(int x, int y) {
			// An empty rectangle becomes the single cell (x, y, x+1, y+1). Otherwise right or
			// bottom grows to one past the point, keeping those edges exclusive.
			if (this.IsEmpty) {
				return this.Set (x, y, x + 1, y + 1);
			} else {
				if (x < left) {
					left = x;
				} else if (x >= right) {
					right = x + 1;
				}
	
				if (y < top) {
					top = y;
				} else if (y >= bottom) {
					bottom = y + 1;
				}

				return this;
			}
		}

		/**
		 * Enlarges the rectangle to also cover the given location. If the
		 * specified location is already inside the rectangle, the rectangle will
		 * not be changed.
		 *
		 * @param p
		 * the {@link Point} to be covered.
		 * @return this.
		 */
		public virtual RectInt Union(Point p) {		
			return Union(p.x, p.y);
		}

		/**
		 * Checks whether a given point is inside this rectangle.
		 *
		 * @param p
		 * the {@link Point} to check.
		 * @return {@code true} if the <em>Point</em> is inside, {@code false} otherwise.
		 */
		public virtual bool Contains(Point p) {		
			// Strict on all four edges, so points on the border are outside. IsInclude counts the
			// border as inside.
			return p.x > left && p.x < right && p.y > top && p.y < bottom; 
		}

		/**
		 * Check whether the point is include in the rectangle
		 * If (left right top bottom) are inside the rectangle, return true
		 * @param p
		 * @return
		 */
		public virtual bool IsInclude (Point p) {
			return p.x >= left && p.x <= right && p.y >= top && p.y <= bottom;
		}

		/**
		 * Shrink the rectangle
		 *  e.g. RectInt(0, 0, 2, 2).Shrink(1) --> RectInt(1, 1, 1, 1)
		 * @return
		 */
		public virtual RectInt Shrink(int d) {
			// Returns a new rectangle and leaves this one unchanged. A d larger than half the size
			// makes left > right.
			return new RectInt(left + d, top + d, right - d, bottom - d);
		}
	
		/**
		 * Shrink the rectangle with factor 1
		 *  e.g. RectInt(0, 0, 2, 2).Shrink() --> RectInt(1, 1, 1, 1)
		 * @return
		 */
		public virtual RectInt Shrink () {
			return this.Shrink (1);
		}
	}
}
