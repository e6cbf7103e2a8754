/*
 * Declares one product update with its release date, version, description, criticality, kind and
 * release notes address, serializable to XML.
 */
using System;

namespace ZaltaVex.Herald.v5 {
  public interface IProductUpdate : IXmlSerializable {
    string ID { get; set; }
    DateTime ReleaseDate { get; set; }
    Version Version { get; set; }
    string Description { get; set; }
    bool IsCritical { get; set; }
    UpdateType UpdateType { get; set; }
    Uri ReleaseNotesAddress { get; set; }
  }
}
