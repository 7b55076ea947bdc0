/*
 * Writes and reads newline-delimited JSON files, one object per line, appending to existing files
 * and streaming reads back lazily. Both append methods pass each item through WriteJsonLine, which
 * uses one shared serializer that omits null-valued properties. The generic append also reports a
 * running count and collects an Id, modification time and sync time record per item.
 */
#region

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

#endregion

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    public sealed class JsonLibrary
    {
        private static readonly JsonSerializer Serializer =
            new JsonSerializer {NullValueHandling = NullValueHandling.Ignore};

        /// <summary>
        /// If a write throws, the writer is disposed and no record list is returned, though earlier
        /// lines remain in the file.
        /// </summary>
        internal static List<___xxxx__xx_xx_xxx_xx__> AppendToFile<T>(
            IEnumerable<T> items, string filePath, Action<int> progressCallback)
            where T : ___x__x_x_xxx___xx___x_x
        {
            var syncRecords = new List<___xxxx__xx_xx_xxx_xx__>();
            using (var streamWriter = new StreamWriter(filePath, true, ____xx_xxx____x__xxxxx__._x__xx___xx__xxxxx__x))
            {
                var numSerialized = 0;
                foreach (var item in items)
                {
                    WriteJsonLine(item, streamWriter);

                    numSerialized++;

                    // Receives the cumulative count, for example 3 after the third item.
                    progressCallback(numSerialized);

                    syncRecords.Add(new ___xxxx__xx_xx_xxx_xx__(item.Id,
                        item.ModificationDateTime,
                        item.SyncUpdateDateTime));
                }
            }

            return syncRecords;
        }

        public static void WriteJsonLine(object value, TextWriter writer)
        {
            Serializer.Serialize(writer, value);
            // The bare '\n' ends each record so ReadLine in ReadFromFile splits them; the
            // serializer's default unindented output keeps each object on one line.
            writer.Write('\n');
        }

        public static void AppendToFile(IEnumerable items, string filePath)
        {
            using (var streamWriter = new StreamWriter(filePath, true, ____xx_xxx____x__xxxxx__._x__xx___xx__xxxxx__x))
            {
                foreach (var item in items) WriteJsonLine(item, streamWriter);
            }
        }

        /// <summary>
        /// Deferred: the file opens on first enumeration and closes when enumeration finishes or is
        /// disposed.
        /// </summary>
        public static IEnumerable<T> ReadFromFile<T>(string filePath)
        {
            using (var streamReader = new StreamReader(filePath, ____xx_xxx____x__xxxxx__._x__xx___xx__xxxxx__x))
            {
                string line;

                while ((line = streamReader.ReadLine()) != null) yield return JsonConvert.DeserializeObject<T>(line);
            }
        }
    }
}
