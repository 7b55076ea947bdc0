/*
 * Command that asks for a file name in an input window, creates an empty file in a new folder, and
 * adds it as an attachment. The attachment source is captured when the window opens and is used in
 * the callback unless it is null. The created attachment is passed to a further call only if a
 * static flag is set.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio.___xx__x___x__xxx__xxx.___xx___xx_x___x_x___xx;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Attachment\u002eAddMarkdownFile")]
    public class AttachmentAddMarkdownFileCommand : AttachmentCommand
    {
        /// <summary>
        /// Enabled only when the base-class flag and the second static flag are both true.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            return _x___xx_x_xx__xxx___xx_x.____xxxx_____x_xx___xxx_ &&
                   _xx_____xx_xxxx_xx__xxx_._x__xxx_xx_x_x_xx__x___;
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            // Read before the window opens, so the callback targets the source current at that
            // moment even if it changes while the user types.
            WelreLio.Core.Model.IAttachmentSource source =
                _x___xx_x_xx__xxx___xx_x.__________x___xx_xx___x;
            _x_xx__x_xxxxxxx_xx__ inputWindow = new _x_xx__x_xxxxxxx_xx__(
                _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____,
                delegate(string fileName)
                {
                    // Surrounding whitespace is removed before the name goes through the helper
                    // with an empty second argument.
                    fileName = fileName.Trim();
                    fileName = ___x_xx_xx_x__xx______xx._x__xx___x__x_xx__x___(
                        fileName, "");
                    // Input that is empty after trimming and the helper call returns here, so no
                    // folder or file is created.
                    if (fileName.Length == 0)
                    {
                        return;
                    }

                    // A fresh GUID-named folder under the path from the static helper keeps two
                    // files with the same typed name from colliding.
                    string folder = Path.Combine(_xx_____xx_xxxx_xx__xxx_.____x_xx_xxx_x_x_xx__xx_._x___xx____xx__xxx___x(),
                        Guid.NewGuid().ToString());
                    Directory.CreateDirectory(folder);
                    string name = fileName + Decode("!{y", "`ªê\u0019yÒ.");
                    string path = Path.Combine(folder, name);
                    // Creates a zero-length file and disposes the returned stream at once, so no
                    // handle stays open when the file is added with the Move mode below.
                    File.Create(path).Dispose();
                    // Falls back to the current base-class source only if the captured one was
                    // null.
                    WelreLio.Core.Model.IAttachmentSource target =
                        source ?? _x___xx_x_xx__xxx___xx_x.__________x___xx_xx___x;
                    WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx attachment =
                        ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x)
                        ._x_x_xxxxx_x_xx_x__x_x_(target,
                            WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx._x___x_x_x__xxxxxx_xxxxx(
                                WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx.InternalFile,
                                new string[] { path }),
                            WelreLio.___x__xx_xxx__x__xx_xx_.___x_x_x_xx__xxxx_xxx_x.Move,
                            false, new string[] { path });
                    if (_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxxxxx_x_xxx_xxx_x_xxx)
                    {
                        _x___xx_x_xx__xxx___xx_x._xxx_x_x__xxxx_x_xxxxxx_.__x_xx__xxx_x_xx__xxxx_(attachment);
                    }
                }, "",
                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                    Decode("fC]N$&;\04\u0001\u001C\\<îóëçÑÂØÚÜÐ±£\u0092²\u008E\u008C\u009E\u0096\u0093c]xzALXXR!)!", "Æñ\u001DO\u009FV\u0019ÊH¤\nÞ\u000CÕ_±"), 0, false),
                145);
            // Centres the window on the pointer; e.g. a 300 by 100 window at (500, 400) is placed
            // at (350, 350).
            Point location = Desktop.MouseLocation;
            location.X -= inputWindow.Width / 2d;
            location.Y -= inputWindow.Height / 2d;
            inputWindow.Location = location;
            inputWindow.Show();
        }

        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            int index = 0;
            while (index < chars.Length)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
                index++;
            }
            return new string(chars);
        }
    }
}
