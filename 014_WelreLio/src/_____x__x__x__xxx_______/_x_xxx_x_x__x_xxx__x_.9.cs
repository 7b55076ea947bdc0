/*
 * Builds a summary result for one search item from its attachments. It loads the item's
 * attachments once, splits them into notes, content, link, file and other groups, and derives
 * counts, flags and an optional content path. A chain of branches then picks one ResultType plus a
 * location or link id; the first branch that matches wins, so their order decides the outcome.
 * FindImageAttachment is the shared helper that picks an image from the position-sorted content
 * attachments. When the context flag is off, the method returns early, before any attachment data
 * is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.IO;

namespace WelreLio._____x__x__x__xxx_______
{
    using DataContext = _xx_xx_xxxxxx_x_x_x_x_x;
    using Attachment = global::WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______;
    using AttachmentType = global::WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___;
    using ResultType = global::WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x____x_x___x___xxxxx_x_;
    using SearchItem = global::WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__;
    using SearchItemKind = global::WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__;
    using SearchItemResult = global::WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x_x_x__x___x_xx__x_x;
    using SearchItemResponse = global::WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<global::WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x_x_x__x___x_xx__x_x>;
    using ResponseFactory = global::WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<global::WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<global::WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x_x_x__x___x_xx__x_x>>;
    using PathHelper = global::WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___;
    using FolderNames = global::WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_;

    public partial class _x_xxx_x_x__x_xxx__x_
    {
        /// <summary>
        /// Gathers every value the result needs up front, so each branch below only chooses the
        /// ResultType and the string to pass with it.
        /// </summary>
        private SearchItemResponse GetSearchItemResult(DataContext context, SearchItem searchItem)
        {
            // When this context flag is false, no attachment query runs and the caller gets the
            // ResponseFactory result instead of a SearchItemResult.
            if (!context._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
            {
                return ResponseFactory.__xxx_xxx___x______xx_();
            }
            // This single list is reused by the notes query, the content query and the contentPath
            // lookup.
            List<Attachment> attachments = context._xx_____x___xx__xx_x_x__._xx__xx__xx___xx_x_x_(searchItem.Id);
            Boolean hasNotes = false;
            // Only the most recently modified flagged attachment counts. If that newest one has a
            // DataLength of zero, hasNotes stays false even when an older flagged attachment holds
            // data.
            Attachment notesAttachment = (from attachment
                                          in attachments
                                          where attachment._x_xxx_x_xx__x__xxx__x
                                          orderby attachment.ModificationDateTime descending
                                          select attachment).FirstOrDefault();
            if (notesAttachment != null && notesAttachment.DataLength > 0L)
            {
                hasNotes = true;
            }

            // Counts whatever the relation query returns for this Id with the true argument; the
            // number is passed through unchanged to every result.
            Int32 relationCount = context._xx_____x___xx__xx_x_x__._x____xxxxx_____xx_xxxx_(searchItem.Id, true).Count();
            // Content excludes notes and three attachment types, including the type used for
            // contentPath below. Sorting by Position makes index 0 the lowest position, which the
            // single-item branches and FindImageAttachment rely on.
            List<Attachment> contentAttachments = (from attachment
                                                   in attachments
                                                   where !attachment._x_xxx_x_xx__x__xxx__x
                                                   && attachment.Type != AttachmentType._x___x_xx____x_x_x_x_xx_
                                                   && attachment.Type != AttachmentType.____x__xxx___x_xx__x_x_x
                                                   && attachment.Type != AttachmentType._x_x_xxxx___x_xx___x
                                                   orderby attachment.Position ascending
                                                   select attachment
                                                   ).ToList();
            // The icon is taken from content, so it is also counted in contentAttachments.Count.
            Attachment iconAttachment = (from attachment
                                         in contentAttachments
                                         where attachment.IsIcon == true
                                         select attachment).FirstOrDefault();

            // The icon is not counted as an attachment. For example, four content attachments with
            // one icon give attachmentCount 3.
            Int32 attachmentCount = contentAttachments.Count;
            if (iconAttachment != null)
            {
                attachmentCount--;
            }

            List<Attachment> linkAttachments = (from attachment
                                                in contentAttachments
                                                where attachment.Type == AttachmentType.___x__xxxx___x__x__xxx_
                                                select attachment
                                                ).ToList();

            List<Attachment> fileAttachments = (from attachment
                                                in contentAttachments
                                                where attachment.Type == AttachmentType.___x__xx___xx_xxx_xxx__x
                                                || attachment.Type == AttachmentType.___x_x_xxxx__xx_x____
                                                select attachment
                                                ).ToList();

            // This filter excludes two other types, not the link and file types, so link and file
            // attachments can also appear here.
            List<Attachment> otherAttachments = (from attachment
                                                 in contentAttachments
                                                 where attachment.Type != AttachmentType.__x_x__xxx____xxx_x_xx__
                                                 && attachment.Type != AttachmentType._x_x_xx_____x___x_xx_x_x
                                                 select attachment
                                                 ).ToList();

            // Extensions are lower-cased before Distinct, so "a.JPG" and "b.jpg" give one entry,
            // ".jpg". A Length of 1 below means every file attachment shares one extension.
            String[] fileExtensions = (from attachment
                                       in fileAttachments
                                       select Path.GetExtension(PathHelper.___x_xx__x_x_x_x______(attachment.Location, false, true))
                                       .ToLower()).Distinct().ToArray();

            Boolean hasFileContent = false;
            // This flag uses its own pair of types, which differs from the pair used to build
            // fileAttachments.
            hasFileContent = (from attachment
                              in contentAttachments
                              where attachment.Type == AttachmentType.___x__xx___xx_xxx_xxx__x
                              || attachment.Type == AttachmentType.__xxx_xxxx_xxxx__xxxxxx
                              select attachment).ToList().Count > 0;

            String contentPath = null;
            // This attachment type is excluded from content, so contentPath can be set even when
            // contentAttachments is empty.
            Attachment specialAttachment = (from attachment
                                            in attachments
                                            where attachment.Type == AttachmentType._x_x_xxxx___x_xx___x
                                            select attachment
                                            ).FirstOrDefault();

            if (specialAttachment != null)
            {
                // The path joins the item Id, a folder name and the attachment's Location, with
                // two decoded separators between them.
                contentPath = $"{searchItem.Id}" + _x____xx_x__xx_xx__xxx_("j", "\u0097ãüÌ(") + FolderNames._xxxxx______xx_x_xx__x_ + _x____xx_x__xx_xx__xxx_("è", "í@y Ý\u0099é") + specialAttachment.Location;
            }

            SearchItemResult result;
            // An empty Tag item is checked before the general empty case. Since no icon can exist
            // without content, attachmentCount is 0 here too.
            if (searchItem.Kind == SearchItemKind.Tag && contentAttachments.Count == 0)
            {
                result = new SearchItemResult(ResultType.___xxxx____xx_xx_x_xxx__, "", attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
            }
            else if (contentAttachments.Count == 0)
            {
                result = new SearchItemResult(ResultType.___xxxx_xx_xxx___x__xxxx, "", 0, hasNotes, hasFileContent, relationCount, contentPath);
            }
            else if (iconAttachment != null)
            {
                // This icon type gives a result with no location; any other icon passes its
                // Location.
                if (iconAttachment.Type == AttachmentType.______x_xx__x_x_xx__xxx)
                {
                    result = new SearchItemResult(ResultType._xxx_x__xx__x_xxx___xx_, "", attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
                }
                else
                {
                    result = new SearchItemResult(ResultType.______xxxx_x_x__x_, iconAttachment.Location, attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
                }
            }
            else if (contentAttachments.Count == 1 && contentAttachments[0].Type == AttachmentType.___x__xxxx___x__x__xxx_)
            {
                // The prefix test ignores case. A matching Location gets a result with no id;
                // otherwise the id extracted by PathHelper is used.
                if (contentAttachments[0].Location.StartsWith(_x____xx_x__xx_xx__xxx_("àõòÎÝß\u008D", "£2lK\u0019úm"), StringComparison.InvariantCultureIgnoreCase))
                {
                    result = new SearchItemResult(ResultType._xx_xx_____x_x_x__x__x_, "", attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
                }
                else
                {
                    String linkId = PathHelper.__x__xxxx_xxx_x_x_x___x_(contentAttachments[0].Location);
                    result = new SearchItemResult(ResultType._x_xxx_xx_x___xx____x_x_, linkId, attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
                }
            }
            else if (contentAttachments.Count == 1
                && (contentAttachments[0].Type == AttachmentType.___x__xx___xx_xxx_xxx__x
                || contentAttachments[0].Type == AttachmentType.___x_x_xxxx__xx_x____))
            {
                String extension = Path.GetExtension(PathHelper.___x_xx__x_x_x_x______(contentAttachments[0].Location, false, true)).ToLower();
                // Uses the same extension list as FindImageAttachment, but the extension here
                // comes from the PathHelper-processed Location.
                if (__xx_x_xx___xx____x_x__x.Contains(extension))
                {
                    result = new SearchItemResult(ResultType.______xxxx_x_x__x_, contentAttachments[0].Location, attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
                }
                else
                {
                    result = new SearchItemResult(ResultType.__xxxxxx__xx______xx_x_x, contentAttachments[0].Location, attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
                }
            }
            else if (linkAttachments.Count > 0 && fileAttachments.Count == 0)
            {
                String firstLinkId = PathHelper.__x__xxxx_xxx_x_x_x___x_(linkAttachments[0].Location);
                Boolean allSameLink = true;
                // Stops at the first differing id. For example, ids A, A, B set allSameLink to
                // false at the third link.
                foreach (Attachment linkAttachment in linkAttachments)
                {
                    if (PathHelper.__x__xxxx_xxx_x_x_x___x_(linkAttachment.Location) != firstLinkId)
                    {
                        allSameLink = false;
                        break;
                    }
                }
                if (allSameLink)
                {
                    result = new SearchItemResult(ResultType._x_xxx_xx_x___xx____x_x_, firstLinkId, attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
                }
                else
                {
                    result = new SearchItemResult(ResultType._xx__xxx__x__x__xxx_x_xx, "", attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
                }
            }
            else if (fileAttachments.Count > 0 && linkAttachments.Count == 0 && fileExtensions.Length == 1)
            {
                Attachment imageAttachment = FindImageAttachment(contentAttachments);
                if (imageAttachment != null)
                {
                    result = new SearchItemResult(ResultType.______xxxx_x_x__x_, imageAttachment.Location, attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
                }
                else
                {
                    result = new SearchItemResult(ResultType.__xxxxxx__xx______xx_x_x, fileAttachments[0].Location, attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
                }
            }
            else if (otherAttachments.Count == 1
                && (otherAttachments[0].Type == AttachmentType.__xxx_xxxx_xxxx__xxxxxx
                || otherAttachments[0].Type == AttachmentType.__xx_x_x___x__xxxx___x_))
            {
                result = new SearchItemResult(ResultType._____x____xx__xx__x_, otherAttachments[0].Location, attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
            }
            else
            {
                // Fallback: show an image if one exists, otherwise return a result type with an
                // empty string.
                Attachment imageAttachment = FindImageAttachment(contentAttachments);
                if (imageAttachment != null)
                {
                    result = new SearchItemResult(ResultType.______xxxx_x_x__x_, imageAttachment.Location, attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
                }
                else
                {
                    result = new SearchItemResult(ResultType._xxx_xxx__xxx_____xxxxx, "", attachmentCount, hasNotes, hasFileContent, relationCount, contentPath);
                }
            }
            return SearchItemResponse.__xxxxxxx____xx___x____x(result);
        }

        /// <summary>
        /// Scans the list in order and keeps the latest image match. It stops at the first image
        /// whose Position is not 0. For example, images at positions 0, 3 and 5 give the one at 3.
        /// If every image is at Position 0, the last of them is returned; with no image it returns
        /// null.
        /// </summary>
        private Attachment FindImageAttachment(List<Attachment> attachments)
        {
            Attachment found = null;
            foreach (Attachment attachment in attachments)
            {
                if (attachment.Type == AttachmentType.___x__xx___xx_xxx_xxx__x || attachment.Type == AttachmentType.___x_x_xxxx__xx_x____)
                {
                    String[] imageExtensions = __xx_x_xx___xx____x_x__x;
                    // The extension comes directly from Location and is lower-cased before the
                    // lookup.
                    bool isImage = imageExtensions.Contains(Path.GetExtension(attachment.Location).ToLower());
                    if (isImage)
                    {
                        found = attachment;
                        if (found.Position != 0) break;
                    }
                }
            }
            return found;
        }
    }
}
