#nullable disable
using System;
using System.Collections.Generic;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    /// <summary>
    /// 消息记录
    /// </summary>
    public class MessageRegistry
    {
        /// <summary>
        /// 是否有消息
        /// </summary>
        public bool HasMessages()
        {
            return messages.Count > 0;
        }

        /// <summary>
        /// 展示信息
        /// </summary>
        public string GetMessageText()
        {
            var result = "";
            foreach (var item in messages.Values)
            {
                result += DecryptString("\u0082¢¶", "") + item;
            }

            return result;
        }

        /// <summary>
        /// 添加消息
        /// </summary>
        /// <param name="message">消息</param>
        /// <returns>消息的标识</returns>
        public Guid AddMessage(string message)
        {
            var id = Guid.NewGuid();
            messages[id] = message;
            return id;
        }

        /// <summary>
        /// 移除消息
        /// </summary>
        /// <param name="id">消息的标识</param>
        public void RemoveMessage(Guid id)
        {
            if (messages.ContainsKey(id))
            {
                messages.Remove(id);
            }
        }

        /// <summary>
        /// 是否包含消息
        /// </summary>
        /// <param name="message">消息</param>
        /// <returns>true if the specified value is in the list; otherwise, false.</returns>
        public bool ContainsMessage(string message)
        {
            return messages.ContainsValue(message);
        }

        /// <summary>
        /// 解密的方法
        /// </summary>
        private static string DecryptString(string cipherText, string key)
        {
            var num = (char)(key[0] + key[1] +
                             key[2] + key[3]);
            var array = cipherText.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
            return new string(array);
        }

        #region 字段

        private Dictionary<Guid, string> messages = new();
        #endregion
    }
}
