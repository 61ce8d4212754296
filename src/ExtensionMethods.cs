/*
 * Shared helpers for shuffling lists and removing items from them, joining strings, rounding
 * vectors, offsetting a transform along z, and querying a transform's direct children. The child
 * helpers all walk the children through GenericChildrenFetcher and differ only in their filter and
 * in what they collect.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class ExtensionMethods
{

    public static List<T> Shuffle<T>(this List<T> list)
    {
        // Shuffles a copy and leaves the caller's list untouched. Each slot i swaps with a random
        // slot from i to the end, because Range's int upper bound is exclusive, which makes this a
        // Fisher–Yates shuffle.
        List<T> tempList = new List<T>(list);

        for (int i = 0; i < tempList.Count - 1; i++)
        {
            int randomIndex = UnityEngine.Random.Range(i, tempList.Count);
            T temporaryValue = tempList[randomIndex];
            tempList[randomIndex] = tempList[i];
            tempList[i] = temporaryValue;
        }
        return tempList;
    }

    public static T LastElement<T>(this List<T> list)
    {
        // Removes and returns the last item. On an empty list the index is -1, and the indexer
        // throws ArgumentOutOfRangeException.
        int index = list.Count - 1;
        T temp = list[index];
        list.RemoveAt(index);
        return temp;
    }

    public static T Extract<T>(this List<T> list, Predicate<T> match)
    {
        // Removes and returns the first match. FindIndex gives -1 when nothing matches, and the
        // indexer then throws.
        int index = list.FindIndex(x => match(x));
        T temp = list[index];
        list.RemoveAt(index);
        return temp;
    }

    public static string Join<T>(this IEnumerable<T> list, string joinWith)
    {
        if(list == null) throw new UnityException("list");
        if (joinWith == null) throw new UnityException("joinWith");

        StringBuilder temp = new StringBuilder();
        var enumerator = list.GetEnumerator();
        // The separator is appended only after another item is known to exist, so [1, 2, 3] joined
        // with ", " gives "1, 2, 3", and an empty sequence gives an empty string.
        if (!enumerator.MoveNext()) return string.Empty;
        while (true)
        {
            temp.Append(enumerator.Current);
            if (!enumerator.MoveNext()) break;
            temp.Append(joinWith);
        }
        return temp.ToString();
    }

    public static void Reset(this Transform trans, float offset)
    {
        // Moves the object back along world z by offset, so offset 2 turns z 5 into z 3.
        trans.position = new Vector3(trans.position.x, trans.position.y, trans.position.z - offset);
    }

    public static Vector2 Round(this Vector2 v)
    {
        // Mathf.Round sends halves to the even integer, so (2.5, 3.5) becomes (2, 4).
        return new Vector2(Mathf.Round(v.x), Mathf.Round(v.y));
    }

    public static Vector3 Round(this Vector3 v)
    {
        return new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
    }

    public static List<Vector2> GetActiveChildrenLocalPosition(this Transform parent)
    {
        List<Vector2> output = new List<Vector2>();
        GenericChildrenFetcher(parent, (child) =>
        {
            // The Vector3 localPosition converts to a Vector2, which drops z. activeSelf ignores
            // whether ancestors are active.
            if (child.gameObject.activeSelf) output.Add(child.localPosition);
            return;
        });
        return output;
    }


    public static List<Vector2> GetInactiveChildrenLocalPosition(this Transform parent)
    {
        List<Vector2> output = new List<Vector2>();
        GenericChildrenFetcher(parent, (child) =>
        {
            if (!child.gameObject.activeSelf) output.Add(child.localPosition);
            return;
        });
        return output;
    }

    public static List<Vector2> GetActiveChildrenRoundedLocalPosition(this Transform parent)
    {
        List<Vector2> output = new List<Vector2>();
        GenericChildrenFetcher(parent, (child) =>
        {
            if (child.gameObject.activeSelf) output.Add(child.localPosition.Round());
            return;
        });
        return output;
    }

    public static List<Transform> GetActiveChildren(this Transform parent)
    {
        List<Transform> output = new List<Transform>();
        GenericChildrenFetcher(parent, (child) =>
        {
            if (child.gameObject.activeSelf) output.Add(child);
            return;
        });
        return output;
    }

    public static void HideChildren(this Transform parent)
    {
        GenericChildrenFetcher(parent, (child) =>
        {
            child.gameObject.SetActive(false);
            return;
        });
    }

    static void GenericChildrenFetcher(Transform parent, Action<Transform> action)
    {
        // Only direct children are visited, in sibling order; grandchildren are not.
        var childCount = parent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            action(parent.GetChild(i));
        }
    }
}
