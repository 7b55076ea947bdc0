using System.ComponentModel.DataAnnotations;
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System;

namespace WelreLio.__xx_xxxxx__x_____x__x_x.__x_x__x___x_x_x_xx_xxx_;

/// <summary>
/// Represents data used by the "Brain".
/// </summary>
public struct Data
{
  /// <summary>
  /// Represents a default instance of the Data struct.
  /// </summary>
  public static readonly Data Default;
  /// <summary>
  /// Gets the flag reported by the name of the data.
  /// </summary>
  public bool IsEmpty => Name.______xxx_xx___x_x_x__x;

  /// <summary>
  /// Gets or sets the name of the data.
  /// </summary>
  /// <value>
  /// The name of the data.
  /// </value>
  public WelreLio.____xx__x__x__x__x.___xxxxxxxx_x_x_xx__x_xx Name
  {
    get; set;
  }
    
    /// <summary>
    /// Gets or sets the size of the object.
    /// </summary>
    /// <value>
    /// The size of the object.
    /// </value>
  public CoreFx.System.Drawing.__xx_xx__xxxxxxxxx_____x Size { get; set; }
    /// <summary>
    /// Gets or sets the unique identifier for the data.
    /// </summary>
    /// <value>The unique identifier.</value>
    public System.Guid Id { get; set; }
    /// <summary>
    /// Gets or sets the priority of the data.
    /// </summary>
    public __xxxx__x_x_x__xxxx__xx Priority
    {
      get; set;
    }

}
