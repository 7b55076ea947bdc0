using System;
using WelreLio.Client;
using WelreLio.Client.Models;

namespace WelreLio.Client
{
    /// <summary>
    /// Defines the <see cref="ApplicationErrorEventArgs" />
    /// </summary>
    public class ApplicationErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error
        /// </summary>
        public ApplicationError Error { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationErrorEventArgs"/> class.
        /// </summary>
        /// <param name="error">The error<see cref="ApplicationError"/></param>
        public ApplicationErrorEventArgs(ApplicationError error)
        {
            Error = error;
        }
    }
}
