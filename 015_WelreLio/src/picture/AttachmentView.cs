/*
 * A vertical widget shows either a media player pager for an attached file or a message label when
 * the file is missing. Each instance adds itself to a static list when built and leaves it on
 * dispose, so publicElements can find and release every view holding a given path. set_file and
 * map_publicElements release the current file before opening another. The player's media-ended
 * event recolors the background.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.sys.cs;
using WelreLio.zzzz.player;
using WelreLio.zzzz.cs;
using WelreLio.zzzz.conveyors;
using Xwt;
using SkiaSharp;
using WelreLio.Desktop.attachments;

namespace WelreLio.picture
{
    public class AttachmentView : Xwt.VBox
    {
        private string _attachedFilePath = null;
        private AttachmentPager _pager;
        private Xwt.Label _messageLabel;
        public IMediaPlayer mediaPlayer => _pager.player;

        public string attachedFilePath => _attachedFilePath;

        /// <summary>
        /// For each live view whose path equals key, closes its player and clears its path before
        /// adding it, so the returned views no longer hold key.
        /// </summary>
        internal static List<AttachmentView> publicElements(string key)
        {
            List<AttachmentView> list = new List<AttachmentView>();
            foreach (AttachmentView element in _elements)
            {
                if (element._attachedFilePath == key)
                {
                    element.free_resources();
                    list.Add(element);
                }
            }
            return list;
        }

        public AttachmentView()
        {
            _elements.Add(this);
            Xwt.Widget player;
            IMediaPlayer mp;
            player = MediaPlayerFactory.instance.create(out mp);
            mp.OnMediaEnded += on_player_changed;
            _pager = new AttachmentPager(player, mp);
            _messageLabel = new SkinLabel()
            {
                Margin = 5
            };
            PackStart(_messageLabel);
            PackStart(_pager, true, true);
            // Starts with the pager shown and the label hidden.
            _showMessage = false;
            BackgroundColor = Skin.timelineBackColor;
            this.Spacing = 0; 
        }
        protected override void Dispose(bool disposing)
        {
            // Closes the player before the base dispose, then drops the view from the registry so
            // publicElements stops finding it.
            free_resources();
            base.Dispose(disposing);
            _elements.Remove(this);
        }
        public void set_file(string nf)
        {
            // Releasing first means a missing file leaves a null path, not the previous one.
            free_resources();
            if (File.Exists(nf))
            {
                _pager.player.open(nf);
                _attachedFilePath = nf;
                _showMessage = false;
            }else{
                _showMessage = true;
                _messageLabel.Text = Loc.tr(en("", "È¦\u0087É \u008E°S·"), 0,false);
                AttachmentView.defaultLogger.silent_log_cs(StringFormatter.format(en("áÖÞ¨©ï°´\u0088\u008EÒ\u0094h{|\u007FsC\u000BSM`", "6\u0084Ê'EÇbµ")+nf), 68);
            }
        }

		/// <summary>
		/// XORs character i of chainedKey with (s + 7i) mod 255, where s is the sum of randomKey's
		/// first four characters wrapped to 16 bits, so randomKey needs at least four characters;
		/// for s = 300, index 1 is XORed with 52.
		/// </summary>
		private static string en(string chainedKey, string randomKey)
		{
			char num = (char)(randomKey[0] + randomKey[1] + randomKey[2] + randomKey[3]);
			char[] array = chainedKey.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((uint)array[i] ^ ((uint)(num + i * 7) % 255u));
			}
			return new string(array);
		}

		/// <summary>
		/// The getter reads only the label; the setter shows one widget and hides the other.
		/// </summary>
		private bool _showMessage
		{
            get {
                return _messageLabel.Visible;
            }
			set {
				_messageLabel.Visible = value;
				_pager.Visible = !value;
			}
		}
        /// <summary>
        /// Unlike set_file, opens key without checking that it exists.
        /// </summary>
        public void map_publicElements(string key)
        {
            free_resources();
            _pager.player.open(key);
            _attachedFilePath = key;
            _showMessage = false;
        }
        public void free_resources()
        {
            _pager.player.close();
            _attachedFilePath = null;
        }
        private static readonly WelreLio.sys.cs.ILogger defaultLogger = WelreLio.sys.cs.Logger.get(en("¥\u0090eE|tuM\u0004u]L-9;+L$\u0015\u0013\u0017äÜÿûØÍÝþÒ·¿", "dtUÃWÀÁº4#"));
        /// <summary>
        /// Registry of live views, filled by the constructor and emptied by Dispose.
        /// </summary>
        private static List<AttachmentView> _elements = new List<AttachmentView>();
        private void on_player_changed(object? _, EventArgs __)
        {
            // Uses the detail color while the player is full, otherwise the timeline color set at
            // construction.
            BackgroundColor=_pager.player.isFull?Skin.detailBackColor:Skin.timelineBackColor;
        }
    }
}
