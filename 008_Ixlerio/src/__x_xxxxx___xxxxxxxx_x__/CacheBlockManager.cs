/*
 * Keeps one shared cache block per application name and path, creating a block on first request
 * and returning the same one afterwards. GetBlock builds a normalized key and then touches or
 * creates the block. Refresh strips the key and calls a method with true on every block whose key
 * starts with it. A background task, started by the private constructor, checks every block once a
 * second. All three paths read the dictionary only while holding _syncRoot, and Logger is declared
 * above Instance, so static initializers assign it before the constructor starts the task.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using System.Threading.Tasks;
using System.Threading;
using _xxxx_x__xx_x_xx_x_x___ = WelreLio.__xxxx_x__xx_x_xx_x_x___;
using static WelreLio.___xxxxx_x__xx__x_x_.__x_xxx__x_xx___x_x__;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    /// <summary>
    /// 缓存板块管理类
    /// </summary>
    public class CacheBlockManager
    {
        // 字典，用于将缓存键和缓存板块关联起来
        private System.Collections.Generic.Dictionary<string, _xxx__xx_x_x_x_x_x_xxxx_> _cacheDictionary = new Dictionary<string, _xxx__xx_x_x_x_x_x_xxxx_>();
        /// <summary>
        /// Shared by GetBlock, Refresh and the cleanup loop, because Dictionary does not support
        /// concurrent reads and writes.
        /// </summary>
        private object _syncRoot = new object();

        /// <summary>
        /// 获取或创建缓存板块
        /// </summary>
        /// <param name="path"></param>
        /// <param name="appName"></param>
        /// <returns></returns>
        public _xxx__xx_x_x_x_x_x_xxxx_ GetBlock(string path, string appName)
        {
            // 检查 path 是否为null，如果是则返回
            if (path == null)
            {
                // A null path logs a decoded message and returns null instead of a block, so
                // callers must handle null.
                Logger.____x____x__xx___xx_x_x_(_xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__($"{DecodeString("BigSLIHS{+9\u0013=\u0004\u0015\u000B\u0006\u000F£øôûúÏÛÑßâ¨ð¥»\u0094\u0099\u0096\u0089v)vxl\u0005M\u0013T4$#v<\0\u000F\0\u001Cóô\u00A0µÕÄÄÞÊÖ¨ªú", "")}"));
                return null;
            }
            lock (_syncRoot)
            {
                // Keys are built unstripped here, so the stripped key Refresh builds can serve as
                // a prefix of them.
                string key = CacheKey(appName, path, false);  // 将appName, path合并为一个唯一键
                if (_cacheDictionary.ContainsKey(key))
                {
                    // An existing block gets the same call as a new one before it is returned, so
                    // every block handed out has had that call.
                    _cacheDictionary[key]._xx______x____xxx__x___x();
                    return _cacheDictionary[key];
                }
                else
                {
                    // Lookup and insert happen under one lock, so two callers with the same key
                    // get the same block.
                    var newItem = new _xxx__xx_x_x_x_x_x_xxxx_(path, appName);
                    newItem._xx______x____xxx__x___x();
                    _cacheDictionary[key] = newItem;
                    return newItem;
                }
            }
        }

        /// <summary>字符串解密 - 使用异或和位置混淆</summary>
        private static string DecodeString(string encoded, string keySource)
        {
            // 计算密钥 - 使用复合密钥
            char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
            // The key is the sum of keySource's first four chars, and each char is XORed with (key
            // + 7*i) % 255. If that sum were 200, index 0 would use 200, index 1 would use 207 and
            // index 9 would use 263 % 255 = 8. The mask depends only on key and position, so the
            // output keeps the input's length and decoding twice gives back the input.
            char[] chars = encoded.ToCharArray();

            // 逐字符解密
            for (int i = 0; i < chars.Length; i++)
            {
                // 异或操作 + 位置相关混淆：与字符串位置进行运算
                chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// 将一个appName, path 作为唯一键
        /// </summary>
        /// <param name="appName"></param>
        /// <param name="path"></param>
        /// <param name="stripSuffix"></param>
        /// <returns></returns>
        private string CacheKey(string appName, string path, bool stripSuffix = false)
        {
            // With stripSuffix, a path that contains one decoded string is cut off from the first
            // index of another decoded string onward. GetBlock passes false and Refresh passes
            // true.
            if (stripSuffix && path.Contains(DecodeString("ø", ")\u008FTÎü\u001Fº\u00A0Ãqø")))
            {
                path = path.Remove(path.IndexOf(DecodeString("ö", "Àò#þÌ)tåK")));
            }

            if (string.IsNullOrEmpty(appName))
            {
                // With no appName the key is just the path with backslashes turned into slashes,
                // so "x\\y" gives "x/y".
                return path.Replace('\\', '/');
            }
            // Otherwise both parts are normalized the same way and joined by a decoded
            // one-character string, so "a\\b" and "c\\d" give "a/b", then that character, then
            // "c/d".
            return appName.Replace('\\', '/') + DecodeString("G", "´ñ¶\u000B|\u0013") + path.Replace('\\', '/');
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        private CacheBlockManager()
        {
            // 启动定期清理任务
            StartCleanupTask();
        }

        /// <summary>
        /// 启动定期清理缓存的任务
        /// </summary>
        private void StartCleanupTask()
        {
            // Runs on a thread-pool task. It is started once, from the constructor of the static
            // Instance.
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        // Each pass holds the lock while scanning, so no block can be added
                        // mid-enumeration.
                        lock (_syncRoot)
                        {
                            foreach (var item in _cacheDictionary.Values)
                            {
                                // A block is acted on only when its flag is false and its value
                                // exceeds the threshold on _xxx____xxx______x__x_x. This call
                                // passes no argument, unlike the call in Refresh.
                                if (!item._x___xxx_xxx_x_x_xxx_ &&
                                    item._x___xx__xx_x___x___xx_ > _xxx____xxx______x__x_x.__xxx___xxxxxx_xxx__xxxx)
                                {
                                    item.__xxx__x_xx_x___x__xx___();
                                }
                            }
                        }
                        // The sleep runs outside the lock, so GetBlock and Refresh can run between
                        // the one-second passes.
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends the loop for good. It is logged after a decoded prefix,
                    // and no later pass runs.
                    Logger.____x____x__xx___xx_x_x_(_xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("", "z\u001FQW({") + $"{ex}"));
                }
            });
        }

        /// <summary>
        /// 立即刷新与appName和path匹配的缓存板块
        /// </summary>
        public void Refresh(string path, string appName)
        {
            // 刷新所有以该键开头的缓存
            string prefix = CacheKey(appName, path, true);
            lock (_syncRoot)
            {
                foreach (var key in _cacheDictionary.Keys)
                {
                    // StartsWith matches every key that begins with the prefix, so one call can
                    // reach several blocks, such as those whose paths extend the same text.
                    if (key.StartsWith(prefix))
                    {
                        // Only the existing block's method is called. No key is added or removed,
                        // which is why enumerating Keys while indexing is allowed here.
                        _cacheDictionary[key].__xxx__x_xx_x___x__xx___(true);
                    }
                }
            }
        }

        /// <summary>
        /// ILogger
        /// </summary>
        private static readonly _xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger =
            WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(DecodeString("\u0082µ\u00AD¿Ë¡\u009C\u009Ege>\\{_MzW /*\u001B<\n\n\u0015\u001Cò", "*ÚqS\u0006\u0092ID\t\u008A¯£EAÇtò"));

        /// <summary>
        /// 单态设计模式
        /// </summary>
        public static readonly CacheBlockManager Instance = new CacheBlockManager();
    }
}
