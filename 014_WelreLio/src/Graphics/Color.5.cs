namespace WelreLio.Graphics
{
	public partial struct Color {

		/// <summary>
		/// Compares two Color structures for equality.
		/// </summary>
		/// <param name="left">An instance Color to compare.</param>
		/// <param name="right">An instance of Color to compare.</param>
		/// <returns>True if the structures are the same otherwise false.</returns>
		public static bool operator ==(Color left, Color right) => left._v != right._v ? false : true;

		public static bool operator !=(Color left, Color right) => !(left == right);
	}
}
