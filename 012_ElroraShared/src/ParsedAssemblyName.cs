using System;
using System.Globalization;
using System.Text;
using System.Linq;
using System.Reflection;

namespace Elrora.Shared {
  /// <summary>
  /// Any of the four parts may be null; the culture is kept as the text "neutral" rather than null
  /// when the name says so.
  /// </summary>
  [Serializable]
  public class ParsedAssemblyName {
    #region Fields

    private string _name;
    private Version _version;
    private string _culture;
    private string _publicKeyToken;

    #endregion


    #region Constructors

    /// <summary>
    /// Splits on commas and reads each piece. A piece without '=' becomes the name, so with several
    /// such pieces the last one wins. Keys are matched case-insensitively, and any key other than
    /// version, culture or publickeytoken throws NotSupportedException. A malformed version value
    /// throws from the Version constructor. For "MyLib, Culture=neutral, PublicKeyToken=null" the
    /// name is "MyLib", the version stays null, the culture is "neutral" and the token is null.
    /// </summary>
    public ParsedAssemblyName(string name) {
      if (name == null) {
        throw new ArgumentNullException("name");
      }

      string[] nameParts = name.Split(',');

      foreach (string part in nameParts) {
        int index = part.IndexOf('=');
        if (index == -1) {
          _name = part.Trim();
        }
        else {
          string val = part.Substring(0, index).ToLower(CultureInfo.InvariantCulture).Trim();
          switch (val) {
            case "version":
              _version = new Version(part.Substring(index + 1));
              break;
            case "culture":
              _culture = MakeString(part.Substring(index + 1));
              break;
            case "publickeytoken":
              _publicKeyToken = MakeString(part.Substring(index + 1));
              break;
            default:
              throw new NotSupportedException();
          }
        }
      }
    }

    /// <summary>
    /// An invariant (empty-named) culture is stored as "neutral" to match the string form. The
    /// token bytes become uppercase hex, two digits per byte, and an empty or missing token leaves
    /// PublicKeyToken null.
    /// </summary>
    public ParsedAssemblyName(AssemblyName name) {
      if (name == null) {
        throw new ArgumentNullException("name");
      }
      this.Name = name.Name;
      this.Version = name.Version;
      this.Culture = (name.CultureInfo == null ? null : (((name.CultureInfo.Name.Length == 0) ? "neutral" : name.CultureInfo.Name)));
      var data = name.GetPublicKeyToken();
      if ((data != null) && (data.Length > 0)) {
        var sb = new StringBuilder(data.Length * 2);
        foreach (byte num in data) {
          sb.Append(num.ToString("X2"));
        }
        this.PublicKeyToken = sb.ToString();
      }
    }
    #endregion


    #region Properties

    public string Name {
      get {
        return this._name;
      }
      set {
        this._name = value;
      }
    }

    public Version Version {
      get {
        return this._version;
      }
      set {
        this._version = value;
      }
    }

    public string Culture {
      get {
        return this._culture;
      }
      set {
        this._culture = value;
      }
    }

    public string PublicKeyToken {
      get {
        return this._publicKeyToken;
      }
      set {
        this._publicKeyToken = value;
      }
    }

    /// <summary>
    /// True only when name, a non-empty version and a culture are all present; the token is not
    /// required.
    /// </summary>
    public bool IsComplete {
      get {
        return ((this._name != null) && !IsEmptyVersion(this._version)) && (this._culture != null);
      }
    }

    public bool IsGacCompatible {
      get {
        return this.IsComplete && (this._publicKeyToken != null);
      }
    }
    #endregion Properties


    #region Methods

    /// <summary>
    /// The text "neutral" maps to leaving CultureInfo unset, and the hex token is read two
    /// characters at a time, each pair filling one byte of an eight-byte buffer.
    /// </summary>
    public AssemblyName MakeAssemblyName() {
      AssemblyName name = new AssemblyName();
      name.Name = this.Name;
      name.Version = this.Version;
      if ((this.Culture != null) && (this.Culture != "neutral")) {
        name.CultureInfo = new CultureInfo(this.Culture);
      }
      if (this.PublicKeyToken != null) {
        byte[] buffer = new byte[8];
        for (int i = 0; i < this.PublicKeyToken.Length; i += 2) {
          byte num2 = (byte)Convert.ToInt32(this.PublicKeyToken.Substring(i, 2), 0x10);
          buffer[i >> 1] = num2;
        }
        name.SetPublicKeyToken(buffer);
      }
      return name;
    }

