/*
 * Defines a class-only attribute carrying one name string, which is set only through its
 * constructor.
 */
using System;

namespace WelreLio.NotesEditor
{
    [AttributeUsage(AttributeTargets.Class)]
    public class NameTagAttribute : Attribute
    {
        public string Name { get; private set; }

        public NameTagAttribute(string name)
        {
            Name = name;
        }
    }
}
