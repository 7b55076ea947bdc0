/*
 * Attribute for classes that carries a name supplied when the attribute is applied.
 */
using System;

namespace WelreLio.Desktop;

[AttributeUsage(AttributeTargets.Class)]
public class AiToolAttribute : Attribute
{
    public string Name { get; private set; }

    public AiToolAttribute(string name)
    {
        Name = name;
    }
}
