/*
 * Declares a server request built from an address, an action, an ID and named arguments, whose
 * response is read as a string.
 */
using System;
using System.Collections.Generic;

namespace ZaltaVex.Herald.v5 {
  public interface IRestRequest {
    Uri ServerAddress { get; set; }
    string Action { get; set; }
    string ID { get; set; }
    Dictionary<string, object> Arguments { get; }
    string GetResponse();
  }
}
