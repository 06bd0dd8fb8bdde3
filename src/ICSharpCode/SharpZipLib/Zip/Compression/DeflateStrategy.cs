namespace ICSharpCode.SharpZipLib.Zip.Compression
{
	/// <summary>
	/// Strategies for deflater.
	/// </summary>
	public enum DeflateStrategy
	{
		/// <summary>
		/// Default is 0, so an unset strategy selects it.
		/// </summary>
		Default = 0,

		Filtered = 1,

		HuffmanOnly = 2
	}
}
