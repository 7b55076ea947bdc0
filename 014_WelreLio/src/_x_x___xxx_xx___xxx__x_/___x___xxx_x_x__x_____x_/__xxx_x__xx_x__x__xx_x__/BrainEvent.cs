using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using WelreLio._x_x___xxx_xx___xxx__x_._x___x____xxxx____x._x____x_xxxxx_.___x__x_x___x_x___x;

namespace WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__
{

    /// <summary>
    /// Represents a WelreLio event.
    /// </summary>
    public class BrainEvent
    {

        /// <summary>
        /// Gets or sets the unique identifier of this event.
        /// </summary>
        [JsonProperty("Id")]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the source access context, if any.
        /// </summary>
        [JsonProperty("SourceAccessContext")]
        public _xx_x__x_xxx______xxx__x SourceAccessContext { get; set; }

        /// <summary>
        /// Gets or sets the set of attachments for this event.
        /// </summary>
        [JsonProperty("Attachments")]
        public HashSet<__xxxx__xxx__xx_x____x_x> Attachments { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrainEvent"/> class.
        /// </summary>
        public BrainEvent()
        {
            Id = Guid.NewGuid();
            Attachments = new HashSet<__xxxx__xxx__xx_x____x_x>();
        }

        /// <summary>
        /// Converts this event into a UTF-8 encoded json byte array.
        /// </summary>
        /// <returns>The json encoded event.</returns>
        public byte[] ToBytes()
        {
            var json = JsonConvert.SerializeObject(this);
            return Encoding.UTF8.GetBytes(json);
        }

        /// <summary>
        /// Reconstructs an event from a previously serialized byte array.
        /// </summary>
        /// <param name="data">Byte array containing the serialized event.</param>
        /// <returns>The reconstructed event.</returns>
        public static BrainEvent FromBytes(byte[] data)
        {
            return JsonConvert.DeserializeObject<BrainEvent>(Encoding.UTF8.GetString(data));
        }

        /// <summary>
        /// Represents a collection of attachments as an event.
        /// </summary>
        /// <param name="attachments">Attachments.</param>
        /// <returns>An event.</returns>
        public static BrainEvent FromAttachments(IEnumerable<__xxxx__xxx__xx_x____x_x> attachments)
        {
            return new BrainEvent()
            {
                Attachments = new HashSet<__xxxx__xxx__xx_x____x_x>(attachments),
            };
        }
    }
}
