/*
 * Declares how syndicates are registered by ID and type name, made default, removed, checked for
 * and instantiated.
 */
using System.Security.Permissions;

namespace ZaltaVex.Herald.v5 {
  public interface ISyndicateManager {
    void AddSyndicate(string id, string typeName, bool makeDefault);
    void MakeDefault(string id);
    void RemoveSyndicate(string id);

    IHeraldSyndicate InstantiateSyndicate(string id);
    bool SyndicateExists(string id);
  }
}
