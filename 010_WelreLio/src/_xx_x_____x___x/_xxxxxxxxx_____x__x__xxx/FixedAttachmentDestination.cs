/*
 * Provides two attachment destinations. The first holds a thought id fixed at construction and
 * needs no resolving. The second finds its thought on the first Resolve call: it queries the
 * application by the requested id, or for all thoughts when that id is empty, and takes the Id of
 * the first thought returned. After that it reports success without querying again.
 */
using System;
using System.Linq;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______;

#pragma warning disable 1591

namespace WelreLio._xx_x_____x___x._xxxxxxxxx_____x__x__xxx
{
	public sealed class FixedAttachmentDestination : IAttachmentDestination
	{
		public Guid ThoughtId { get;  private set; }

		public IxlerioNotesAttachmentsLoadingModes LoadingMode { get; private set; }

		public bool NeedsResolving => false;

		public Guid RequestedThoughtId => Guid.Empty;

		public FixedAttachmentDestination(Guid thoughtId, IxlerioNotesAttachmentsLoadingModes loadingMode)
		{
			this.ThoughtId = thoughtId;
			this.LoadingMode = loadingMode;
		}

		/// <summary>
		/// There is nothing to look up, so this always reports success.
		/// </summary>
		public bool Resolve(IIxlerioApplication application, string brainId, bool useCache)
		{
			return true;
		}
	}

	public sealed class ResolvedAttachmentDestination : IAttachmentDestination
	{
		private readonly Guid requestedThoughtId;
		/// <summary>
		/// This is set before the lookup runs, so each instance queries the application at most
		/// once, whatever the outcome.
		/// </summary>
		private bool resolved = false;

		public Guid ThoughtId { get; private set; }
		public IxlerioNotesAttachmentsLoadingModes LoadingMode => IxlerioNotesAttachmentsLoadingModes.CachedOrEmbedded;

		public bool NeedsResolving => true;

		public Guid RequestedThoughtId => requestedThoughtId;

		public ResolvedAttachmentDestination(Guid requestedThoughtId)
		{
			this.requestedThoughtId = requestedThoughtId;
		}

		public bool Resolve(IIxlerioApplication application, string brainId, bool useCache)
		{
			if (this.resolved)
			{
				return true;
			}

			this.resolved = true;

			// An empty requested id switches the request from by-id to all thoughts, and useCache
			// is passed through unchanged.
			ThoughtsRequestResult result = application.GetThoughts(this.requestedThoughtId, (this.requestedThoughtId != Guid.Empty) ? IxlerioNotesRequestModeFlags.RequestById : IxlerioNotesRequestModeFlags.RequestAll, brainId, IxlerioDataRequestFlags.DataOnly, null, false, false, useCache);
			if (result.Succeeded())
			{
				// Only the first returned thought is used.
				this.ThoughtId = result.Thoughts.First().Id;
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
