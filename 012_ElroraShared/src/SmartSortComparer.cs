using System;
using System.Collections;

namespace Elrora.Shared {
  /// <summary>
  /// A smart sort comparer that recognises "langs1, langs2,langs10"
  /// sort order
  /// </summary>
  public class SmartSortComparer:IComparer {
    /// <summary>
    /// Text skipped at the start of a name before looking for digits; null means no prefix.
    /// </summary>
    private string _prefix;
    /// <summary>
    /// Creates a new SmartSortComparer using the given prefix
    /// </summary>
    /// <param name="prefix">the setting prefix</param>
    public SmartSortComparer(string prefix) {
      _prefix=prefix;
    }

    /// <summary>
    /// Compares the two items to see if x is greater than y
    /// </summary>
    /// <returns>1 if x&gt;y, 0 if x==y, -1 if x&lt;y</returns>
    public int Compare(Object x,Object y) {
      // Nulls sort before everything else and are equal to each other.
      if (x==null) {
        if (y!=null)
          return -1;
        return 0;
      }
      if (y==null)
        return 1;

      // determine if they're numeric types
      int thisVal1;
      int thisVal2;
      // Boxed 16- and 32-bit integers compare by value, and a UInt32 above Int32.MaxValue makes
      // Convert.ToInt32 throw OverflowException. Anything else compares by the first run of digits
      // in its string.
      if (x is Int32 || x is Int16 || x is UInt16 || x is UInt32)
        thisVal1=Convert.ToInt32(x);
      else
        thisVal1=GetNumericValue(x.ToString());
      if (y is Int32 || y is Int16 || y is UInt16 || y is UInt32)
        thisVal2=Convert.ToInt32(y);
      else
        thisVal2=GetNumericValue(y.ToString());

      return thisVal1.CompareTo(thisVal2);
    }

    /// <summary>
    /// E.g. with prefix "langs", "langs10" gives 10 and "langs" gives 0, so names without digits
    /// all compare equal.
    /// </summary>
    private int GetNumericValue(string value) {
      int startPos=0;
      int endPos=value.Length;

      if (_prefix!=null && value.StartsWith(_prefix))
        startPos=_prefix.Length;
      // This backs off by one because the loop below increments before testing.
      startPos--;
      while (++startPos<value.Length && !Char.IsDigit(value,startPos)) {}
      endPos=startPos;
      while (endPos<value.Length && Char.IsDigit(value,endPos)) {
        endPos++;
      }
      if (startPos==endPos)
        return 0;
      // A digit run beyond the Int32 range throws OverflowException.
      return Int32.Parse(value.Substring(startPos,endPos-startPos));
    }
  }
}
