/*
 * Groups a set of attachments with a source access context under an id, and round-trips the whole
 * object as UTF-8 JSON bytes through ToData and FromData.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using WelreLio.Bundles;
using WelreLio.Bundles.ServiceModel;

namespace WelreLio.Core.Bundles
{
    public class Bundle
    {
        [JsonProperty("Id")]
        public Guid Id { get; set; }

        [JsonProperty("SourceAccessContext")]
        public AccessContext SourceAccessContext { get; set; }

        [JsonProperty("Attachments")]
        public HashSet<BundleAttachment> Attachments { get; set; }

        public Bundle()
        {
            // Every new bundle gets a fresh random id; FromData also goes through this
            // constructor, and any Id present in the JSON then overwrites the generated one.
            Id = System.Guid.NewGuid();
            Attachments = new HashSet<BundleAttachment>();
        }

        public byte[] ToData()
        {
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(this);
            return System.Text.Encoding.UTF8.GetBytes(json);
        }
        #region serialization
        public static Bundle FromData(byte[] data)
        {
            string s = System.Text.Encoding.UTF8.GetString(data);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<Bundle>(s);
        }

        public static Bundle FromAttachments(IEnumerable<BundleAttachment> atts)
        {
            Bundle result = new Bundle();
            // The HashSet drops duplicate attachments, as judged by BundleAttachment's own
            // equality.
            result.Attachments = new HashSet<BundleAttachment>(atts);
            return result;
        }

        #endregion
    }
}
