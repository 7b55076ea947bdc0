namespace WelreLio.Client.Interfaces.ViewModels.Modelless
{
    /// <summary>
    /// Declared nowhere: 015 Desktop/ActivationPreventer.cs implements it (registered by the desktop
    /// initializers); true while an activation must not happen (a note is being generated).
    /// </summary>
    public interface IActivationPreventer
    {
    }
}
