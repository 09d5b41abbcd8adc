/*
 * Provides list helpers: AddSorted inserts an item while keeping the list sorted, and DisposeAll
 * disposes each item and gathers the failures.
 */
namespace Solridex.InScribe.Editor.CKEditor {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	internal static class LinqExt {
		/// <summary>
		/// The list must already be sorted ascending. An item not below the last is appended, and
		/// one not above the first goes to the front; otherwise the complement of BinarySearch
		/// gives the slot, so adding 4 to [1,3,5] inserts at index 2.
		/// </summary>
		public static void AddSorted<T>(this List<T> @this, T item) where T : IComparable<T> {
			if (@this.Count == 0) {
				@this.Add(item);
				return;
			} else if (@this[@this.Count - 1].CompareTo(item) <= 0) {
				@this.Add(item);
				return;
			} else if (@this[0].CompareTo(item) >= 0) {
				@this.Insert(0, item);
				return;
			}
			int index = @this.BinarySearch(item);
			if (index < 0)
				index = ~index;
			@this.Insert(index, item);
		}

		public static void DisposeAll<T>(this IEnumerable<T> collection, params Type[] exceptionsToAccumulate)
		  where T : IDisposable {
			List<Exception> exceptions = null;
			foreach (var item in collection) {
				try {
					item.Dispose();
				} catch (Exception ex) {
					// With no types given, every exception is collected; otherwise one whose exact
					// type is not listed is rethrown at once and the remaining items stay
					// undisposed.
					if (exceptionsToAccumulate.Any() && !exceptionsToAccumulate.Contains(ex.GetType())) {
						throw;
					}
					if (exceptions == null)
						exceptions = new List<Exception>();
					exceptions.Add(ex);
				}
			}
			if (exceptions != null)
				throw new AggregateException(exceptions);
		}
	}
}
