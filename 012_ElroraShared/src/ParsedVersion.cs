/*
 * Reads loosely written version strings into major, minor, build and revision numbers plus an
 * optional revision marker and trailing free text, and formats or compares the result. Parse
 * resets every field to -1 or null and then fills the fields in order from the parts of the
 * string; each recognised build number also sets a framework label. A custom format string selects
 * which parts ToString emits, and CompareTo orders versions field by field, then by the extra
 * text.
 */
using System;
using System.Globalization;
using System.Text;

namespace Elrora.Shared
{
  #region Definition

  /// <summary>
  /// A value of -1 in a numeric field means that part was not given; the raw input string is kept
  /// in Value.
  /// </summary>
  public class ParsedVersion : IFormattable, IComparable
  {
    #region Fields

    private int _major;
    private int _minor;
    private int _build;
    private int _revision;
    private string _framework;
    private string _extra;
    private string _value;

    #endregion


    #region Constructors & Destructors
    
    /// <summary>
    /// Throws ElroraException when a part cannot be read.
    /// </summary>
    public ParsedVersion(string value)
    {
      this.Parse(value);
    }

    /// <summary>
    /// Build and Revision are copied as they are, so a two- or three-part Version leaves them at
    /// -1. The extra text is cleared and Value stays null.
    /// </summary>
    public ParsedVersion(Version version)
    {
      this._major = version.Major;
      this._minor = version.Minor;
      this._build = version.Build;
      this._revision = version.Revision;
      this._framework = PickFrameworkVersion(this._build);
      this._extra = null;
    }

    #endregion


    #region Properties

    public int Major
    {
      get { return _major; }
      set { _major = value; }
    }

    public int Minor
    {
      get { return _minor; }
      set { _minor = value; }
    }

    public int Build
    {
      get { return _build; }
      set { _build = value; }
    }

    public int Revision
    {
      get { return _revision; }
      set { _revision = value; }
    }

    public string Framework
    {
      get { return _framework; }
    }

    public string Extra
    {
      get { return _extra; }
      set { _extra = value; }
    }

