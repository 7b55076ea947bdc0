/*
 * Marks an entity property for an index created by DbContextExtensions.
 */
using System;

namespace WelreLio.Data.Storage
{
    [AttributeUsage(System.AttributeTargets.Property)]
    public sealed class IndexAttribute : Attribute
    {
        public bool Unique { get; set; }
        public bool Enabled { get; set; }
    }
}
