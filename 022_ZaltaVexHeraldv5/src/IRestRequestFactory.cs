/*
 * Declares a factory that builds a request from a base address, an action and an ID.
 */
using System;

namespace ZaltaVex.Herald.v5 {
  public interface IRestRequestFactory {
    IRestRequest Create(Uri baseAddress, string action, string id);
  }
}
