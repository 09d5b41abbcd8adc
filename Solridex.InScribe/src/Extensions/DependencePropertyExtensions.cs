/*
 * Searches WPF element trees. Two depth-first collectors gather the descendants of a given type
 * from the logical or the visual tree, and two methods walk upward through visual parents. The
 * collectors stop descending once they find a match, so the descendants of a matching element are
 * not searched. A null start element gives an empty list, null or false.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Solridex.InScribe.Extensions
{
    public static class DependencePropertyExtensions
    {
        public static List<T> GetLogicalChildrenOfType<T>(this DependencyObject depObj) where T : DependencyObject
        {
            var childrenList = new List<T>();

            if (depObj == null)
                return childrenList;

            // LogicalTreeHelper.GetChildren can return items that are not DependencyObjects, such
            // as plain strings; the casts below skip these.
            foreach (var child in LogicalTreeHelper.GetChildren(depObj))
            {
                var tChild = child as T;
                if (tChild != null)
                {
                    childrenList.Add(tChild);
                    // The search does not go into a matching child, so matches nested inside
                    // another match are not returned.
                    continue;
                }

                var dependencyObject = child as DependencyObject;
                if (dependencyObject != null)
                {
                    var logicalChildrenOfType = GetLogicalChildrenOfType<T>(dependencyObject);
                    if (logicalChildrenOfType != null)
                        childrenList.AddRange(logicalChildrenOfType);
                }
            }
            return childrenList;
        }

        public static List<T> GetVisualChildrenOfType<T>(this DependencyObject depObj) where T : DependencyObject
        {
            var childrenList = new List<T>();

            if (depObj == null)
                return childrenList;

            // The child count is read again on each pass of the loop.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);
                var tChild = child as T;

                if (tChild != null)
                {
                    childrenList.Add(tChild);
                }
                else
                {
                    var visualChildrenOfType = GetVisualChildrenOfType<T>(child);
                    if (visualChildrenOfType != null)
                        childrenList.AddRange(visualChildrenOfType);
                }
            }
            return childrenList;
        }

        /// <summary>
        /// The search starts at the element's visual parent, not the element itself. It returns the
        /// nearest ancestor whose type is assignable to T, or null once the walk passes the root.
        /// </summary>
        public static T GetParentOfType<T>(this DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null)
                return null;

            DependencyObject currentParent = depObj;

            do
            {
                // GetParent returns null at the root. The cast of null then fails, and the loop
                // condition ends the walk.
                currentParent = VisualTreeHelper.GetParent(currentParent);
                var tParent = currentParent as T;
                if (tParent != null)
                {
                    return tParent;
                }

            } while (currentParent != null);

            return null;
        }

        public static bool HasParentOfType(this DependencyObject depObj, params System.Type[] types)
        {
            if (depObj == null)
                return false;

            DependencyObject currentParent = depObj;

            do
            {
                currentParent = VisualTreeHelper.GetParent(currentParent);
                if (currentParent != null)
                {
                    foreach (System.Type type in types)
                    {
                        // The type must match exactly, so a subclass of a listed type does not
                        // count, unlike the as-cast in GetParentOfType. With an empty types array
                        // the walk reaches the root and returns false.
                        if (currentParent.GetType() == type)
                            return true;
                    }
                }

            } while (currentParent != null);

            return false;
        }
    }
}
