/*
 * Defines an exception type that carries only a message string.
 */
using System;

namespace Ixlerio.TextModel
{
    public class ParseException : Exception { public ParseException(string message) : base(message) { } }
}