    /// <summary>
    /// Returns an empty string when the name is null. Null parts are left out, so a name parsed
    /// with "PublicKeyToken=null" comes back without that part.
    /// </summary>
    public string MakeFullName() {
      StringBuilder sb = new StringBuilder();
      if (this._name != null) {
        sb.Append(this._name);
        if ((this._version != null) || (this._culture != null) || (this._publicKeyToken != null)) {
          if (this._version != null) {
            sb.Append(", ");
            sb.Append("Version=");
            sb.Append(this._version.ToString());
          }
          if (this._culture != null) {
            sb.Append(", ");
            sb.Append("Culture=");
            sb.Append(this._culture);
          }
          if (this._publicKeyToken != null) {
            sb.Append(", ");
            sb.Append("PublicKeyToken=");
            sb.Append(this._publicKeyToken);
          }
        }
      }
      return sb.ToString();
    }

    public bool IsMatch(ParsedAssemblyName name, bool missingIsMatch) {
      if (name == null) {
        throw new ArgumentNullException("name");
      }
      if (string.Compare(this.Name, name.Name, true) != 0) {
        if (this.Name != null) {
          return false;
        }
        if (!missingIsMatch) {
          return false;
        }
      }
      if (string.Compare(this.Culture, name.Culture, true) != 0) {
        if (this.Culture != null) {
          return false;
        }
        if (!missingIsMatch) {
          return false;
        }
      }
      if (string.Compare(this.PublicKeyToken, name.PublicKeyToken, true) != 0) {
        if (this.PublicKeyToken != null) {
          return false;
        }
        if (!missingIsMatch) {
          return false;
        }
      }
      // Version's != operator compares values. A null or all-zero version on this instance is
      // treated as unset.
      if (this.Version != name.Version) {
        if (!IsEmptyVersion(this.Version)) {
          return false;
        }
        if (!missingIsMatch) {
          return false;
        }
      }
      return true;
    }

    public int Match(ParsedAssemblyName name) {
      if (name == null) {
        throw new ArgumentNullException("name");
      }
      int matchQuality = 0;
      if (string.Compare(this.Name, name.Name, true) != 0) {
        return 0;
      }
      matchQuality++;
      if (string.Compare(this.PublicKeyToken, name.PublicKeyToken, true) != 0) {
        if (this.PublicKeyToken != null) {
          return 0;
        }
      }
      else if (this.PublicKeyToken != null) {
        matchQuality++;
      }
      if (this.Version != name.Version) {
        if (!IsEmptyVersion(this.Version)) {
          return 0;
        }
      }
      else if (!IsEmptyVersion(this.Version)) {
        matchQuality++;
      }
      if (string.Compare(this.Culture, name.Culture, true) != 0) {
        if (this.Culture != null) {
          return 0;
        }
      }
      else if (this.Culture != null) {
        matchQuality++;
      }
      return matchQuality;
    }

    public override string ToString() {
      return this.MakeFullName();
    }
    #endregion Methods


    #region Static Methods

    /// <summary>
    /// Trims the text and returns null when it is empty or is the literal "null", so
    /// "PublicKeyToken= null" yields null.
    /// </summary>
    private static string MakeString(string str) {
      if (str == null) {
        return null;
      }
      str = str.Trim();
      if (str.Length == 0) {
        return null;
      }
      if (str == "null") {
        return null;
      }
      return str;
    }

    /// <summary>
    /// Only Major, Minor and the two 16-bit halves of Revision are tested; each half may be 0 or
    /// -1, so an unset revision still counts as empty.
    /// </summary>
    private static bool IsEmptyVersion(Version version) {
      if (version == null) {
        return true;
      }
      if ((((version.Major != 0) || (version.Minor != 0)) || ((version.MajorRevision != -1) && (version.MajorRevision != 0))) || ((version.MinorRevision != -1) && (version.MinorRevision != 0))) {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Checks the rebuilt full name for any of four fixed token strings, ignoring case, at a
    /// position after the start, or for the fixed name prefix.
    /// </summary>
    public bool IsSystemReference() {
      string s = MakeFullName();
      if ((((s.IndexOf("b77a5c561934e089", StringComparison.OrdinalIgnoreCase) > 0) || (s.IndexOf("b03f5f7f11d50a3a", StringComparison.OrdinalIgnoreCase) > 0)) || (s.IndexOf("31bf3856ad364e35", StringComparison.OrdinalIgnoreCase) > 0)) || (s.IndexOf("7cec85d7bea7798e", StringComparison.OrdinalIgnoreCase) > 0)) {
        return true;
      }
      if (s.StartsWith("Microsoft.")) {
        return true;
      }
      return false;
    }

    #endregion Methods
  }
}
