using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio.__xx_xxxxx__x_____x__x_x.__x_x__x___x_x_x_xx_xxx_;

/// <summary>
/// An entity class that represents a window.
/// </summary>
public class WindowEntity<T>
{
  /// <summary>
  /// The window.
  /// </summary>
  public T Window
  {
    get; private set;
  }
    /// <summary>
    /// Gets the size of the window.
    /// </summary>
    /// <value>
    /// The size of the window.
    /// </value>
    public CoreFx.System.Drawing.__xx_xx__xxxxxxxxx_____x Size
    {
      get; private set;
    }

    /// <summary>
    /// Gets the position of the window.
    /// </summary>
    /// <value>
    /// The position of the window.
    /// </value>
    public CoreFx.System.Drawing.__xx_xx__xxxxxxxxx_____x Position
    {
      get; private set;
    }
      /// <summary>
      /// Initializes a new instance of the <see cref="WindowEntity{T}"/> class.
      /// </summary>
      /// <param name="window">The window.</param>
      /// <param name="size">The size of the window.</param>
      /// <param name="position">The position of the window.</param>
      /// <param name="frequency">The frequency of the window.</param>
      public WindowEntity(T window,
        CoreFx.System.Drawing.__xx_xx__xxxxxxxxx_____x size,
        CoreFx.System.Drawing.__xx_xx__xxxxxxxxx_____x position, int frequency)
      {
        Window = window;
        Size = size;
        Position = position;
        Frequency = frequency;
        BufferSize = (int)(frequency / 8 *
          size.____x___x_xx_x_x_______x * size._xxxxxxxx__x____xxx___x);
      }

      /// <summary>
      /// Gets the frequency of the window.
      /// </summary>
      /// <value>
      /// The frequency of the window.
      /// </value>
      public int Frequency
      {
        get; private set;
      }

      /// <summary>
      /// Gets the buffer size derived from the frequency and the size.
      /// </summary>
      public int BufferSize { get; private set; }
      /// <summary>
      /// Gets or sets the date and time when the window was last active.
      /// </summary>
      /// <value>
      /// The date and time when the window was last active.
      /// </value>
      public DateTime? LastActive { get; set; }
    }
