/*
 * Declares path registration per brain id and folder lookup for a brain. It also creates resolvers
 * either from a brain or directly from a path string.
 */
using System;


namespace WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_
{
    public interface IBrainFilePathResolverFactory
    {
        void RegisterPath(Guid brainId, string path);
        string GetBrainFolder(__x_x___x_xx__xxx__x_ brain);
        __x__xxx_xxxxxxxx_xxx_xx CreateResolver(__x_x___x_xx__xxx__x_ brain);
        __x__xxx_xxxxxxxx_xxx_xx CreateResolver(string path);
    }
}
