/*
 * Resolves an icon file name from a file name or path by looking up its extension in a static,
 * case-insensitive dictionary that is built once with the class. GetIconFileName is the only
 * public entry point. It extracts the extension and returns the mapped name on a hit, or a default
 * name otherwise. Both that default and the argument given to the null-argument exception come
 * from DecryptString, which rebuilds each stored string at runtime with a per-position XOR. Apart
 * from the read-only dictionary there is no shared state, so calls need no particular order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio.UserControls
{
    /// <summary>
    /// 一个提供通过检查文件扩展名来推断文件图标的实用工具类。
    /// </summary>
    public class FileIconResolver
    {
        // 使用一个静态字典来缓存文件扩展名和图标名称的映射，
        // 避免每次调用方法时都重新创建字典。

        /// <summary>
        /// 将包含点号的文件扩展名映射到对应的图标文件名（例如 "file.ico"）。
        /// </summary>
        private static readonly Dictionary<string, string> IconFileNames = new(StringComparer.OrdinalIgnoreCase)
        {
            // 可执行文件
            { ".exe", "1_4FF805C9CFAE44F488AF51749CC717CB_1.exe_7BD56EDA4D274917AC5C5A4E88635808_641.ico" },
            // 可执行文件或脚本 (Windows/Linux)
            { ".bat", "34_0B95D0E54FEE35AB1C847A1FC6D330BB.bat_12BEA3051D1240DBBC6192BC90817D12_3834.ico" },
            { ".msi", "34_0B95D0E54FEE35AB1C847A1FC6D330BB.bat_12BEA3051D1240DBBC6192BC90817D12_3834.ico" },
            { ".ps1", "34_5111255799EC3EB78F7D073EB46996EE.ps1_8B2153464CFE4900AA3D23E16B87F1C9_24306.ico" },
            { ".run", "34_0B95D0E54FEE35AB1C847A1FC6D330BB.bat_12BEA3051D1240DBBC6192BC90817D12_3834.ico" },
            { ".sh", "34_38598898ECBF3E608A3A65C33FF74D4B.sh_F971F45E06E54676A99CF16921CDCFB4_4488.ico" },
            { ".com", "34_0B95D0E54FEE35AB1C847A1FC6D330BB.bat_12BEA3051D1240DBBC6192BC90817D12_3834.ico" },


            // 通用图像文件
            { ".jpg", "134_24AA645DEF693BBABE3CE81F41F513F4.jpg_C4D7F1B559FE4F2CB491044896BAEA63_4696.ico" },
            { ".jpeg", "134_24AA645DEF693BBABE3CE81F41F513F4.jpg_C4D7F1B559FE4F2CB491044896BAEA63_4696.ico" },
            { ".jfif", "134_24AA645DEF693BBABE3CE81F41F513F4.jpg_C4D7F1B559FE4F2CB491044896BAEA63_4696.ico" },


            // 视频
            { ".mp4", "136_514678510D30325E8581F386E5E9D098.mp4_4F00653B75994036B2F59D098E7F7C0C_9190.ico" },
            { ".avi", "136_514678510D30325E8581F386E5E9D098.mp4_4F00653B75994036B2F59D098E7F7C0C_9190.ico" },
            { ".flv", "136_514678510D30325E8581F386E5E9D098.mp4_4F00653B75994036B2F59D098E7F7C0C_9190.ico" },
            { ".mov", "136_514678510D30325E8581F386E5E9D098.mp4_4F00653B75994036B2F59D098E7F7C0C_9190.ico" },

            // 音频
            { ".mp3", "139_9128413E563D39189B59FB223574A001.mp3_3CFCFA2DF61743CD9BB20014998B6D02_272431.ico" },
            { ".wav", "139_9128413E563D39189B59FB223574A001.mp3_3CFCFA2DF61743CD9BB20014998B6D02_272431.ico" },
            { ".wma", "139_9128413E563D39189B59FB223574A001.mp3_3CFCFA2DF61743CD9BB20014998B6D02_272431.ico" },
            { ".flac", "139_9128413E563D39189B59FB223574A001.mp3_3CFCFA2DF61743CD9BB20014998B6D02_272431.ico" },
            { ".aac", "139_9128413E563D39189B59FB223574A001.mp3_3CFCFA2DF61743CD9BB20014998B6D02_272431.ico" },

            // 文本与代码文件
            { ".cs", "175_1111111_1_00FDAC285E0547B391ADE1E8821C32EF_11682.ico" },
            { ".py", "181_046C31656000358FA34E80F9AEFE6137.py_AB30680DB0E548D88EB61CBCCDC9033F_4655.ico" },
            { ".txt", "199_34901EB849FC3C8FA42E7AD699869747.txt_2054E086C05D4ABEA3C4C8249C431CBF_1108.ico" },
            { ".csv", "200_2B0BB7ECB0BE3E2287E0DF0963FB2F18.csv_4F2A88EEE77D4DF5848520051A8D3F2C_1129.ico" },
            { ".cpp", "178_1A54F42FDBBA3F9BBF96BCC18DB5646D_1.cpp_6AF17BD5DD9C4C629E1E9F4CD05EC8BC_1427.ico" },
            { ".css", "180_486A246DBB1D37E9B7455F06AA3F2017.css_D51B973A8DBE46789E110B7CA45AB9E4_1198.ico" },

            // 压缩与存档文件
            { ".zip", "272_382FEA967CD33B0B8BFDE0D4BE6FBD6A.zip_C8996E46F19F44DAAFFB101153512F0C_1_7925.ico" },
            { ".rar", "272_AC299F6A6E583B3F9BF02632F627219D.rar_6DC5B5AE384945BCBA545AD59B6D2011_1_9256.ico" },
            { ".7z", "272_422F57F19DEA3A159E1F00A12D875751.7z_D0A99FE3092940A3800235F6740E2E02_1_9256.ico" },
            { ".gz", "274_C4E8B2D7D8EE3AB1AAD6F075C4B6D5D4.gz_220A0EEF137D468BA95BA21B841464B1_1_10702.ico" },

            // Microsoft Office 文件
            { ".docx", "140_38427B2F55183C059D5826FEE943C638_1.docx_B534AE63779C4AB0A54148766F4B0957_814.ico" },
            { ".doc", "140_38427B2F55183C059D5826FEE943C638_1.docx_B534AE63779C4AB0A54148766F4B0957_814.ico" },
            { ".xlsx", "151_0E3EFC9BA3CE39B6A1266DFCF13FC94D.xlsx_37428B7DDA3248248B53BA2F00376319_1379.ico" },
            { ".xls", "151_0E3EFC9BA3CE39B6A1266DFCF13FC94D.xlsx_37428B7DDA3248248B53BA2F00376319_1379.ico" },
            { ".pptx", "71_58ED5445462E33C3BF5E9E29EC6441A7.ppt_CC56A9F7CE754BD5BC8E8A86AAE865DF_1411.ico" },
            { ".ppt", "71_58ED5445462E33C3BF5E9E29EC6441A7.ppt_CC56A9F7CE754BD5BC8E8A86AAE865DF_1411.ico" },

            // 其他文档与电子书
            { ".pdf", "340_F264B41C01625B1BA7C7EA70E9D3AA25.pdf_2B31AFD4927247FBAEE7ECC3FF3E1A82_1394.ico" },
            { ".epub", "338_B582A1B5D74E375FAAC30F377266F8D4.epub_0E4DDB26E05E420794C58964D75136AB_6413.ico" },
            { ".mobi", "1115_A95D4911DE8537ADAD2C0B661338D037.mobi_BC000A8DEB144D4FBE4BAF3DB4950A24_8222.ico" },
        };

        /// <summary>
        /// 根据传入的文件名或路径，推断并返回最匹配的图标文件名。
        /// </summary>
        /// <param name="fileNameOrPath">要判断图标的文件名或路径。</param>
        /// <returns>一个图标文件名，如果找不到匹配项，则返回默认图标文件名。</returns>
        /// <exception cref="ArgumentNullException"><paramref name="fileNameOrPath"/> 为 null。</exception>
        public static string GetIconFileName(string fileNameOrPath)
        {
            // Only null is rejected here. Every other string, including an empty one, goes on to
            // the extension lookup.
            if (fileNameOrPath == null)
            {
                // The exception's argument is built at throw time by DecryptString rather than
                // written as a plain literal.
                throw new ArgumentNullException(DecryptString("I_Q!\u000534\u0005", ""));
            }

            // 1. 从输入中获取文件扩展名。
            string extension = Path.GetExtension(fileNameOrPath);

            // 2. 检查扩展名是否有效，并从字典中查找。
            //    StringComparer.OrdinalIgnoreCase 确保了查找时不区分大小写。
            if (!string.IsNullOrEmpty(extension) && IconFileNames.TryGetValue(extension, out string iconFileName))
            {
                // Only the last extension counts, and case is ignored. For example,
                // "C:\docs\Report.PDF" yields ".PDF", which matches the ".pdf" key, and
                // "backup.tar.gz" yields ".gz". Many keys share one icon: ".doc" and ".docx"
                // return the same name, and ".bat", ".msi", ".run" and ".com" share another.
                return iconFileName;
            }
            // This path is reached when the name has no extension, as with "Makefile" or "file."
            // (both give an empty extension). It is also reached for any extension absent from the
            // table, such as ".tar". The default name is produced by DecryptString with a key of
            // at least four characters, so its seed comes from that key.
            return DecryptString("MCJ-!,7)\r\u0004\u001CVïäúðè\u008EÙÅÊÚ§\u00A0", "¾£wR]ß\u001C\u008Aø\u0088`5h");
        }


        /// <summary>Decrypts a string.</summary>
        /// <param name="encrypted">The encrypted string.</param>
        /// <param name="key">The key.</param>
        /// <returns>The decrypted string.</returns>
        private static string DecryptString(string encrypted, string key)
        {
            // The seed is the sum of the first four key characters, cut to 16 bits by the char
            // cast. Characters after the fourth have no effect. A key shorter than four characters
            // gives seed 0, and a null key throws at key.Length.
            char seed = key.Length >= 4
                ? (char)(key[0] +
                    key[1] +
                    key[2] +
                    key[3])
                : (char)0;
            // The characters are copied into an array because strings are immutable.
            char[] chars = encrypted.ToCharArray();
            // The mask for position i is (seed + 7·i) % 255, so it stays in 0–254 and changes only
            // the low byte of each character; the high byte passes through. With seed 100, the
            // masks run 100, 107, 114, and so on. At index 22 the mask is 254, and at index 23 it
            // wraps to 261 % 255 = 6. XOR is its own inverse, so the same key reverses the result.
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
            // The result always has the same length as the input string.
            return new string(chars);
        }
    }
}
