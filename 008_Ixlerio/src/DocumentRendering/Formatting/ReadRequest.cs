/*
 * Pairs primary and fallback read options with a numeric timestamp.
 */
namespace DocumentRendering.Formatting
{
    public class ReadRequest
    {
        public ReadOptions Primary { get; set; }
        public ReadOptions Fallback { get; set; }
        public long Timestamp { get; set; }
    }
}
