/*
 * A destination that carries only an owner id and a context; its attach method returns true
 * whatever arguments it receives, without using them.
 */
using System;
#nullable disable
namespace WelreLio.___xxxx____x___x___xx_x_.__x__x_xx__x___x_x__xx__
{
  public sealed class PendingAttachmentDestination : IAttachmentDestination
  {
    public Guid OwnerId { get; private set; }

    public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x Context { get; private set; }

    public bool IsNewThought => false;

    /// <summary>
    /// Reading this property always throws NotSupportedException.
    /// </summary>
    public Guid ParentThoughtId => throw new NotSupportedException();

    public PendingAttachmentDestination(Guid ownerId, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x context)
    {
      this.OwnerId = ownerId;
      this.Context = context;
    }

    public bool _x____x___xx_xxxx_xxx___(
      ___x__x_x____xxxx__x_xxx target,
      string name,
      bool silent)
    {
      return true;
    }
  }
}
