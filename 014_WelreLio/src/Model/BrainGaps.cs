// Gap: the brain of WelreLio.Model that the desktop's brain commands act on (BrainCommand: CurrentBrain.IsReadOnly,
// Info.Access; the icon commands: the session's Open / SetBrainIcon / GetBrainIconPath / RemoveBrainIcon / Close),
// declared nowhere; with the session the open brain window keeps (AppCommand.ActiveSession) and the brain chosen
// outside a window (BrainContext.CurrentBrain).
namespace WelreLio.Model
{
    public class Brain
    {
        public System.Guid Id { get; set; }

        public string Name { get; set; }

        public bool IsReadOnly { get; set; }

        public BrainDetails Info { get; } = new BrainDetails();

        public string IconPath { get; set; }

        public WelreLio.Desktop.Common.BrainConnection Connection { get; } = new WelreLio.Desktop.Common.BrainConnection();

        public sealed class BrainDetails
        {
            public Enums.AccessRole Access { get; set; }
        }
    }

    public interface IBrainSession
    {
        Brain Brain { get; }
    }

    public class BrainSession : IBrainSession
    {
        // Gap: the kind of change that 010's BrainChangedEventArgs.Kind carries (BrainSession.ChangeKind), declared
        // nowhere; no caller names a value of it.
        public enum ChangeKind
        {
        }

        public Brain Brain { get; private set; }

        public void Open(Brain brain, string password, bool readOnly)
        {
            Brain = brain;
        }

        public void Close(bool save)
        {
            Brain = null;
        }

        public string GetBrainIconPath() => Brain.IconPath;

        public void SetBrainIcon(string fileName)
        {
            Brain.IconPath = fileName;
        }

        public void RemoveBrainIcon()
        {
            Brain.IconPath = null;
        }
    }

    // The brain menu's icon commands name the brain's session BrainDatabase (Open, GetIconPath, RemoveIcon, Close).
    public class BrainDatabase : BrainSession
    {
        public void Open(Brain brain) => Open(brain, null, false);

        public string GetIconPath() => GetBrainIconPath();

        public void RemoveIcon() => RemoveBrainIcon();
    }

    public static class BrainContext
    {
        public static Brain CurrentBrain { get; set; }
    }

    // Gap: BrainAccess.IsOwnBrain asks whether the brain is the user's own; declared nowhere. A user's own brain
    // carries the user's id, as MemberInfo's IdentityHelper compares an account with its member.
    public static class AccessHelper
    {
        public static bool IsOwnBrain(System.Guid userId, System.Guid brainId) => IdentityHelper.IsSameAccount(userId, brainId);
    }
}
