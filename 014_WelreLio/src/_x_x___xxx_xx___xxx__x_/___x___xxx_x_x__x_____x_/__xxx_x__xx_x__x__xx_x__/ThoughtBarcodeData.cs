using System;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_x____xx_____xxx__xx_xx______x_xx__.__x__x____x__xx_x_x_______.__x_xx_x______xx___x;

namespace WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__
{
    /// <summary>
    /// Contains the information embedded into a 2D barcode image.
    /// </summary>
    public class ThoughtBarcodeData
    {

        /// <summary>
        /// Unique identifier.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// A WelreLio URI
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// Encapsulates the origin of the barcode.
        /// </summary>
        public string Origin { get; set; }

        /// <summary>
        /// The actual IThought object to which the barcode 
        /// applies.
        /// </summary>
        public _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ Thought { get; set; }

        /// <summary>
        /// Unique identifier for the thought's brain.
        /// </summary>
        public Guid BrainId { get; set; }

        /// <summary>
        /// Gets or sets the access type of the thought.
        /// </summary>
        /// <value>The access type.</value>
        public __xxx_x__x_____x_x_xx_xx AccessType { get; set; }

        /// <summary>
        /// Gets or sets the access level of the thought.
        /// </summary>
        /// <value>The access level.</value>
        public _xxx_xxxxxx_x_x__x___ AccessLevel { get; set; }

        /// <summary>
        /// Gets or sets a flag whether or not the payload generated is encrypted.
        /// </summary>
        /// <value><c>true</c> if this instance is encrypted; otherwise, <c>false</c>.</value>
        public bool IsEncrypted { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThoughtBarcodeData"/> class.
        /// </summary>
        /// <param name="uri">The WelreLio URI.</param>
        /// <param name="origin">The origin of the barcode.</param>
        /// <param name="thought">The source IThought</param>
        /// <param name="brainId">The source brain id</param>
        /// <param name="accessType">The access type.</param>
        /// <param name="accessLevel">The access level.</param>
        /// <param name="isEncrypted">If set to <c>true</c> [is encrypted].</param>
        public ThoughtBarcodeData(string uri, string origin, _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ thought, Guid brainId, __xxx_x__x_____x_x_xx_xx accessType, _xxx_xxxxxx_x_x__x___ accessLevel, bool isEncrypted)
        {
            Id = Guid.NewGuid();
            Uri = uri;
            Origin = origin;
            Thought = thought;
            BrainId = brainId;
            AccessType = accessType;
            AccessLevel = accessLevel;
            IsEncrypted = isEncrypted;
        }
    }
}
