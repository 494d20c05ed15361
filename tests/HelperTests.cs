/*
 * Checks the small helper types on plain values, with no engine frames: the cheapest-path search
 * over a hand-built ring, IntRange parsing, Pair and Point copies, RectInt measures and set
 * operations, CollectionTool array searches, and the order of the LoadingState values. Node
 * supplies Graph.INode through same-named getter and setter overloads, holding the distance and
 * price that Graph writes and reads.
 */
using System.Collections.Generic;
using GOLib.Algorithm;
using GOLib.ExtendType;
using GOLib.Tool;
using Xunit;

// The scripts share the engine stand-in's static state, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GOLib.Tests {
	public class HelperTests {
		class Node : Graph.INode {
			int distance;
			int price;
			readonly List<Graph.INode> edges = new List<Graph.INode>();

			public int Distance() { return distance; }
			public void Distance(int value) { distance = value; }
			public int Price() { return price; }
			public void Price(int value) { price = value; }
			public ICollection<Graph.INode> Edges() { return edges; }

			/// <summary>
			/// Adds the edge both ways, so the graph is undirected.
			/// </summary>
			public static void Join(Node a, Node b) {
				a.edges.Add(b);
				b.edges.Add(a);
			}
		}

		[Fact]
		public void GraphPathTakesTheCheapestWayToTheFocusOrGivesNull() {
			// A ring a-b-c-d-e-a: from c, the way through b is shorter than through d and e.
			Node a = new Node(), b = new Node(), c = new Node(), d = new Node(), e = new Node(), alone = new Node();
			Node.Join(a, b);
			Node.Join(b, c);
			Node.Join(c, d);
			Node.Join(d, e);
			Node.Join(e, a);
			List<Node> nodes = new List<Node> { a, b, c, d, e, alone };
			// Every node, alone included, costs 2 per step.
			Graph.SetPrice(nodes, 2);
			Graph.BuildDistanceMap(nodes, a);

			// c is two steps from a through b, 2 + 2 = 4; the other way through d and e takes
			// three steps, 6.
			Assert.Equal(4, c.Distance());
			// The path leaves out the start node c and ends with the focus a.
			Assert.Equal(new[] { b, a }, Graph.BuildPath(nodes, c, a));
			Assert.Empty(Graph.BuildPath(nodes, a, a));
			// A start equal to the focus gives an empty path, an unreachable node gives null.
			Assert.Null(Graph.BuildPath(nodes, alone, a));
		}

		[Fact]
		public void IntRangeParsesOneValueOrAPair() {
			// One value sets both min and max.
			IntRange pair = IntRange.Parse("2,7");
			IntRange single = IntRange.Parse("4");
			Assert.Equal(new[] { 2, 7, 4, 4 }, new[] { pair.min, pair.max, single.min, single.max });
		}

		[Fact]
		public void PairAndPointCloneApartAndPointScalesAndOffsets() {
			Pair<int, string> pair = new Pair<int, string>(1, "one");
			// Set returns the pair, so it chains; only the clone changes.
			Pair<int, string> copy = pair.Clone().Set(2, "two");
			Assert.Equal((1, "one", 2, "two"), (pair.d1, pair.d2, copy.d1, copy.d2));

			Point point = new Point(2, 3);
			// The factor is truncated: 2.5 doubles.
			Point moved = point.Clone().Scale(2.5f).Offset(new Point(1, -1));
			// (2, 3) times 2 is (4, 6), plus (1, -1) gives (5, 5); the original stays (2, 3).
			Assert.Equal((2, 3, 5, 5), (point.x, point.y, moved.x, moved.y));
		}

		[Fact]
		public void RectIntMeasuresBothEdges() {
			RectInt rect = new RectInt(0, 0, 2, 2);
			// Both edges count: 2 - 0 + 1 = 3 across, and 3 * 3 = 9.
			Assert.Equal((3, 3, 9), (rect.Width(), rect.Height(), rect.Square()));
		}

		[Fact]
		public void RectIntEmptyAndIntersect() {
			// Left equal to right counts as empty; a rect from 0 to 1 does not.
			Assert.True(new RectInt(1, 0, 1, 5).IsEmpty);
			Assert.False(new RectInt(0, 0, 1, 1).IsEmpty);
			RectInt apart = new RectInt(0, 0, 2, 2).Intersect(new RectInt(5, 5, 8, 8));
			Assert.True(apart.IsEmpty);
		}

		[Fact]
		public void RectIntUnionCoversThePoint() {
			// A point becomes a one-cell rect, so right and bottom are one past it: (3, 4) gives
			// (3, 4, 4, 5).
			RectInt rect = new RectInt().Union(new Point(3, 4));
			Assert.Equal((3, 4, 4, 5), (rect.left, rect.top, rect.right, rect.bottom));
			// Union changes the rect in place; (1, 9) moves left to 1 and bottom to 10, and (2, 5)
			// is already inside.
			rect.Union(1, 9);
			Assert.Equal((1, 4, 4, 10), (rect.left, rect.top, rect.right, rect.bottom));
			rect.Union(2, 5);
			Assert.Equal((1, 4, 4, 10), (rect.left, rect.top, rect.right, rect.bottom));
		}

		[Fact]
		public void RectIntContainsIsStrictAndIsIncludeTakesTheBorder() {
			RectInt rect = new RectInt(0, 0, 4, 4);
			Assert.True(rect.Contains(new Point(2, 2)));
			// Contains excludes the border, so (0, 2) on the left edge fails, while IsInclude
			// takes (0, 4) on the corner.
			Assert.False(rect.Contains(new Point(0, 2)));
			Assert.True(rect.IsInclude(new Point(0, 4)));
			Assert.False(rect.IsInclude(new Point(5, 2)));
		}

		[Fact]
		public void RectIntShrinkGivesANewRect() {
			RectInt rect = new RectInt(0, 0, 4, 6);
			RectInt smaller = rect.Shrink();
			Assert.Equal((1, 1, 3, 5), (smaller.left, smaller.top, smaller.right, smaller.bottom));
			// Shrink leaves the source rect as it was.
			Assert.Equal((0, 6), (rect.left, rect.bottom));
		}

		[Fact]
		public void FillArrayWholeOrARange() {
			int[] array = new int[5];
			CollectionTool.FillArray(array, 7);
			// The range is start to exclusive end, so 1 to 3 clears indexes 1 and 2; with start 4
			// past end 2, nothing changes.
			CollectionTool.FillArray(array, 1, 3, 0);
			Assert.Equal(new[] { 7, 0, 0, 7, 7 }, array);
			CollectionTool.FillArray(array, 4, 2, 9);
			Assert.Equal(new[] { 7, 0, 0, 7, 7 }, array);
		}

		[Fact]
		public void ContainsAndIndexOfFindTheFirstMatch() {
			// A null element is passed over; "b" is found at index 0 though it is also at 3, and
			// an absent value gives -1.
			string[] array = { "b", null, "a", "b" };
			Assert.True(CollectionTool.Contains(array, "a"));
			Assert.False(CollectionTool.Contains(array, "c"));
			Assert.Equal(0, CollectionTool.IndexOf(array, "b"));
			Assert.Equal(-1, CollectionTool.IndexOf(array, "c"));
		}

		[Fact]
		public void StartupStagesListFailuresAfterEnterGame() {
			Assert.True(LoadingState.CopyServerData < LoadingState.EnterGame);
			Assert.True(LoadingState.NetworkError > LoadingState.EnterGame);
		}
	}
}