    /// <summary>
    /// Setting this re-runs Parse, which replaces every other field.
    /// </summary>
    public string Value
    {
      get { return _value; }
      set
      {
        Parse(value);
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Splits on dots, spaces and tabs and skips empty parts. The first two numbers become major
    /// and minor. After that, a part starting with R or r sets the revision, either from its own
    /// digits ("r15") or from the next non-empty part ("R 15"). Other parts fill build, then
    /// revision; a part that is not a number becomes extra text. For "2.0 r15 beta" the result is
    /// major 2, minor 0, revision 15, build -1 and extra "beta". A null or empty value leaves all
    /// numbers at -1.
    /// </summary>
    public void Parse(string value)
    {
      _major = -1;
      _minor = -1;
      _build = -1;
      _revision = -1;
      _framework = null;
      _extra = null;
      _value = value;

      if (value != null && value.Length > 0) {
        string[] parts = value.Split(new char[] { '.', ' ', '\t' });
        try {
          for (int i = 0; i < parts.Length; i++) {
            string part = parts[i].Trim();
            if (part.Length == 0) continue;

            if (_major == -1)
              _major = int.Parse(part, CultureInfo.InvariantCulture);
            else if (_minor == -1)
              _minor = int.Parse(part, CultureInfo.InvariantCulture);
            else if (part[0] == 'R' || part[0] == 'r') {
              if (part.Length == 1) {
                i++;
                while (i < parts.Length) {
                  part = parts[i].Trim();
                  if (part.Length > 0) break;
                  i++;
                }
                if (part.Length > 0) this._revision = int.Parse(part, CultureInfo.InvariantCulture);
              }
              else {
                _revision = int.Parse(part.Substring(1), CultureInfo.InvariantCulture);
              }
            }
            else {
              try {
                if (_build == -1) {
                  this._build = int.Parse(part, CultureInfo.InvariantCulture);
                  this._framework = PickFrameworkVersion(this._build);
                  continue;
                }
                else if (_revision == -1) {
                  _revision = int.Parse(part, CultureInfo.InvariantCulture);
                  continue;
                }
              }
              catch {
                // Only the first unreadable word is taken as extra text while build or revision is
                // still unset; a second one rethrows, so "1.0 beta two" fails. Once both are set,
                // later words are simply added to the extra text.
                if (_extra != null) throw;
              }
              if (_extra != null) this._extra += ' ';
              _extra += part;
            }
          }
        }
        catch (Exception ex) {
          // Every parse failure, including a bad major or minor number, surfaces as this one error
          // with the original string attached.
          throw new ElroraException("E_UnknownVersionValue", ex, new object[] { value });
        }
      }
    }

    /// <summary>
    /// Maps a few known build numbers to a framework label; any other build returns null.
    /// </summary>
    private static string PickFrameworkVersion(int build)
    {
      switch (build)
      {
        case 1000:
          return "1.0";
        case 3300:
          return "1.0";

        case 1100:
          return "1.1";
        case 5000:
          return "1.1";

        case 2000:
          return "2.0";
        case 3600:
          return "2.0";
        case 50727:
          return "2.0";

        case 3000:
          return "3.0";
        case 4506:
          return "3.0";

        case 3500:
          return "3.5";
        case 21022:
          return "3.5";
        case 30729:
          return "3.5";

        case 4000:
          return "4.0";
        case 30319:
          return "4.0";

        default:
          return null;        
      }
    }

    public override string ToString()
    {
      return ToString(null, null);
    }

    public string ToString(string format)
    {
      return ToString(format, null);
    }

    /// <summary>
    /// Each format character emits one part: M, m, b and r print the numbers with -1 shown as 0, f
    /// the framework, x the extra text, v the raw input. A backslash copies the next character
    /// literally, and any other character is copied as it is. Without a format, "d" is used. The
    /// provider argument is not read.
    /// </summary>
    public string ToString(string format, IFormatProvider formatProvider)
    {
      StringBuilder result = new StringBuilder(16);

      if (format == null) format = "d";

      char ch;

      for (int i = 0; i < format.Length; i++) {
        ch = format[i];
        switch (ch) {
          case 'M':
            result.Append(Math.Max(_major, 0));
            break;
          case 'b':
            result.Append(Math.Max(_build, 0));
            break;
          case 'f':
            result.Append(_framework);
            break;
          case 'm':
            result.Append(Math.Max(_minor, 0));
            break;
          case 'd':
            if (this._major >= 0)
            {
              result.Append(_major);
              if (this._minor >= 0)
              {
                result.Append('.');
                result.Append(_minor);
                if (this._framework == null && this._build > 0)
                {
                  if (this._build >= 0)
                  {
                    result.Append('.');
                    result.Append(_build);
                    if (this._revision >= 0)
                    {
                      result.Append('.');
                      result.Append(_revision);
                    }
                  }
                }
                else
                {
                  if (this._revision >= 0)
                  {
                    result.Append(" r");
                    result.Append(_revision);
                  }
                }
              }
            }
            if (_extra != null)
            {
              result.Append(' ');
              result.Append(_extra);
            }
            break;
          case 'r':
            result.Append(Math.Max(_revision, 0));
            break;
          case 'x':
            result.Append(_extra);
            break;
          case 'v':
            result.Append(_value);
            break;
          // Builds a fixed-width, sortable form: 1.2 with revision 42 and no build gives
          // "00000001.00000002.        .00000042".
          case 'p':
            IfAppend(result, _major);
            result.Append('.');
            IfAppend(result, _minor);
            result.Append('.');
            IfAppend(result, _build);
            result.Append('.');
            IfAppend(result, _revision);
            if (_extra != null)
            {
              result.Append(' ');
              result.Append(_extra);
            }
            break;
          case '\\':
            // A trailing backslash emits nothing.
            if (i + 1 < format.Length) result.Append(format[i + 1]);
            i++;
            break;
          default:
            result.Append(ch);
            break;
        }
      }

      return result.ToString();
    }

    /// <summary>
    /// Pads the value to eight digits with leading zeros; longer values keep only their last eight
    /// digits.
    /// </summary>
    private static void IfAppend(StringBuilder result, int value)
    {
      if (value >= 0)
      {
        string zeros = "00000000";
        zeros += value.ToString();
        result.Append(zeros.Substring(zeros.Length - 8));
      }
      else
      {
        result.Append("        ");
      }
    }
    #endregion Methods

    #region IComparable implementation

    /// <summary>
    /// Compares the current instance with another object of the same type and returns
    /// an integer that indicates whether the current instance precedes, follows,
    /// or occurs in the same position in the sort order as the other object.
    /// </summary>
    /// <param name="version">A <b>ParsedVersion</b> instance to compare 
    /// with this instance.</param>
    /// <returns>A signed number indicating the relative values of this instance 
    /// and the <i>version</i> parameter.</returns>
    public int CompareTo(ParsedVersion version)
    {
      // The cast makes the call go to the object overload; without it this method would call
      // itself.
      return CompareTo((object)version);
    }

    public int CompareTo(Version version)
    {
      return CompareTo((object)version);
    }

    /// <summary>
    /// Null, other types and strings that fail to parse all return 1. Numbers are compared in
    /// order, and an unset -1 sorts before 0. Null extra text sorts before any text; otherwise the
    /// extra strings use culture-sensitive string comparison.
    /// </summary>
    public int CompareTo(object obj)
    {
      if (obj == null) return 1;
      ParsedVersion version = obj as ParsedVersion;
      if (version == null)
      {
        if (obj is string)
        {
          try
          {
            version = new ParsedVersion((string)obj);
          }
          catch
          {
            return 1;
          }
        }
        else if (obj is Version)
        {
          try
          {
            version = new ParsedVersion((Version)obj);
          }
          catch
          {
            return 1;
          }
        }
      }
      if (version == null) return 1;
      int result;
      result = this.Major.CompareTo(version.Major);
      if (result != 0) return result;
      result = this.Minor.CompareTo(version.Minor);
      if (result != 0) return result;
      result = this.Build.CompareTo(version.Build);
      if (result != 0) return result;
      result = this.Revision.CompareTo(version.Revision);
      if (result != 0) return result;
      if (this.Extra == null)
      {
        if (version.Extra != null) return -1;
        return 0;
      }
      else
      {
        return this.Extra.CompareTo(version.Extra);
      }
    }
    #endregion

    /// <summary>
    /// Builds the widest Version the set fields allow: four parts when build and revision are set,
    /// three when only build is set, and build 0 when only a positive revision is set. A major or
    /// minor of -1 makes the Version constructor throw.
    /// </summary>
    public Version ToVersion()
    {
      if (this._build >= 0)
        if (this._revision >= 0)
          return new Version(this._major, this._minor, this._build, this._revision);
        else
          return new Version(this._major, this._minor, this._build);
      else
        if (this._revision > 0)
          return new Version(this._major, this._minor, 0, this._revision);
        else
          return new Version(this._major, this._minor);
    }
  }
  #endregion
}
