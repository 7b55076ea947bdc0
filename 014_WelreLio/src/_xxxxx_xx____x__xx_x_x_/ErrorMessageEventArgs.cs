/*
 * Carries a single error message string, fixed at construction, as the payload of an event.
 */
using System;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{    
    public class ErrorMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Error messages
        /// </summary>
        public string ErrorMessage { get; }
        
        public ErrorMessageEventArgs(string errorMessage)
        {  
            ErrorMessage = errorMessage;
        }
    }
}
