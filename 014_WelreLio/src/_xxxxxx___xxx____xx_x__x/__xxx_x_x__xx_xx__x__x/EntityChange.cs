/*
 * Pairs an entity of any type with a flag, serialized under the fixed data-contract names IsNew
 * and Entity.
 */
using System.Runtime.Serialization;

namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x
{
  [DataContract]
  public sealed class EntityChange<T>
  {
    [DataMember(Name = "IsNew")]
    public bool IsNew { get; set; }

    [DataMember(Name = "Entity")]
    public T Entity { get; set; }
  }
}
