/*
 * Declares per-user checks for pro access, trial status and pro expiration.
 */
using System;


namespace WelreLio._x_xxx__xx_xxx___
{
    public interface IAllowProProvider
    {
        bool IsProAllowed(Guid userId);
        bool IsTrialActive(Guid userId);
        DateTime GetProExpirationDate(Guid userId);
    }
}
