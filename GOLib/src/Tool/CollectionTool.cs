using System;
using System.Collections.Generic;

namespace GOLib.Tool {

	public class CollectionTool {
		// Fills an array with an specific value.
		// 
		// @param array
		// the array to be filled.
		// @param value
		// the object to fill this array with.
		public static void FillArray <T>(T[] array, T value) {	
			for (int i = 0; i < array.Length; i++) {
				// For reference types every slot holds the same object.
				array[i] = value;
			}
		}

		/**
		 * Fills an array with an specific value.
		 * Nothing is filled if {@code end < start}.
		 * 
		 * @param array
		 * the array to be filled.
		 * @param start
		 * index of the first element (inclusive) to be filled with the
		 * specified value.
		 * @param end
		 * index of the last element (exclusive) to be filled with the specified
		 * value.
		 * @param value
		 * the object to fill the array with.
		 */
		
		public static void FillArray <T>(T[] array, int start, int end, T value) {
			// end is exclusive. end == start fills nothing. Indexes outside the array throw.
			if (end < start) {
				return ;
			}
			for (int i = start; i < end; i++) {
				array[i] = value;
			}
		}

		/**
		 * Answers if there exists an element in the given array which is equal to
		 * {@code object}.
		 *
		 * @param array
		 * the array to search.
		 * @param value
		 * the object to find.
		 * @return {@code true} if object is in the given array, {@code false}
		 * otherwise.
		 */
		public static bool Contains <T>(T[] array, T value) {
			foreach (T element in array) {
				// Uses EqualityComparer<T>.Default, so IEquatable<T> is honoured and null matches
				// null.
				if (EqualityComparer < T >.Default.Equals (element, value)) {
					return true;
				}
			}
			return false;
		}

		/**
		 * Return the lowest index for which the element is equal to {@code object}.
		 * If the object is not in the given array, return {@code -1}.
		 *
		 * @param array
		 * the array to search.
		 * @param value
		 * the object to find.
		 * @return the lowest index such that {@code array[index] == object}.
		 */
		public static int IndexOf <T>(T[] array, T value) {
			int i = 0;
			foreach (T element in array) {
				if (EqualityComparer < T >.Default.Equals (element, value)) {
					// Returns the first match. E.g. {3,5,3} searched for 3 gives 0.
					return i;
				}
				++i;
			}
			return -1;
		}
	}
}
