/*
 * Holds a question's title, message and answer options. Result exposes the task of a private
 * TaskCompletionSource created with the prompt, and the class itself has no member that completes
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WelreLio.Model {
    public sealed class UserPrompt {
        public string Title {
            get;
            set;
        }

        public string Message {
            get;
            set;
        }

        public List<string> Options {
            get;
            set;
        }

        public string DefaultOption {
            get;
            set;
        }

        public Task<string> Result => resultSource.Task;

        private readonly TaskCompletionSource<string> resultSource = new TaskCompletionSource<string>();

        public UserPrompt(string title, string message, params string[] options) {
            Title = title;
            Message = message;
            // ToList copies the params array, so later changes to the array don't reach Options.
            // DefaultOption is left null.
            Options = Enumerable.ToList(options);
        }
    }
}
