/*
 * Exception that carries an ErrorInfo in Error; the base Exception message is left at its default.
 */
using System;
using WelreLio.Core.Model;
namespace WelreLio.Core
{
    public class CoreException : Exception
    {
        public ErrorInfo Error
        {
            get;
            private set;
        }

        public CoreException(ErrorInfo error)
        {
            Error = error;
        }
    }
}
