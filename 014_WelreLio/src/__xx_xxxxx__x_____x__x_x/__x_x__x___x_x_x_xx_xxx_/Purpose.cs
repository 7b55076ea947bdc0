using System.ComponentModel.DataAnnotations.Schema;
using CoreFx.System.Drawing;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace WelreLio.__xx_xxxxx__x_____x__x_x.__x_x__x___x_x_x_xx_xxx_;

/// <summary>
/// Represents the purpose of a brain entity.
/// </summary>
/// <typeparam name="T">The type of welrelio entity.</typeparam>
public class Purpose<T>
{
  /// <summary>
  /// Gets or sets welrelio entity.
  /// </summary>
  public T Entity
  {
    get; set;
  }
    /// <summary>
    /// Gets or sets a value indicating whether the object is ordered.
    /// </summary>
    /// <value>
    ///   <c>true</c> if the object is ordered; otherwise, <c>false</c>.
    /// </value>
    public bool IsOrdered { get; set; }
    /// <summary>
    /// Gets or sets the size of the object.
    /// </summary>
    /// <value>
    /// The size of the object.
    /// </value>
    public CoreFx.System.Drawing.__xx_xx__xxxxxxxxx_____x Size
  {
    get; set;
  }
    /// <summary>
    /// Gets or sets the index of the purpose.
    /// </summary>
    /// <value>
    /// The index of the purpose.
    /// </value>
    public int Index { get; set; }
}
