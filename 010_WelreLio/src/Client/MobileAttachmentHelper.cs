/*
 * Opens a user's attachment on a mobile client, choosing by attachment type. It may only show a
 * notice, hand a URL to a caller-supplied delegate, or make sure a file is present and current
 * before handing its local path to another delegate. The local copy is used as it is unless it is
 * missing or the attachment was created before the brain's last sync. In those cases the server's
 * modified time is fetched, and the blob is downloaded over the local copy when the server's time
 * is newer. A progress notification appears only when a server call outlasts a 500 ms delay, and
 * every exit path dismisses it. Instances come only from the nested Factory.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio.Model;
using WelreLio.Client;
using WelreLio.Client.Connectors;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Response;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public sealed class MobileAttachmentHelper
    {
        private static readonly ILogger logger = LogManager.GetLogger( "WelreLio.Client.MobileAttachmentHelper" );

        private readonly ServerLogicConnectorBase serverLogicConnector;
        private readonly NotificationManager notificationManager;
        private readonly ClientLogic clientLogic;
        private readonly IGraphicsManager graphicsManager;

        private readonly Guid userId;
        /// <summary>
        /// Receives the local path of a file attachment once the file is considered usable, or once
        /// the user chooses to open a copy that could not be checked or refreshed.
        /// </summary>
        private readonly Action<string> internalFileDelegate;
        /// <summary>
        /// Receives the Location of a Url attachment.
        /// </summary>
        private readonly Action<string> externalUrlDelegate;

        public sealed class Factory
        {
            private readonly NotificationManager notificationManager;
            private readonly ClientLogic clientLogic;
            private readonly IGraphicsManager graphicsManager;

            public Factory( NotificationManager notificationManager, ClientLogic clientLogic, IGraphicsManager graphicsManager )
            {
                this.notificationManager = notificationManager;
                this.clientLogic = clientLogic;
                this.graphicsManager = graphicsManager;
            }

            /// <summary>
            /// The Factory holds the shared services, and each call binds them to one user id and
            /// that user's two open delegates.
            /// </summary>
            public MobileAttachmentHelper Create( Guid userId, Action<string> internalFileDelegate, Action<string> externalUrlDelegate )
            {
                return new MobileAttachmentHelper( this.notificationManager, this.clientLogic, this.graphicsManager, userId, internalFileDelegate, externalUrlDelegate );
            }
        }

        private MobileAttachmentHelper( NotificationManager notificationManager, ClientLogic clientLogic, IGraphicsManager graphicsManager, Guid userId, Action<string> internalFileDelegate, Action<string> externalUrlDelegate )
        {
            this.notificationManager = notificationManager;
            this.clientLogic = clientLogic;
            this.graphicsManager = graphicsManager;
            this.userId = userId;
            this.internalFileDelegate = internalFileDelegate;
            this.externalUrlDelegate = externalUrlDelegate;
            // The server connector is looked up once per user here, and every later date check and
            // download from this helper goes through it.
            this.serverLogicConnector = clientLogic.GetServerLogicConnector( userId );
        }

        /// <summary>
        /// RaiseAlertForResult runs on the thread pool so the caller can await it. The returned
        /// string is compared with the button text to learn which action the user chose.
        /// </summary>
        private Task<string> RaiseAlertForResultAsync( string title, string message, params string[] actions )
        {
            return Task.Run( () => notificationManager.RaiseAlertForResult( title, message, actions ) );
        }

        /// <summary>
        /// Returns without waiting. The file case starts OpenAttachmentFileAsync without awaiting
        /// it and passes the task through EnableExceptionLogging, while the other cases act
        /// synchronously.
        /// </summary>
        public void BeginOpenAttachmentAsync( ResolvedAttachment resolvedAttachment )
        {
            switch ( resolvedAttachment.Type )
            {
                case AttachmentType.None:
                    // Nothing
                    break;
                case AttachmentType.File:
                    OpenAttachmentFileAsync( resolvedAttachment ).EnableExceptionLogging();
                    break;
                // Location and dynamic external attachments are not opened here; the user only
                // gets a medium-length notice.
                case AttachmentType.Location:
                case AttachmentType.DynamicExternal:
                    notificationManager.BroadcastNotification( Notification.CreateSystemNotification( Localization.GetText( "Message.ExternalAttachmentClicked" ), Notification.DurationType.Medium ) );
                    break;
                case AttachmentType.InternalDirectory:
                    notificationManager.BroadcastNotification( Notification.CreateSystemNotification( Localization.GetText( "Message.InternalDirectoryAttachmentClicked" ), Notification.DurationType.Medium ) );
                    break;
                case AttachmentType.Url:
                    this.externalUrlDelegate.Invoke( resolvedAttachment.Location );
                    break;
                case AttachmentType.ContentNoPreview:
                case AttachmentType.Content:
                case AttachmentType.Empty:
                default:
                    // Nothing, though this should never error
                    break;
            }
        }

        /// <summary>
        /// Errors inside are handled rather than thrown. The outer catch logs them and shows an
        /// alert, and the finally block dismisses any progress notification left showing.
        /// </summary>
        private async Task OpenAttachmentFileAsync( ResolvedAttachment resolvedAttachment )
        {
            string openButtonText = Localization.GetText( "Button.Open" );
            Notification notification = null;

            try
            {
                // FileInfo keeps its state once it has been read, so Exists reflects the file as
                // it was before any download, and every later decision uses that value.
                FileInfo localFile = new FileInfo( resolvedAttachment.LocalFilePath );

                // We will check if downloading or the modified date check take too long and notify the user so they don't think Ixlerio is stuck
                // .Single() will throw if it don't have it which is OK cause something really wrong already happened
                ClientBrain brain = this.clientLogic.ClientBrains.Single( a => a.BrainId == resolvedAttachment.Attachment.BrainId && a.UserId == this.userId );

                // Update the attachment if it is older than the last brain sync
                if ( !localFile.Exists || resolvedAttachment.Attachment.CreationDateTime < brain.LastSyncDate )
                {
                    // Check if the the last modified date for the file is stale
                    Task notificationDelayTask = Task.Delay( 500 );
                    // The date request starts right after the delay, so the 500 ms timer and the
                    // server call run at the same time.
                    Task<GenericResponse<DateTime>> remoteModifiedDateTimeResponseTask = this.serverLogicConnector.GetAttachmentModifiedDateTimeAsync( resolvedAttachment.Attachment.BrainId, resolvedAttachment.Id );
                    // WhenAny hands back the delay when the delay finishes first, meaning the
                    // check has taken more than 500 ms; only then is the indeterminate
                    // notification shown.
                    if ( ( remoteModifiedDateTimeResponseTask ) != ( await Task.WhenAny( remoteModifiedDateTimeResponseTask, notificationDelayTask ) ) )
                    {
                        notification = Notification.CreateSystemNotification( Localization.GetText( "MobileAttachmentHelper.CheckingForLatestVersion" ), progressIndicator: NotificationProgressIndicator.Indeterminate );
                        notificationManager.BroadcastNotification( notification );
                    }

                    GenericResponse<DateTime> remoteModifiedDateTimeResponse = await remoteModifiedDateTimeResponseTask;


                    // A failed date check ends the method here either way. Any notification is
                    // dismissed first so it does not stay up behind the alert, then the user is
                    // offered the existing copy or told nothing can be opened.
                    if ( remoteModifiedDateTimeResponse.HasErrors() )
                    {
                        if ( notification != null )
                        {
                            // Setting NoDuration and broadcasting again dismisses the
                            // notification. Nulling it stops the finally block from dismissing it
                            // a second time.
                            notification.Duration = Notification.DurationType.NoDuration;
                            notificationManager.BroadcastNotification( notification );
                            notification = null;
                        }

                        // If the local file exists we can just use that
                        if ( localFile.Exists )
                        {
                            string action = await RaiseAlertForResultAsync(
                                                Localization.GetText( "MobileAttachmentHelper.HeadsUp" ),
                                                Localization.GetText( "MobileAttachmentHelper.ErrorChecking" ),
                                                openButtonText, Localization.GetText( "Button.Cancel" )
                                                );


                            // Any answer other than the Open button text, including Cancel, falls
                            // through to the return below without opening the file.
                            if ( action == openButtonText )
                            {
                                internalFileDelegate.Invoke( resolvedAttachment.LocalFilePath );
                                return;
                            }
                        }
                        else
                        {
                            notificationManager.RaiseAlert(
                                Localization.GetText( "MobileAttachmentHelper.HeadsUp" ),
                                Localization.GetText( "MobileAttachmentHelper.CouldNotDownload" )
                            );
                        }
                        return;
                    }

                    // It is remote modified date & time!
                    DateTime remoteModifiedDateTime = remoteModifiedDateTimeResponse.Item;

                    // Check if we should download the latest version from the server
                    bool shouldDownloadFileFromServer = ( !localFile.Exists || ( remoteModifiedDateTime.PreciseToTheSecond() > localFile.LastWriteTimeUtc.PreciseToTheSecond() ) );
                    // A download happens when there is no local file, or when the remote time is
                    // later than the file's UTC write time after both are passed through
                    // PreciseToTheSecond. Otherwise the existing file is opened unchanged.
                    if ( shouldDownloadFileFromServer )
                    {
                        Task<BlobReadResponse> blobReadResponseTask = this.serverLogicConnector.GetAttachmentFileAsync( resolvedAttachment.Attachment.BrainId, resolvedAttachment.Id );
                        // The same delay task as the date check is reused, so the download gets no
                        // fresh half second: time already spent on the date check counts against
                        // it.
                        if ( ( blobReadResponseTask ) != ( await Task.WhenAny( blobReadResponseTask, notificationDelayTask ) ) )
                        {
                            // When the notification from the date check is still up, it is reused
                            // and only its message changes.
                            if ( notification == null )
                                notification = Notification.CreateSystemNotification( "", progressIndicator: NotificationProgressIndicator.Indeterminate );
                            notification.Message = Localization.GetText( "MobileAttachmentHelper.DownloadingLatestVersion" );
                            notificationManager.BroadcastNotification( notification );
                        }

                        BlobReadResponse blobReadResponse = await blobReadResponseTask;


                        // Failure...
                        if ( blobReadResponse.HasErrors() )
                        {
                            if ( notification != null )
                            {
                                notification.Duration = Notification.DurationType.NoDuration;
                                notificationManager.BroadcastNotification( notification );
                                notification = null;
                            }

                            // If the local file exists we can just use that
                            if ( localFile.Exists )
                            {
                                string action = await RaiseAlertForResultAsync(
                                                    Localization.GetText( "MobileAttachmentHelper.HeadsUp" ),
                                                    Localization.GetText( "MobileAttachmentHelper.ErrorDownloading" ),
                                                    openButtonText, Localization.GetText( "Button.Cancel" )
                                                );


                                if ( action == openButtonText )
                                {
                                    internalFileDelegate.Invoke( resolvedAttachment.LocalFilePath );
                                    return;
                                }
                            }
                            else
                            {
                                notificationManager.RaiseAlert(
                                    Localization.GetText( "MobileAttachmentHelper.HeadsUp" ),
                                    Localization.GetText( "MobileAttachmentHelper.CouldNotDownload" )
                                );
                            }
                            return;
                        }

                        // Create folder if it doesn't exists in case it was deleted
                        Directory.CreateDirectory( Path.GetDirectoryName( resolvedAttachment.LocalFilePath ) );

                        // The response stream is disposed at the end of this block, whether the
                        // copy succeeds or fails.
                        using ( blobReadResponse.Stream )
                        {
                            try
                            {
                                // File.Create overwrites any existing copy. The folder was
                                // recreated just above in case it had been removed.
                                using ( Stream destinationStream = File.Create( resolvedAttachment.LocalFilePath ) )
                                {
                                    await blobReadResponse.Stream.CopyToAsync( destinationStream );
                                }
                            }
                            catch
                            {
                                // A partial copy must not be kept, so the next open downloads again.
                                File.Delete( resolvedAttachment.LocalFilePath );
                                // Rethrowing sends the error to the outer catch, which logs it and
                                // shows the UnexpectedError alert.
                                throw;
                            }
                        }

                        // We remove the image first because this is an image
                        graphicsManager.ImageManager.RemoveImage( resolvedAttachment.LocalFilePath );
                        // Both image managers are told about the new contents for this path: the
                        // cached image is removed and a reload is forced.
                        IxlerioImageManager.Instance.ForceImageReload( resolvedAttachment.LocalFilePath );

                        // Stamping the remote time onto the file makes the next comparison find
                        // the two times equal, so an unchanged attachment is not downloaded again.
                        File.SetLastWriteTimeUtc( resolvedAttachment.LocalFilePath, remoteModifiedDateTime );
                    }

                }

                // Open the file!
                internalFileDelegate.Invoke( resolvedAttachment.LocalFilePath );
            }
            catch ( Exception e )
            {
                logger.Error( LogMessage.Create( $"Exception opening Attachment {resolvedAttachment.Id}: {e}" ) );

                // In case we got the notification up and we have an error, we must dismiss the notification
                if ( notification != null )
                {
                    notification.Duration = Notification.DurationType.NoDuration;
                    notificationManager.BroadcastNotification( notification );
                    notification = null;
                }

                // Regardless we will show an alert since most probably shit happened
                notificationManager.RaiseAlert(
                    Localization.GetText( "MobileAttachmentHelper.HeadsUp" ),
                    Localization.GetText( "MobileAttachmentHelper.UnexpectedError" ),
                    Localization.GetText( "Button.OK" )
                );
            }
            finally
            {
                // In case it was showing
                if ( notification != null )
                {
                    // This also covers the success path: a notification still showing after the
                    // file has been handed over is dismissed here.
                    notification.Duration = Notification.DurationType.NoDuration;
                    notificationManager.BroadcastNotification( notification );
                    notification = null;
                }
            }
        }



    }
}
