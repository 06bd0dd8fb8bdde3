namespace ICSharpCode.SharpZipLib.Zip {
	#region Tagged Data
	
	/// <summary>
	/// A factory that creates <see cref="ITaggedData">tagged data</see> instances.
	/// </summary>
	interface ITaggedDataFactory
	{
		/// <summary>
		/// Get the data for a specific tag.
		/// </summary>
		/// <param name="tag">The tag to search for.</param>
		/// <param name="data">The data to search.</param>
		/// <param name="offset">The offset to begin extracting data from.</param>
		/// <param name="count">The number of bytes to extract.</param>
		ITaggedData Create(short tag, byte[] data, int offset, int count);
	}
	#endregion
}
