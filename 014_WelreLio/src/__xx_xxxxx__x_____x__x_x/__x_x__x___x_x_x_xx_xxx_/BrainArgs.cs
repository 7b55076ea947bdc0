using System;
using CoreFx.System.Drawing;
using System.ComponentModel.DataAnnotations;

namespace WelreLio.__xx_xxxxx__x_____x__x_x.__x_x__x___x_x_x_xx_xxx_;

/// <summary>
/// Event arguments that carry an identifier.
/// </summary>
public class BrainArgs : System.EventArgs
{
    /// <summary>
    /// Gets or sets the identifier.
    /// </summary>
    /// <value>
    /// The identifier.
    /// </value>
    public System.Guid Id { get; set; }
}
