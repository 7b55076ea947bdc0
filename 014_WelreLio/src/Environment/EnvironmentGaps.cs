// Gap: BrainAccess.IsOwned asks whether the brain is the owner's own; declared nowhere. As the model's
// AccessHelper.IsOwnBrain (WelreLio.Model) compares a user with a brain, an owned brain carries its owner's id.
namespace WelreLio.Environments
{
    public static class AccessRules
    {
        public static bool IsOwner(System.Guid ownerId, System.Guid brainId) => ownerId == brainId;
    }
}
