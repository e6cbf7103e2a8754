/*
 * Declares the handler signature for events that carry authentication event arguments.
 */
namespace ZaltaVex.Herald.v5 {
  public delegate void AuthenticationEventHandler(object sender, AuthenticationEventArgs e);
}
