namespace ICSharpCode.SharpZipLib.Core
{
	#region Delegates

	public delegate void ProcessDirectoryHandler(object sender, DirectoryEventArgs e);

	/// <summary>
	/// ProcessFileHandler and CompletedFileHandler share one signature but are separate delegate
	/// types. The same holds for the two failure handlers below.
	/// </summary>
	public delegate void ProcessFileHandler(object sender, ScanEventArgs e);

	public delegate void ProgressHandler(object sender, ProgressEventArgs e);

	public delegate void CompletedFileHandler(object sender, ScanEventArgs e);

	public delegate void DirectoryFailureHandler(object sender, ScanFailureEventArgs e);

	public delegate void FileFailureHandler(object sender, ScanFailureEventArgs e);
	#endregion

	/// <summary>
	/// Transforms file and directory names.
	/// </summary>
	public interface INameTransform
	{
		string TransformFile(string name);

		string TransformDirectory(string name);
	}

	/// <summary>
	/// Filters names.
	/// </summary>
	public interface IScanFilter
	{
		bool IsMatch(string name);
	}
}

namespace ICSharpCode.SharpZipLib.Zip
{
	#region Enumerations
	/// <summary>
	/// Determines how entries are tested to see if they should use Zip64 extensions or not.
	/// </summary>
	public enum UseZip64
	{
		/// <summary>
		/// Off is 0, On 1 and Dynamic 2 by declaration order.
		/// </summary>
		Off,
		On,
		Dynamic
	}
	#endregion
}
