using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WelreLio.Model
{
    public sealed class ScriptInfo
    {
        /// <summary>
        /// Script Title.
        /// </summary>
        public String Title
        {
            get;
            set;
        }

        /// <summary>
        /// Script Description.
        /// </summary>
        public String Description
        {
            get;
            set;
        }

        /// <summary>
        /// Script Tags.
        /// </summary>
        public List<String> Tags
        {
            get;
            set;
        }

        /// <summary>
        /// Script Path.
        /// </summary>
        public String ScriptPath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the task associated with this script.
        /// </summary>
        public Task<String> Completion => _completionSource.Task;

        /// <summary>
        /// Task Completion Source.
        /// </summary>
        private readonly TaskCompletionSource<string> _completionSource = new TaskCompletionSource<string>();

        public ScriptInfo(String title, String description, params String[] tags)
        {
            Title = title;
            Description = description;
            Tags = tags.ToList();
        }
    }
}
