using System;
using System.Collections.Generic;

namespace GOLib.Algorithm {
	/// <summary>
	/// Static helpers over INode graphs. Each node stores its own distance and price, so a new
	/// build overwrites the last map.
	/// </summary>
	public class Graph {
		public interface INode {
			int Distance ();
			void Distance (int value);
			int Price ();
			void Price (int value);
			ICollection<INode> Edges ();
		}

		// Set all nodes price to specific int value
		// ↑ "If" all nodes use same price data, can delete this
		public static void SetPrice <T> (IList<T> nodes, int price) where T : INode {
			foreach (T node in nodes) {
				node.Price (price);
			}
		}

		// This will build the distance map from focus node
		public static void BuildDistanceMap <T> (ICollection<T> nodes, INode focus) where T : INode {
			// Nodes that are never reached keep int.MaxValue.
			foreach (T node in nodes) {
				node.Distance (int.MaxValue);
			}

			Queue<INode> q = new Queue<INode> ();
			focus.Distance (0);
			q.Enqueue (focus);

			while (q.Count > 0) {
				INode node = q.Dequeue ();
				int branchDistance = node.Distance ();
				int nodePrice = node.Price ();
				foreach (INode edge in node.Edges()) {
					// Entering a neighbour costs the price of the node being left. A node is
					// queued again whenever its distance drops. E.g. a focus with price 3 gives
					// each neighbour distance 3.
					if (edge.Distance () > branchDistance + nodePrice) {
						q.Enqueue (edge);
						edge.Distance (branchDistance + nodePrice);
					}
				}
			}
		}

		// Construct the path of shortest edges from nodes to nodes
		// nodes must have distance map by using BuildDistanceMap
		public static IList<T> BuildPath <T> (ICollection<T> nodes, T from, T to) where T : INode {
			IList<T> result = new List<T> ();
			
			T next = from;
			// Each step takes the neighbour with the lowest distance below the current one, so the
			// walk heads toward the last focus. The result leaves out from and ends with to.
			while (!next.Equals (to)) {
				int min = next.Distance ();
				T candidate = default(T);
				foreach (INode edge in next.Edges ()) {
					int distance = edge.Distance ();
					if (distance < min) {
						min = distance;
						candidate = (T) edge;
					}
				}

				// if the candidate is null and still not arrived to target
				// there is someting wrong !!!
				if (candidate == null) {
					return null;
				}

				result.Add (candidate);
				next = candidate;
			}

			return result;
		}
	}
}
