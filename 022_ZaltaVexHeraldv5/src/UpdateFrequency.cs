/*
 * Declares the two update frequencies, weekly and monthly, with explicitly fixed numeric values.
 */
using System.Xml.Serialization;

namespace ZaltaVex.Herald.v5 {
  public enum UpdateFrequency {
    Weekly = 0,
    Monthly = 1
  }
}
