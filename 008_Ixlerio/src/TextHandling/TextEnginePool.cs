/*
 * Shares one TextEngine among all clients that ask for the same combination of page source name,
 * page width, base lines per page, the two flags and the settings' JSON form, and tracks which
 * clients hold it. Acquire builds the key, creates the engine only if none exists, registers the
 * client and returns the shared engine. Release rebuilds the key from the engine's own properties,
 * removes the client and disposes and drops the engine once it reports it is no longer in use.
 * Both run under one lock so a lookup and the create or dispose that follows it cannot interleave
 * with another call.
 */
using Ixlerio.Pages;
using Ixlerio.Rendering;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;

namespace Ixlerio.TextHandling
{
    public class TextEnginePool
    {
        /// <summary>
        /// Created on first access to Instance and reused afterwards.
        /// </summary>
        private static TextEnginePool _instance;
        public static TextEnginePool Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TextEnginePool();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Keyed by the string BuildKey produces; each value is the one engine shared by every
        /// client with that key.
        /// </summary>
        private ConcurrentDictionary<string, TextEngine> _engines = new ConcurrentDictionary<string, TextEngine>();
        /// <summary>
        /// Guards the check-then-act sequences in Acquire and Release, which a concurrent
        /// dictionary alone does not make atomic.
        /// </summary>
        private object _lock = new object();

        private TextEnginePool()
        {
        }

        /// <summary>
        /// A null engine is ignored; otherwise the client should be the one passed to Acquire for
        /// this engine.
        /// </summary>
        public void Release(TextEngineClient client, TextEngine engine)
        {
            if (engine == null)
            {
                return;
            }
            lock (_lock)
            {
                string key = BuildKey(engine);
                if (!_engines.ContainsKey(key))
                {
                    // Reached when the key rebuilt from the engine matches no pooled entry.
                    throw new Exception(DecodeString("Hb4xCJXR\u001E 4:)\u0015\u001B", "Eâ\u0091L_Å8Æ"));
                }
                _engines[key].RemoveClient(client);
                // Checked after the client is removed, so the last Release disposes the engine and
                // a later Acquire with the same key builds a new one.
                if (!_engines[key].IsInUse)
                {
                    _engines[key].Dispose();
                    _engines.TryRemove(key, out _);
                }
            }
        }

        /// <summary>
        /// XORs each char with a value built from the sum of the key's first four chars plus seven
        /// times its index; the key needs at least four chars.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public TextEngine Acquire(TextEngineClient client, PageSource source, int pageWidth, int baseLinesPerPage, bool primaryFlag, bool secondaryFlag, TextHandlingSettings settings)
        {
            lock (_lock)
            {
                string key = BuildKey(source, pageWidth, baseLinesPerPage, primaryFlag, secondaryFlag, settings);
                if (!_engines.ContainsKey(key))
                {
                    _engines[key] = new TextEngine(source, pageWidth, baseLinesPerPage, primaryFlag, secondaryFlag, settings);
                }
                _engines[key].AddClient(client);
                return _engines[key];
            }
        }

        private string BuildKey(PageSource source, int pageWidth, int baseLinesPerPage, bool primaryFlag, bool secondaryFlag, TextHandlingSettings settings)
        {
            // Settings enter the key as JSON, so two settings objects with equal serialized
            // content share an engine even if they are different instances.
            return source.Name + DecodeString("É", "T\u0092ÅGåj") + pageWidth.ToString() + DecodeString("'", "sñÛÛñ") + baseLinesPerPage.ToString() + DecodeString("V", "¾h¨\u009C4Ù\u0018") + primaryFlag.ToString() + DecodeString("\u00AD", "\u0086AöØ<Þ&\u0085+") + secondaryFlag.ToString() + DecodeString("Ä", "l«Í\u0019c") + JsonConvert.SerializeObject(settings);
        }

        private string BuildKey(TextEngine engine)
        {
            // Must produce exactly the key Acquire used, or Release will not find the engine.
            return BuildKey(engine.Source, engine.PageWidth, engine.BaseLinesPerPage, engine.PrimaryFlag, engine.SecondaryFlag, engine.Settings);
        }
    }
}
