namespace IxvoNo.Internal.Extensions.ListExtensions;

public static class ListSortExtensions
{
    /// <summary>
    /// Sorts the list in place by the position of each item's key in priorities; items whose key
    /// is not listed go last, and equal items keep their order. Returns the same list.
    /// </summary>
    public static List<T> SortByPriority<T>(this List<T> list, IReadOnlyList<string> priorities, Func<T, string?> key)
    {
        int Rank(T item)
        {
            var k = key(item);
            for (var i = 0; i < priorities.Count; i++)
            {
                if (string.Equals(priorities[i], k, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return int.MaxValue;
        }

        var sorted = list.OrderBy(Rank).ToList();
        list.Clear();
        list.AddRange(sorted);
        return list;
    }
}
