/*
 * Plain record holding text with its Guid, an owner Guid and a TextOwner reference.
 */
using System;

namespace WelreLio.Engine.Storage.Records
{
    public class StoredText
    {
        public Guid Id { get; set; }
        public Guid OwnerId { get; set; }
        public string Text { get; set; }
        public TextOwner Owner { get; set; }
    }
}
