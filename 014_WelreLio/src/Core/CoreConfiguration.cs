/*
 * Holds settings for data, application and brain directories, a database name, connection string,
 * log directory and application name; DependencyConfig registers the passed instance in the
 * container.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace WelreLio.Core
{
    public class CoreConfiguration
    {
        public string DataDirectory { get; set; }
        public string ApplicationDataDirectory { get; set; }
        public string BrainDataDirectory { get; set; }
        public string DatabaseName { get; set; }
        public string ConnectionString { get; set; }
        public string LogDirectory { get; set; }
        public string ApplicationName { get; set; }
    }
}
