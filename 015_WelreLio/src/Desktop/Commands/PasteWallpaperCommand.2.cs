/*
 * Sets the current brain's wallpaper from the clipboard, using either an image or a file URI.
 * GetPasteAction inspects the clipboard and returns a WallpaperAction that pairs a label with a
 * deferred delegate. The menu header, IsVisible, IsEnabled and Execute each call it again, so the
 * clipboard is read fresh every time. The delegate sets the wallpaper, then refreshes the modified
 * time of every brain instance that shares the brain's source key and saves its info.
 */
using System;
using System.IO;
using WelreLio.Core;
using WelreLio.Data;

namespace WelreLio.Desktop.Commands
{
    [Plugin("Edit.PasteWallpaper")]
    public class PasteWallpaperCommand : MindMapCommand
    {
        public override bool IsEnabled(MindMap mindMap)
        {
            // Needs both a usable clipboard action and edit rights; visibility needs only the
            // action.
            return GetPasteAction() != null && MindMapCommand.CanEdit;
        }

        public override bool IsVisible(MindMap mindMap)
        {
            return GetPasteAction() != null;
        }

        public override string GetMenuHeader(MindMap mindMap)
        {
            // The label depends on which clipboard branch matched; the fallback text below is used
            // only when there is no action.
            PasteWallpaperCommand.WallpaperAction action = GetPasteAction();
            if (action != null)
            {
                return action.Label;
            }
            return Texts.Get(Decode("´\u0091k`uuF\u0007", "Þê¸u|t÷×\u0019ZÃ{Ì") + ResourceSuffix, 0, false);
        }

        protected override void Execute(MindMap mindMap)
        {
            // The clipboard is checked again here, so the action matches its contents at the
            // moment of execution.
            PasteWallpaperCommand.WallpaperAction action = GetPasteAction();
            if (action != null)
            {
                action.Perform.Invoke();
            }
        }

        private PasteWallpaperCommand.WallpaperAction GetPasteAction()
        {
            // With no current brain, null both hides and disables the command.
            if (!MindMapCommand.HasBrain)
            {
                return null;
            }

            Brain brain = MindMapCommand.CurrentBrain;
            PasteWallpaperCommand.WallpaperAction action = null;

            // Image data wins: a URI is considered only when no image is on the clipboard.
            if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Image))
            {
                action = new PasteWallpaperCommand.WallpaperAction(Texts.Get(Decode("", "ÖÖ«c¦!L(7/\u0095"), 0, false), delegate
                    {
                        // The image is fetched when the delegate runs, not when the action is
                        // built.
                        Xwt.Drawing.Image image = Xwt.Clipboard.GetImage();

                        String fileName = Decode("ö", "ã");
                        String path = Services.TempFiles.GetPath(fileName);

                        // Written as a JPEG temporary file, passed to SetWallpaper, and deleted as
                        // soon as that call returns.
                        image.Save(path, Xwt.Drawing.ImageFileType.Jpeg);
                        brain.SetWallpaper(path);
                        File.Delete(path);

                        // Each instance with the same source key gets its modified time updated
                        // and its info saved.
                        foreach (Brain instance in Services.Brains.GetInstances(brain.Source.Key))
                        {
                            instance.Info.UpdateModifiedOn(true);
                            instance.Info.Save();
                        }
                    });
            }
            else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Uri))
            {
                try
                {
                    // Only the first URI is checked and later used.
                    string[] uris = Services.ClipboardReader.GetUris();
                    if (PlatformHelper.FileExists(uris[0]))
                    {
                        action = new PasteWallpaperCommand.WallpaperAction(Texts.Get(Decode("", "\u0099<qÀ\u0001Áº"), 0, false), delegate
                        {
                            // The file path is passed directly, with no temporary copy.
                            brain.SetWallpaper(uris[0]);
                            foreach (Brain instance in Services.Brains.GetInstances(brain.Source.Key))
                            {
                                instance.Info.UpdateModifiedOn(true);
                                instance.Info.Save();
                            }
                        });
                    }
                }
                catch (Exception)
                {
                    // Any exception while reading or checking the URIs leaves no action, so the
                    // command is simply unavailable.
                    action = null;
                }
            }

            return action;
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Bundles the menu label with the work to run, so one clipboard inspection supplies both.
        /// </summary>
        private class WallpaperAction
        {
            public string Label { get; private set; }
            public Action Perform { get; private set; }
            public WallpaperAction(string label, Action perform)
            {
                Label = label;
                Perform = perform;
            }
        }
    }
}
