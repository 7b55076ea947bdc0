/*
 * Holds the struct's only instance state, the packed ARGB value in _v.
 */
using Newtonsoft.Json;

namespace WelreLio.Graphics
{
    [JsonConverter(typeof(Color.JsonConvert))]
    public partial struct Color {

        long _v { get; set; }
    }
}
