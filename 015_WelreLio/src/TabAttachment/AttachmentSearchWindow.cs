/*
 * Hosts an attachment view in a 500 by 400 window with a 10-unit margin, publishing the given
 * attachment source through a static field that the view is set up from. The view receives a
 * callback that disposes the window, and disposal clears the static source only when no later
 * window has replaced it.
 */
using System;
using Util = WelreLio.Util;
using FileUtil = WelreLio.Util.FileUtil;
using WelreLio.AttachmentSystem;
using WelreLio.ExtensionSystem.Attachment;
using WelreLioCore;
using WelreLioCore.ExtensionSystem;
using Platform = WelreLio.Platform.Provider;
using Xwt;
using Client.Api;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using OpenAI;
using System.Net.Http;
using WelreLio.DataExchange;

namespace WelreLio.TabAttachment
{
    public class AttachmentSearchWindow : BaseWindow
    {
        /// <summary>
        /// Static, so every instance shares one source; constructing a window overwrites it and
        /// disposing a window clears it only while it still holds that window's source.
        /// </summary>
        public static WelreLio.ExtensionSystem.Attachment.IAttachmentSource AttachmentSource;
        /// <summary>
        /// Remembers which source this window set, so Dispose can tell whether a newer window has
        /// since overwritten the static field.
        /// </summary>
        private WelreLio.ExtensionSystem.Attachment.IAttachmentSource _ownSource;

        private WelreLio.ExtensionSystem.Store.StoreInterface _storeInterface;
        private AttachmentView _attachmentView;
        private Session _session;
        public WelreLio.TabAttachment.AttachmentSearch.QueryResultAttachmentView WaitView;

        public AttachmentSearchWindow(WelreLio.ExtensionSystem.Attachment.IAttachmentSource attachmentSource, WelreLio.ExtensionSystem.Store.StoreInterface storeInterface, Session session, bool hasDockMainWindow)
            : base(session)
        {
            // Must be assigned before InitializeComponent, which passes the static field to the
            // view's setup.
            AttachmentSource = attachmentSource;
            _ownSource = attachmentSource;
            _storeInterface = storeInterface;
            _session = session;
            InitializeComponent(hasDockMainWindow);
        }

        private void InitializeComponent(bool hasDockMainWindow)
        {
            this.Height = 400.0;
            this.Width = 500.0;

            var hbox = new HBox { Margin = 10.0 };

            _attachmentView = new AttachmentView(_storeInterface, _session, new Action(() =>
            {
                Dispose();
            }));
            AttachmentView.InitializeComponent();
            _attachmentView.SetUpAttachmentView(AttachmentSource, hasDockMainWindow);
            WaitView = _attachmentView.waitView;

            hbox.PackStart(_attachmentView, expand: true, fill: true);

            Content = hbox;
        }

        protected override void Dispose(bool disposing)
        {
            if (object.ReferenceEquals(AttachmentSource, _ownSource))
                AttachmentSource = null;

            base.Dispose(disposing);
        }
    }
}
