/*
 * Builds avatar images for email contacts and keeps them in memory, keyed by email address plus
 * pixel size. The public overloads turn an email id or a contact into an address and names, then
 * call the private CreateEMailImage. That method checks picToCache first, then a picture file on
 * disk named by the Gravatar hash, and starts Gravatar downloads to create or refresh that file.
 * When no image results, it falls back to CreateEmailOnTheFly. picToCache is written by all of
 * these paths and also by the download fallback callback, which can run on a background task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Display
{
    public class PictureManager
    {
        private readonly Dictionary<string, Image> picToCache = new Dictionary<string, Image>();
        /// <summary>
        /// UTC time of the last download started for each cache key, used to limit refreshes of an
        /// existing file.
        /// </summary>
        private Dictionary<string, DateTime> emailRetriedInSec = new Dictionary<string, DateTime>();

        private static readonly ILogger Logger = LogManager.GetLogger(Decode("ÅðúäßÕÒ¬ç\u0094²\u00AD\u008E\u0098\u009C\u008A,\\crldZRN :\u000273\u0005\u000C\u0017\u000B", "î>\u001EFrú±5\u008D}\u0088-þ7t\u00ADÊ"));

        public Image CreateEMailImage(
            Guid emailid, 
            int sizeUsedForCentering,
            Action onImageLoaded)
        {
            // With no emails loaded, the lookup is skipped and the placeholder avatar is produced.
            if (my.EmailsList.EmailsAll.Count > 0)
            {
                // SingleOrDefault gives null when no email has this id and throws when more than
                // one does.
                var email = my.EmailsList.EmailsAll.SingleOrDefault(e => e.Id == emailid);

                if (email is not null)
                {
                    return CreateEMailImage(
                          email.EmailAddress,
                          email.FirstName, 
                          email.LastName, 
                          sizeUsedForCentering,
                          onImageLoaded);
                }
            }

            return CreateEMailImage(
                                 null,
                                 null,
                                 null,
                                 sizeUsedForCentering,
                                 onImageLoaded);
        }

        /// <summary>
        /// Sizes to DisplayConstants.EmailImageSize, which reads DisplaySettings.ContactImageSize
        /// on each access.
        /// </summary>
        public Image CreateEMailImage(
            UserAccount.EmailContact contact, 
            Action onImageLoaded) 
        {
            if (contact is null)
            {
                return CreateEMailImage(
                               null, 
                               null,
                               null,
                               DisplayConstants.EmailImageSize,
                               onImageLoaded);
            }
            return CreateEMailImage(
                                   contact.EmailAddress, 
                                   contact.FirstName, 
                                   contact.LastName, 
                                   DisplayConstants.EmailImageSize,
                                   onImageLoaded);
        }

        /// <summary>
        /// A null address skips the cache and download steps and goes straight to
        /// CreateEmailOnTheFly.
        /// </summary>
        Image CreateEMailImage(
            string emailAddress, 
            string firstName, 
            string lastName, 
            int sizeUsedForCentering,
            Action onImageLoaded)
        {
            Image image = null;

            if (emailAddress != null)
            {
                // A cache hit returns at once, with no disk access and no download.
                if (picToCache.ContainsKey(emailAddress + sizeUsedForCentering.ToString()))
                {
                    image = picToCache[emailAddress + sizeUsedForCentering.ToString()];
                }
                else if (my.EmailsList.EmailsAll.Count > 0)
                {
                    try
                    {
                        // The hash names the file, so every size of one address shares one file on
                        // disk and only the in-memory entries differ.
                        string hash = Gravatar.GetHash(emailAddress);
                        string folder = my.Folders.FullpathImageCacheEMailImages();
                        Directory.CreateDirectory(folder);
                        string targetPath = Path.Combine(folder, hash + Decode("¢ãôÆ", "=í\u0098È¢Ë¬>"));

                        // An empty file counts as missing, so it is downloaded again rather than
                        // loaded.
                        if (File.Exists(targetPath) && new FileInfo(targetPath).Length > 0)
                        {
                            // Loaded at native size, then scaled to the requested size; downloads
                            // ask for twice this size.
                            image = my.ImageFiles.LoadImage(targetPath, -1, -1).WithSize(sizeUsedForCentering);
                            picToCache[emailAddress + sizeUsedForCentering.ToString()] = image;

                            bool retried = emailRetriedInSec.Keys.Contains(emailAddress + sizeUsedForCentering.ToString());
                            // && binds before ||, so a refresh starts when there is no stamp yet
                            // or the stamp is over 30 minutes old. For example, a stamp from 10
                            // minutes ago skips the refresh and returns the loaded image.
                            if (retried && DateTime.UtcNow.Subtract(emailRetriedInSec[emailAddress + sizeUsedForCentering.ToString()]).TotalMinutes > 30 || !retried)
                            {
                                // The refresh runs on a pool thread, and the caller gets the
                                // existing image immediately.
                                TaskLogging.EnableExceptionLogging(Task.Run(() =>
                                {
                                    Gravatar.Download(hash, targetPath, sizeUsedForCentering * 2, onImageLoaded,
                                        () => picToCache[emailAddress + sizeUsedForCentering.ToString()] = CreateEmailOnTheFly(sizeUsedForCentering, emailAddress, firstName, lastName));
                                    // Stamped after Download returns inside the task, so calls
                                    // made while it runs still see the old stamp or no stamp.
                                    emailRetriedInSec[emailAddress + sizeUsedForCentering.ToString()] = DateTime.UtcNow;
                                }));
                            }
                        }
                        else
                        {
                            // With no usable file, the download is called directly and image stays
                            // null, so the initials fallback below is returned and cached for now.
                            Gravatar.Download(hash, targetPath, sizeUsedForCentering * 2, onImageLoaded,
                                () => picToCache[emailAddress + sizeUsedForCentering.ToString()] = CreateEmailOnTheFly(sizeUsedForCentering, emailAddress, firstName, lastName));
                            emailRetriedInSec[emailAddress + sizeUsedForCentering.ToString()] = DateTime.UtcNow;
                        }
                    }
                    catch (Exception ex)
                    {
                        // On any failure the address, message and full exception text are logged,
                        // and image stays null so the fallback still produces an avatar.
                        Logger.Error(LogFormat.Format(string.Concat(new string[]
                        {
                            Decode("ØÄÅßß¥è»¹ý\u0088\u0084\u0093\u009D!iywiEY\u0012_/5n", ""),
                            emailAddress,
                            Decode("ÔÖ#", "àv!|D\u0002ßû"),
                            ex.Message,
                            Decode("°¯", ""),
                            $"{ex}"
                        }), Array.Empty<object>()), 73);
                    }
                }
            }

            if (image is null)
            {
                image = CreateEmailOnTheFly(
                                       sizeUsedForCentering,
                                       emailAddress,
                                       firstName,
                                       lastName);
            }

            return image;
        }

        /// <summary>
        /// Each character is XORed with (seed + 7·i) % 255, where seed is the sum of the key's
        /// first four characters. At index 2 the mask is (seed + 14) % 255. XOR is its own inverse,
        /// so applying it twice with one key restores the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// On a miss, the resource image is loaded, scaled with WithSize and stored in picToCache
        /// under ".svg" followed by the size.
        /// </summary>
        public Image CreateThumbNailImage(int size)
        {
            Image p;
            if (picToCache.ContainsKey(Decode("E_T_)", "ñíoÙú") + size.ToString()))
            {
                p = picToCache[Decode("\u009D\u0097cfb", ";\u0083²\u0080ôÑ\n¬") + size.ToString()];
            }
            else
            {
                p = picToCache[".svg" + size.ToString()] = ResourceImages.Load(Decode("wBTzM'$:u&\u000C\u0003\u001C\nêü½ÓÌÉÈÓÎê\u0087½º\u0081\u008B¯\u0083\u009Dpj`7PII", "þÒ\u0006KÆäÊý5Ð"), true).WithSize(size);
            }
            return p;
        }

        /// <summary>
        /// Results are cached under the same address-plus-size key as downloaded pictures, so a
        /// later call for that key returns this image until the entry is replaced.
        /// </summary>
        public Image CreateEmailOnTheFly(
            int size, 
            string emailAddress, 
            string firstName, 
            string lastName)
        {   
            // Missing addresses share one placeholder key, so all unknown contacts of one size
            // reuse a single image.
            if (string.IsNullOrEmpty(emailAddress))
            {
                emailAddress = DisplayConstants.UnknownEmailKey;
            }

            Image p;
            string emailInitials;

            // Initials are used only when both names are non-empty; otherwise the empty string is
            // passed on.
            if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName))
            {
                emailInitials = "";
            }
            else
            {
                // First letters are uppercased, e.g. "ada" and "lovelace" give "AL".
                emailInitials = $"{firstName.ToUpper()[0]}{lastName.ToUpper()[0]}";
            }

            if (picToCache.ContainsKey(emailAddress + size.ToString()))
            {
                p = picToCache[emailAddress + size.ToString()];
            }
            else if (emailInitials == Decode("ëöôÄÚÆÕ", "b\u001D+á33qÏ"))
            {
                // For this initials value a stored resource image is scaled and used in place of
                // drawn letters.
                p = picToCache[emailAddress + size.ToString()] = ResourceImages.Load(Decode("\u0004?;'\u001E\u0012\u0013ï¦ËóîÏßÝÉî\u008E£´»\u0086\u0099ß¿eikgu@kGYK'?z+\u000C\u000E", ""), true).WithSize(size);
            }
            else
            {
                // The image is drawn lazily, when it is rendered at the requested size.
                p = picToCache[emailAddress + size.ToString()] = new InitialsImage(emailInitials, size);
            }

            return p;
        }
    }

    /// <summary>
    /// Draws a gray rounded shape with the initials centered in white. Its default size is square,
    /// with the side length given to the constructor.
    /// </summary>
    internal class InitialsImage : DrawingImage
    {
        private string initials;
        private Size imageSize;

        public InitialsImage(string emailInitials, int size)
        {
            initials = emailInitials;
            imageSize = new Size(size, size);
        }

        protected override void OnDraw(Context ctx, Rectangle bounds)
        {
            base.OnDraw(ctx, bounds);

            ctx.SetColor(Colors.Gray);
            // create a rounded rectangle
            Rectangle rect = new Rectangle((int) bounds.X, (int) bounds.Y, (int) bounds.Width, (int) bounds.Height);
            // The corner radius equals the full height of the rectangle.
            ctx.RoundRectangle(rect, rect.Height);
            ctx.Fill();
            // put letters over the image
            ctx.SetColor(Colors.White);
            // The text height is half the rectangle height, e.g. 24 for a 48-pixel avatar.
            TextPainter.DrawCentered(ctx, null, rect, initials, rect.Height * .5);
        }
        
        // override the default sizing
        protected override Size GetDefaultSize() => imageSize;
    }
}
