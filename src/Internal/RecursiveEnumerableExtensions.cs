/*
 * Lazily walks a tree depth-first in pre-order without recursion, keeping one open child
 * enumerator per level on an explicit stack.
 */
using System;
using System.Collections.Generic;

namespace IxvoNo.Internal
{
    public static class RecursiveEnumerableExtensions
    {
        public static IEnumerable<T> Traverse<T>(T root, Func<T, IEnumerable<T>> children, bool includeSelf = true)
        {
            if (includeSelf)
            {
                yield return root;
            }

            var stack = new Stack<IEnumerator<T>>();

            try
            {
                // The selector is called on every yielded item, leaves included, so it must return
                // an empty sequence rather than null.
                stack.Push(children(root).GetEnumerator());

                while (stack.Count > 0)
                {
                    var enumerator = stack.Peek();

                    if (enumerator.MoveNext())
                    {
                        yield return enumerator.Current;
                        // Pushing the current item's children right after yielding it finishes its
                        // subtree before its next sibling: root A with children B (child C) and D
                        // yields A, B, C, D.
                        stack.Push(children(enumerator.Current).GetEnumerator());
                    }
                    else
                    {
                        stack.Pop();
                        enumerator.Dispose();
                    }
                }
            }
            finally
            {
                // Runs when the caller stops early or an exception escapes, disposing the
                // enumerators still open.
                foreach (var enumerator in stack)
                {
                    enumerator.Dispose();
                }
            }
        }
    }
}
