using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ZaltaVex.Herald.v5 {
  /// <summary>
  /// Herald's stored settings: the registered syndicates (id, type, default) and each one's
  /// update preferences, kept in Settings.xml in the user's application data folder (or in
  /// the folder that HERALD_SETTINGS_FOLDER names). Every change is saved at once.
  /// </summary>
  public static class Settings {
    private static readonly object _lock = new object();

    public static string FilePath {
      get {
        string folder = Environment.GetEnvironmentVariable("HERALD_SETTINGS_FOLDER")
          ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Herald");
        return Path.Combine(folder, "Settings.xml");
      }
    }

    private static XDocument Load() {
      return File.Exists(FilePath) ? XDocument.Load(FilePath) : new XDocument(new XElement("Herald"));
    }

    private static void Save(XDocument doc) {
      Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
      doc.Save(FilePath);
    }

    private static XElement Find(XDocument doc, string id) {
      return doc.Root.Elements("Syndicate").FirstOrDefault(e => string.Equals((string)e.Attribute("id"), id, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>The ids of the registered syndicates.</summary>
    public static IEnumerable<string> SyndicateIds {
      get { lock (_lock) return Load().Root.Elements("Syndicate").Select(e => (string)e.Attribute("id")).ToList(); }
    }

    /// <summary>The default syndicate's id, or null.</summary>
    public static string DefaultSyndicateId {
      get { lock (_lock) return (string)Load().Root.Attribute("default"); }
      set { lock (_lock) { var doc = Load(); doc.Root.SetAttributeValue("default", value); Save(doc); } }
    }

    public static string GetSyndicateType(string id) {
      lock (_lock) {
        var e = Find(Load(), id);
        return e == null ? null : (string)e.Attribute("type");
      }
    }

    /// <summary>Registers or re-registers a syndicate; its preferences are kept.</summary>
    public static void SetSyndicate(string id, string typeName) {
      lock (_lock) {
        var doc = Load();
        var e = Find(doc, id);
        if (e == null)
          doc.Root.Add(e = new XElement("Syndicate", new XAttribute("id", id)));
        e.SetAttributeValue("type", typeName);
        Save(doc);
      }
    }

    public static bool RemoveSyndicate(string id) {
      lock (_lock) {
        var doc = Load();
        var e = Find(doc, id);
        if (e == null)
          return false;
        e.Remove();
        if (string.Equals((string)doc.Root.Attribute("default"), id, StringComparison.OrdinalIgnoreCase))
          doc.Root.SetAttributeValue("default", null);
        Save(doc);
        return true;
      }
    }

    /// <summary>One syndicate's update preferences.</summary>
    public class Syndicate {
      private readonly string _id;

      public Syndicate(string id) {
        _id = id;
      }

      public string Id {
        get { return _id; }
      }

      private string Get(string name) {
        lock (_lock) {
          var e = Find(Load(), _id);
          return e == null ? null : (string)e.Attribute(name);
        }
      }

      private void Set(string name, object value) {
        lock (_lock) {
          var doc = Load();
          var e = Find(doc, _id);
          if (e == null)
            doc.Root.Add(e = new XElement("Syndicate", new XAttribute("id", _id)));
          e.SetAttributeValue(name, value);
          Save(doc);
        }
      }

      public bool CheckAutomatically {
        get { return Get("checkAutomatically") != "false"; }
        set { Set("checkAutomatically", value ? "true" : "false"); }
      }

      public bool DownloadAutomatically {
        get { return Get("downloadAutomatically") == "true"; }
        set { Set("downloadAutomatically", value ? "true" : "false"); }
      }

      public UpdateFrequency Frequency {
        get { var v = Get("frequency"); return v == null ? UpdateFrequency.Weekly : (UpdateFrequency)Enum.Parse(typeof(UpdateFrequency), v); }
        set { Set("frequency", value.ToString()); }
      }

      /// <summary>Null for the runner's own choice.</summary>
      public string DownloadFolder {
        get { return Get("downloadFolder"); }
        set { Set("downloadFolder", value); }
      }

      /// <summary>The update server's address; null for the syndicate's own.</summary>
      public string Server {
        get { return Get("server"); }
        set { Set("server", value); }
      }

      /// <summary>UTC; MinValue when never checked.</summary>
      public DateTime LastChecked {
        get { var v = Get("lastChecked"); return v == null ? DateTime.MinValue : DateTime.Parse(v, null, System.Globalization.DateTimeStyles.RoundtripKind); }
        set { Set("lastChecked", value.ToString("o")); }
      }

      /// <summary>UTC; MinValue when never notified.</summary>
      public DateTime LastNotified {
        get { var v = Get("lastNotified"); return v == null ? DateTime.MinValue : DateTime.Parse(v, null, System.Globalization.DateTimeStyles.RoundtripKind); }
        set { Set("lastNotified", value.ToString("o")); }
      }
    }
  }
}
