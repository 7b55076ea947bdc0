/*
 * Loads a JSON list of CellType records from a manifest resource of this assembly once, at
 * construction, and indexes them by their Guid string. Lookups then only read that dictionary:
 * GetCellType answers one id and GetIdList copies out every key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ixlerio;
using Newtonsoft.Json;

namespace CalsaVia
{
    public class CellTypesStore
    {
        Dictionary<String, CellType> _cellTypes = new Dictionary<string, CellType>();
        
        public CellTypesStore()
        {
            var assembly = System.Reflection.Assembly.GetAssembly(typeof(CellTypesStore));
            var res = SENCRYPT.ProtectionObject();
            string cellTypes;
            // GetManifestResourceStream returns null when no resource has that name, and the
            // StreamReader constructor then throws, so the store cannot be built.
            using (var workStream = assembly.GetManifestResourceStream(res))
            {
                using (var sr = new StreamReader(workStream, Encoding.UTF8))
                    cellTypes = sr.ReadToEnd();
            }

            foreach (var ct in JsonConvert.DeserializeObject<List<CellType>>(cellTypes))
            {
                // Dictionary.Add throws on a repeated key, so two entries sharing a Guid make the
                // constructor fail.
                _cellTypes.Add(ct.Guid, ct);
            }
        }

        public CellType GetCellType(string typeId)
        {
            // ContainsKey throws on a null key, so null is answered before the lookup.
            if (typeId == null)
                return null;

            if (_cellTypes.ContainsKey(typeId))
                return _cellTypes[typeId];

            return null;
        }

        public string[] GetIdList ()
        {
            var ret = new List<string>();
            foreach (var k in _cellTypes.Keys)
            {
                ret.Add(k);
            }

            return ret.ToArray();
        }
    }
}
