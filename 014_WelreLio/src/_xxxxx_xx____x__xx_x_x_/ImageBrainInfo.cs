using System;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public class ImageBrainInfo
    {
		/// <summary>
        /// The ImageId
        /// </summary>
        public Guid ImageId { get; }

        /// <summary>
        /// The BrainId
        /// </summary>
        public Guid BrainId { get; }

        /// <summary>
        /// Whether the BrainId was changed, in which case the device was resynced to the new remote with a different brainId for that image
        /// </summary>
        public bool BrainIdChanged { get; }
        
        public ImageBrainInfo(Guid imageId, Guid brainId, bool brainIdChanged = false)
        {
            ImageId = imageId;

            BrainId = brainId;

            BrainIdChanged = brainIdChanged;
        }
    }
}
