/*
 * Holds read settings: a limit, optional minimum and maximum lengths, a priority and a verbose
 * flag.
 */
namespace DocumentRendering.Formatting
{
    public class ReadOptions
    {
        public int Limit { get; set; }
        public int? MinLength { get; set; }
        public int? MaxLength { get; set; }
        public int Priority { get; set; }
        public bool Verbose { get; set; }
    }
}
