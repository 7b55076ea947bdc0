/*
 * Carries the WarningType that UserInteractionService.ShowWarning refused to display because
 * ThrowOnWarning was set.
 */
using System;
using WelreLio.Core.Model;

namespace WelreLio.Core
{
    public class UnhandledWarningException : Exception
    {
        public WarningType WarningType { get; private set; }
        public UnhandledWarningException(WarningType warningType) => WarningType = warningType;
    }
}
