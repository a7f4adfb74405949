/*
 * Lazily enumerates a tree or a chain from a starting item, yielding each node before expanding it
 * through the selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class TreeExtensions
{
    public static IEnumerable<T> Traverse<T>(this T item, Func<T, IEnumerable<T>> childSelector)
    {
        var queue = new LinkedList<T>();
        queue.AddLast(item);
        while (queue.Any())
        {
            // Taking from the end makes the list a stack, so the walk is depth-first with later
            // children first: a root A with children B and C yields A, C, B.
            var next = queue.Last.Value;
            queue.RemoveLast();
            yield return next;
            foreach (var child in childSelector(next))
                queue.AddLast(child);
        }
    }
    public static IEnumerable<T> Traverse<T>(this T item, Func<T, T> childSelector)
    {
        var queue = new LinkedList<T>();
        queue.AddLast(item);
        while (queue.Any())
        {
            var next = queue.Last.Value;
            queue.RemoveLast();
            yield return next;
            var child = childSelector(next);
            if (child != null)
                queue.AddLast(child);
        }
    }
}
