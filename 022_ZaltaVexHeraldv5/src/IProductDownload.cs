/*
 * Declares one downloadable file of an update, with a direct address, a manual address and an
 * authentication flag.
 */
using System;

namespace ZaltaVex.Herald.v5 {
  public interface IProductDownload : IXmlSerializable {
    string ID { get; set; }
    string FileName { get; set; }
    Uri Address { get; set; }
    Uri ManualAddress { get; set; }
    bool RequiresAuthentication { get; set; }
  }
}
