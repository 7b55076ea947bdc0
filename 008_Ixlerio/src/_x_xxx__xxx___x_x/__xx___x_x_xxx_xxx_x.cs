/*
 * Keeps one shared cache of renderer objects, keyed by a string built from a settings value, two
 * sizes, two flags and a style. The acquire method creates the renderer for a key under a lock if
 * none is cached yet, registers the caller as an owner and returns the shared instance. The
 * release method rebuilds the same key from the renderer's own properties and unregisters the
 * owner. When the renderer's flag then reads false, it disposes the renderer and drops it from the
 * cache.
 */
using System;
using System.Collections.Concurrent;
using Ixlerio._x__xxxxxxxxxx_x__x_x_xx;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;
using Newtonsoft.Json;

namespace Ixlerio._x_xxx__xxx___x_x
{
	public class __xx___x_x_xxx_xxx_x
	{
		/// <summary>
		/// Created on first access of the static property and reused after that.
		/// </summary>
		private static __xx___x_x_xxx_xxx_x _instance;

		public static __xx___x_x_xxx_xxx_x _x____xxxx_x__xx_xx__x_x
		{
			get
			{
				if (_instance == null)
				{
					_instance = new __xx___x_x_xxx_xxx_x();
				}
				return _instance;
			}
		}

		private ConcurrentDictionary<string, _x_x__xx__xxx__x__x__x_x> _renderers = new ConcurrentDictionary<string, _x_x__xx__xxx__x__x__x_x>();

		private object _syncRoot = new object();

		private __xx___x_x_xxx_xxx_x()
		{
		}

		/// <summary>
		/// A null renderer is ignored. The key rebuilt from the renderer must equal the one used
		/// when it was created, otherwise an exception is thrown.
		/// </summary>
		public void __xx__x__x___x___x___xxx(_xxx__x_x___x___x__xxx__ owner, _x_x__xx__xxx__x__x__x_x renderer)
		{
			if (renderer == null)
			{
				return;
			}
			string key = BuildKey(renderer);
			if (!_renderers.ContainsKey(key))
			{
				throw new Exception(DecodeString("", "ý\u0014uPL¿ª(å"));
			}
			_renderers[key].__x___x_x__xxx_xx___x_(owner);
			// Removing the entry here means a later acquire with the same parameters builds a
			// fresh renderer.
			if (!_renderers[key].__xxxx__xx____xxxxx___x_)
			{
				_renderers[key].Dispose();
				_x_x__xx__xxx__x__x__x_x removed;
				_renderers.TryRemove(key, out removed);
			}
		}

		public _x_x__xx__xxx__x__x__x_x __xxxxx__x_xxxxxx___x__(_xxx__x_x___x___x__xxx__ owner, _x_x___xxx_xx_xxx_xx____ settings, int firstSize, int secondSize, bool firstFlag, bool secondFlag, _x____xx_x_x__xxxx_xxxxx style)
		{
			// The lock makes the check and the insert one step, so two callers with the same key
			// cannot each build a renderer. The owner is registered on every call, including when
			// an existing renderer is reused.
			lock (_syncRoot)
			{
				string key = BuildKey(settings, firstSize, secondSize, firstFlag, secondFlag, style);
				if (!_renderers.ContainsKey(key))
				{
					_renderers[key] = new _x_x__xx__xxx__x__x__x_x(settings, firstSize, secondSize, firstFlag, secondFlag, style);
				}
				_renderers[key].__xx______xx_x___x__xx__(owner);
				return _renderers[key];
			}
		}

		private static string DecodeString(string encoded, string seed)
		{
			// The seed needs at least four characters. Each character is XORed with (shift + 7·i)
			// % 255; for example, a shift of 300 at i = 2 gives 314 % 255 = 59.
			char shift = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (shift + i * 7) % 255);
			}
			return new string(chars);
		}

		private string BuildKey(_x_x___xxx_xx_xxx_xx____ settings, int firstSize, int secondSize, bool firstFlag, bool secondFlag, _x____xx_x_x__xxxx_xxxxx style)
		{
			// Newtonsoft serializes the style's public fields and its [JsonProperty] members, so
			// two distinct style objects with equal values produce the same key. Members without
			// that attribute, such as the heading scale, do not affect the key.
			return settings._xxxxxx____x_x__xxx_x + DecodeString("\u0018", "h\u0010ÞÊ\u0019Ä Þøó¾ò?") + firstSize.ToString() + DecodeString("\u0014", "YàC°\u0015ºoègá2nÈ") + secondSize.ToString() + DecodeString("¿", "èy[Ç\u0018ÖCä\u0013g") + firstFlag.ToString() + DecodeString("g", "c7\u001B§ù\u0011ÞYL") + secondFlag.ToString() + DecodeString("u", "Å\u001AV\u0019Þ") + JsonConvert.SerializeObject(style);
		}

		private string BuildKey(_x_x__xx__xxx__x__x__x_x renderer)
		{
			// Correct only if the renderer still exposes the same values it was constructed with.
			return BuildKey(renderer._xxx__x__xx_x_x__x___x_x, renderer._xxx___xx_xxx_xx____x_, renderer.__xxx__xx_x_x_xxxxx__xx, renderer.___xx___xx_xx_x__x____x_, renderer._xx_xxx__xx__xxx_, renderer.__xx__xxxx_x____xx_xxxx_);
		}
	}
}
