using System;
using System.Windows.Forms;

namespace GAlarm
{
  // The pages are laid out on a grid 240 wide (320 in landscape); Ratio device pixels make one
  // unit of it.
  public static class AScale
  {
    public static int DFullWidth
    {
      get { return Screen.PrimaryScreen.Bounds.Width; }
    }

    public static int DFullHeight
    {
      get { return Screen.PrimaryScreen.Bounds.Height; }
    }

    public static bool IsLandscape
    {
      get { return DFullWidth > DFullHeight; }
    }

    public static int Ratio
    {
      get { return Math.Max(1, Math.Min(DFullWidth, DFullHeight) / 240); }
    }

    public static bool IsWideScreen
    {
      get { return IsLandscape && FullWidth >= 400; }
    }

    public static int FullWidth
    {
      get { return DFullWidth / Ratio; }
    }

    public static int FullHeight
    {
      get { return DFullHeight / Ratio; }
    }

    public static int Scale(int x)
    {
      return x * Ratio;
    }
  }

  // A list over an array that always holds a null after its last item, as the draw loops stop
  // at the first null.
  public class AList<T> where T : class
  {
    public T[] List = new T[4];
    public int Count;

    public void Add(T item)
    {
      if (Count + 1 >= List.Length)
        Array.Resize(ref List, List.Length * 2);
      List[Count++] = item;
    }

    public bool Contains(T item)
    {
      return Array.IndexOf(List, item, 0, Count) >= 0;
    }

    public void Clear()
    {
      Array.Clear(List, 0, List.Length);
      Count = 0;
    }

    // with release, the array itself is given up too
    public void Clear(bool release)
    {
      Clear();
      if (release)
        List = new T[4];
    }
  }

  public class PArrayList : AList<APage>
  {
  }

  public class MyArrayList : AList<AControl>
  {
  }
}
