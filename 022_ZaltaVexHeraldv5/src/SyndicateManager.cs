using System;
using Elrora.Shared;

namespace ZaltaVex.Herald.v5 {
  /// <summary>
  /// Keeps the syndicates Herald can talk to in Settings and creates them by id; a null id
  /// means the default syndicate.
  /// </summary>
  public class SyndicateManager : ISyndicateManager {
    public void AddSyndicate(string id, string typeName, bool makeDefault) {
      if (string.IsNullOrEmpty(id))
        throw new ArgumentNullException("id");
      if (TypeHelper.FindType(typeName, false) == null)
        throw new ArgumentException(string.Format("The syndicate type '{0}' could not be found.", typeName), "typeName");
      Settings.SetSyndicate(id, typeName);
      if (makeDefault || Settings.DefaultSyndicateId == null)
        Settings.DefaultSyndicateId = id;
    }

    public void MakeDefault(string id) {
      if (!SyndicateExists(id))
        throw new ArgumentException(string.Format("Unknown syndicate '{0}'.", id), "id");
      Settings.DefaultSyndicateId = id;
    }

    public void RemoveSyndicate(string id) {
      if (!Settings.RemoveSyndicate(id))
        throw new ArgumentException(string.Format("Unknown syndicate '{0}'.", id), "id");
    }

    public IHeraldSyndicate InstantiateSyndicate(string id) {
      id = id ?? Settings.DefaultSyndicateId;
      string typeName = id == null ? null : Settings.GetSyndicateType(id);
      if (typeName == null)
        throw new ArgumentException(string.Format("Unknown syndicate '{0}'.", id), "id");
      var syndicate = (IHeraldSyndicate)Activator.CreateInstance(TypeHelper.FindType(typeName, true));
      syndicate.Settings = new Settings.Syndicate(id);
      return syndicate;
    }

    public bool SyndicateExists(string id) {
      return id != null && Settings.GetSyndicateType(id) != null;
    }
  }
}
