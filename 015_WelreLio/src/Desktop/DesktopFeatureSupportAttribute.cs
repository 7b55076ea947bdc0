/*
 * Class-only attribute that carries a free-form status string, set by the constructor and readable
 * but not settable from outside.
 */
using System;

namespace WelreLio.Desktop
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DesktopFeatureSupportAttribute : Attribute
    {
        public string DesktopFeatureSupportStatus { get; private set; }
        
        public DesktopFeatureSupportAttribute(string status)
        {
            DesktopFeatureSupportStatus = status;
        }
    }
}
