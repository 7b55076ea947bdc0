/*
 * Holds one queued request (its name, text, an argument list and a response slot) plus a
 * Completion task backed by a TaskCompletionSource that each instance owns privately.
 */
using System.Linq;

namespace WelreLio._x_x___xxx_xx___xxx__x_
{
    public sealed class PendingRequest
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public System.Collections.Generic.List<string> Arguments { get; set; }

        public string Response { get; set; }

        public System.Threading.Tasks.Task<string> Completion => completionSource.Task;

        private readonly System.Threading.Tasks.TaskCompletionSource<string> completionSource = new System.Threading.Tasks.TaskCompletionSource<string>();

        public PendingRequest(string name, string text, params string[] arguments)
        {
            Name = name;
            Text = text;
            // The params array is copied into a new list, so later edits to Arguments leave the
            // caller's array untouched.
            Arguments = arguments.ToList();
        }
    }
}
