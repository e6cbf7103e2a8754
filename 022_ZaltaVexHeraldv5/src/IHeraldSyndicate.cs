/*
 * Declares a syndicate, a named publisher with a server address and settings, that creates
 * services for an address and filters updates and versions.
 */
using System;
using System.Collections.Generic;

namespace ZaltaVex.Herald.v5 {
  public interface IHeraldSyndicate {
    string CompanyName { get; }
    Uri Server { get; }

    Settings.Syndicate Settings { get; set; }

    IHeraldService CreateService(Uri serverAddress);

    IEnumerable<IProductUpdate> FilterUpdates(IEnumerable<IProductUpdate> updates);
    Version GetCurrentVersion(IProduct update);
  }
}
