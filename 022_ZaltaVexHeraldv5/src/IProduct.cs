/*
 * Declares a product with an ID, a title and an address, serializable to XML.
 */
using System;

namespace ZaltaVex.Herald.v5 {
  public interface IProduct : IXmlSerializable {
    string ID { get; set; }
    string Title { get; set; }
    Uri Address { get; set; }
  }
}
