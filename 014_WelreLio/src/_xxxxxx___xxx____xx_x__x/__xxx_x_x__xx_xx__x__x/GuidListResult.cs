/*
 * Holds a caller-supplied Guid list by reference; the property cannot be reassigned, but the list
 * itself stays mutable.
 */
namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x
{
  public sealed class GuidListResult
  {
    public System.Collections.Generic.List<System.Guid> Ids { get; }

    public GuidListResult(
      System.Collections.Generic.List<System.Guid> ids)
    {
      this.Ids = ids;
    }
  }
}
