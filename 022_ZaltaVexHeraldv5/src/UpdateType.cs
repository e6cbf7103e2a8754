/*
 * Lists the kinds of update that a product update can carry, in declaration order.
 */
namespace ZaltaVex.Herald.v5 {
  public enum UpdateType {
    GeneralAvailability,
    NightlyFix,
    Beta,
    Experimental,
    Full
  }
}
