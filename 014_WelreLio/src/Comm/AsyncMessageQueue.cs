using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace WelreLio.Comm
{
    /// <summary>
    /// this is a queue scheme connected to a task completion source
    /// </summary>
    public sealed class AsyncMessageQueue
    {
        private readonly TaskCompletionSource<string> completionSource = new TaskCompletionSource<string>();
        public Task<string> MessageTask => completionSource.Task;
        public string Title { get; set; }
        public string Body { get; set; }
        public List<string>? Steps { get; set; }
        public string? Tags { get; set; }

        public AsyncMessageQueue(string headline, string body, params string[] steps)
        {
            Title = headline;
            Body = body;
            Steps = steps.ToList();
        }
    }
}
