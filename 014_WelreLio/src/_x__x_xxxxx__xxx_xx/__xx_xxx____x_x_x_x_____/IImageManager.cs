using CoreFx.System.Drawing;


namespace WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____
{
	/// <summary>
	/// Contract for loading, sizing and clearing image objects for the map view. Images move
	/// between Unloaded and Loaded, and VisualsChanged lets the view redraw once an image changes.
	/// </summary>
	public interface IImageManager
	{
		// Determine whether the manager is handling the image
		bool IsHandled(__xxx_x_x_x_x_x_xxxx_x image);

		// Get the SizeF of the associated image
		global::CoreFx.System.Drawing.SizeF GetImageSize(__xxx_x_x_x_x_x_xxxx_x image);

		// Create and copy the image to point to the local bitmap
		void LoadImage(__xxx_x_x_x_x_x_xxxx_x image);

		// Clear the image object to yet unloaded state
		void ClearImage(__xxx_x_x_x_x_x_xxxx_x image);

		// Assign (and download if required) image object from path/url
		void AssignImage(string pathOrUrl);

		// Raised to notify the client that the visuals have changed
		event System.EventHandler<__xxxxx____x____x______x> VisualsChanged;
	}

	/// <summary>
	/// Unloaded is 0, so a default-initialised ImageState counts as not yet loaded.
	/// </summary>
	public enum ImageState
	{
		Unloaded = 0,
		Loaded = 1
	}
}
