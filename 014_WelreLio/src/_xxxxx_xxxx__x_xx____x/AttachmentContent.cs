/*
 * Wraps an attachment model together with its text, and forwards Type, Id, SourceId, Name,
 * Location and SourceType straight to the wrapped model. Text is held in two slots. The first is
 * the value given to the constructor or the Content setter. The second is an optional override set
 * by OverrideContent, which wins in Content whenever it is non-null, while OriginalContent still
 * returns the first slot. EffectiveContent returns Location for Url attachments and Content for
 * every other type.
 */
using System;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public class AttachmentContent
    {
        private WelreLio.Core.Model.Attachment _attachment;
        private string _content;
        private string _overrideContent;
        public AttachmentContent(WelreLio.Core.Model.Attachment attachment, string content)
        {
            _attachment = attachment;
            Content = content;
        }

        /// <summary>
        /// Leaves the model null, so Type, Id and the other forwarding properties dereference null
        /// until Attachment is assigned.
        /// </summary>
        public AttachmentContent()
        {
        }

        public WelreLio.Core.Model.Attachment Attachment
        {
            get => _attachment;
            set => _attachment = value;
        }

        public WelreLio.Core.Model.AttachmentType Type => _attachment.Type;
        public Guid Id => _attachment.Id;
        public Guid SourceId => _attachment.SourceId;
        public string Name => _attachment.Name;
        public string Location => _attachment.Location;

        public string EffectiveContent
        {
            get
            {
                if (Type != WelreLio.Core.Model.AttachmentType.Url)
                    return Content;
                return Location;
            }
        }

        public WelreLio.Core.Model.Attachment.SourceKind SourceType => _attachment.SourceType;

        public string Content
        {
            // Setting Content does not clear an override: after OverrideContent("b"), setting
            // Content to "c" still reads back "b".
            get => _overrideContent ?? _content;
            set => _content = value;
        }

        public string OriginalContent => _content;

        /// <summary>
        /// Passing null removes the override, so Content falls back to the stored text.
        /// </summary>
        public void OverrideContent(string content)
        {
            _overrideContent = content;
        }

        /// <summary>
        /// Joins each property's value with separator text produced by DecodeString.
        /// </summary>
        public override string ToString()
        {
            return
                DecodeString("", "") + $"{Attachment}" +
                DecodeString("ni\u0004..\0Q", "ï@¯bax\u009C|;\u0094L½·½Ñû") + $"{Type}" +
                DecodeString("\u0007\u0012p$z", "") + $"{Id}" +
                DecodeString("ÊÍ§\u0094vxr}VB\u0010", "") + $"{SourceId}" +
                DecodeString("", "ým[\u0001Ìd÷8\u0086ùÔ") + Name +
                DecodeString("", "") + Location +
                DecodeString("", "\u0006÷îÑ&£ÅDp") + $"{SourceType}" +
                DecodeString("", "") + Content +
                DecodeString("Ó", "");
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, wrapped to a char, and later key
        /// characters are ignored. Each character is XORed with (seed + 7*i) % 255, because % binds
        /// tighter than ^. For a seed of 300 the masks at positions 0, 1 and 2 are 45, 52 and 59.
        /// The mask stays below 255, so only the low byte changes, and applying the function twice
        /// with the same key returns the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
