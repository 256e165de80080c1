using System;
using System.Collections.Generic;

public static class ListExtension
{
    /// <summary>
    /// Shuffles the list in place.
    /// </summary>
    public static void Shuffle<T> (this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T item = list[i];
            list[i] = list[j];
            list[j] = item;
        }
    }

    /// <summary>
    /// A random element that matches, or default(T) when none does.
    /// </summary>
    public static T FindRandom<T> (this List<T> list, Predicate<T> match)
    {
        List<T> matches = list.FindAll(match);
        if (matches.Count == 0)
        {
            return default(T);
        }
        return matches[UnityEngine.Random.Range(0, matches.Count)];
    }
}
