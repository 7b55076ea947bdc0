/*
 * Holds the text and choices of a question for the user, and exposes the answer as a task.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WelreLio.Core
{
    public sealed class UserPrompt
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public List<string> Choices { get; set; }
        public string Detail { get; set; }
        /// <summary>
        /// The task finishes only when the private completion source gets a result; code awaiting
        /// it waits until then.
        /// </summary>
        public Task<string> Result { get { return _resultSource.Task; } }

        private readonly TaskCompletionSource<string> _resultSource =
            new TaskCompletionSource<string>();

        public UserPrompt(string title, string message,
                                       params string[] choices)
        {
            Title = title;
            Message = message;
            // The params array is copied into a new list, and Detail is left null.
            Choices = choices.ToList();
        }
    }
}
