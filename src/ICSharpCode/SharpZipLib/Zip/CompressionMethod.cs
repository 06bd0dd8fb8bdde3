using ICSharpCode.SharpZipLib.Core;

namespace ICSharpCode.SharpZipLib.Zip
{
	#region Enumerations

	/// <summary>
	/// Identifies the compression method applied to an entry.
	/// </summary>
	/// <seealso cref="ZipOutputStream.SetLevel(int)"/>
	public enum CompressionMethod 
	{
		/// <summary>
		/// A direct copy of the file contents is held in the archive.
		/// </summary>
		Stored   = 0,
		/// <summary>
		/// Common Zip compression method using a sliding dictionary 
		/// of up to 32KB and secondary compression from Huffman/Shannon-Fano trees.
		/// </summary>
		Deflated = 8,

		/// <summary>
		/// An extension to deflate with a 64KB window.
		/// </summary>
		Deflate64 = 9,

		/// <summary>
		/// BZip2 algorithm.
		/// </summary>
		BZip2 = 11,

		/// <summary>
		/// WinZip special for AES encryption.
		/// </summary>
		WinZipAES = 99,
	}	
	#endregion
}
