using ICSharpCode.SharpZipLib.Core;

namespace ICSharpCode.SharpZipLib.Zip
{
	#region IDynamicDataSource Interface
	
	/// <summary>
	/// This interface is used to provide dynamic data for updating an archive.
	/// </summary>
	/// <remarks>This interface is used by the ZipUpdate class.</remarks>
	public interface IDynamicDataSource
	{
		/// <summary>
		/// Asses if a specific <see cref="ZipEntry"/> needs updating and if so provide the data.
		/// </summary>
		/// <param name="entry">The, non-directory, <see cref="ZipEntry">entry</see> to assess.</param>
		/// <param name="name">The name assigned to the entry.</param>
		/// <returns>A <see cref="System.IO.Stream"/> that should not be closed; a <see cref="System.IO.MemoryStream"/>
		/// is used especially for data retrieved using this method.</returns>
		/// <remarks>Entries that are directories are not passed to this interface.  
		/// The name of the entry is supplied to allow setting the name in cases where one isnt supplied.</remarks>
		System.IO.Stream GetSource(ZipEntry entry, string name);
	}
	#endregion
}
