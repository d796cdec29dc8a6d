// Stand-in for NGUI's BetterList<T>: a growable array with a public size field.
using System;

public class BetterList<T>
{
    public T[] buffer = new T[8];
    public int size = 0;

    public T this[int i] => buffer[i];

    public void Add(T item)
    {
        if (size == buffer.Length) Array.Resize(ref buffer, buffer.Length * 2);
        buffer[size++] = item;
    }

    public void Clear()
    {
        size = 0;
    }
}
