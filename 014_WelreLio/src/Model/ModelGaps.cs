namespace WelreLio.Model
{
    // Gap: MemberInfo.IsOwnAccount asks whether the member's account is the member itself; declared nowhere.
    public static class IdentityHelper
    {
        public static bool IsSameAccount(System.Guid accountId, System.Guid id) => accountId == id;
    }
}
