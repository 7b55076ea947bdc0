/*
 * Ties a read request to a path and a content string.
 */
namespace DocumentRendering.Formatting
{
    public class RequestRecord
    {
        public ReadRequest Request { get; set; }
        public string Path { get; set; }
        public string Content { get; set; }
    }
}
