/*
 * Loads a JSON list of StrokeTypeInfo records from a manifest resource of this assembly at
 * construction and indexes them by StrokeTypeGuid. GetStrokeType then answers one id and GetIdList
 * copies every key into a new array.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ixlerio;
using Newtonsoft.Json;

namespace CalsaVia
{
    public class StrokeTypesStore
    {
        private Dictionary<string, StrokeTypeInfo> _strokeTypes = new Dictionary<string, StrokeTypeInfo>();
        
        public StrokeTypesStore()
        {
            var assembly = System.Reflection.Assembly.GetAssembly(typeof(StrokeTypesStore));
            var res = SENCRYPT.ProtectionObject();

            string cellTypes;
            // A missing resource yields a null stream, and the StreamReader constructor then
            // throws.
            using (var workStream = assembly.GetManifestResourceStream(res))
            {
                using (var sr = new StreamReader(workStream, Encoding.UTF8))
                    cellTypes = sr.ReadToEnd();
            }

            foreach (var ct in JsonConvert.DeserializeObject<List<StrokeTypeInfo>>(cellTypes))
            {
                // Add throws on a repeated StrokeTypeGuid, so a duplicate in the resource makes
                // construction fail.
                _strokeTypes.Add(ct.StrokeTypeGuid, ct);
            }
        }

        public StrokeTypeInfo GetStrokeType(string typeId)
        {
            // A null id returns null here, because ContainsKey would throw on it.
            if (typeId == null)
                return null;

            if (_strokeTypes.ContainsKey(typeId))
                return _strokeTypes[typeId];

            return null;
        }

        public string[] GetIdList()
        {
            // The returned array is a fresh copy; changing it does not affect the store.
            var ret = new List<string>();
            foreach (var k in _strokeTypes.Keys)
            {
                ret.Add(k);
            }

            return ret.ToArray();
        }
    }
}
