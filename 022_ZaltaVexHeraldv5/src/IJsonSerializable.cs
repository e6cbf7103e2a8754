namespace ZaltaVex.Herald.v5 {
  /// <summary>
  /// Marks the types that travel as JSON (through JavaScriptSerializer) to and from the REST
  /// update service.
  /// </summary>
  public interface IJsonSerializable {
  }
}
