using System;
using System.IO;

namespace ICSharpCode.SharpZipLib.Zip
{
	#region Enumerations

	/// <summary>
	/// The operation in progress reported by a <see cref="ZipTestResultHandler"/> during testing.
	/// </summary>
	public enum TestOperation
	{
		Initialising,
		EntryHeader,
		EntryData,
		EntryComplete,
		MiscellaneousTests,
		Complete,
	}

	/// <summary>
	/// The strategy to apply to testing.
	/// </summary>
	public enum TestStrategy
	{
		/// <summary>
		/// FindFirstError is 0, so it is the default strategy.
		/// </summary>
		FindFirstError,
		FindAllErrors,
	}

	/// <summary>
	/// The possible ways of applying updates to an archive.
	/// </summary>
	public enum FileUpdateMode
	{
		/// <summary>
		/// Safe is 0, so an unset FileUpdateMode means Safe.
		/// </summary>
		Safe,
		Direct,
	}
	#endregion

	/// <summary>
	/// Delegate invoked during testing if supplied indicating current progress and status.
	/// </summary>
	public delegate void ZipTestResultHandler(TestStatus status, string message);

	#region IStaticDataSource Interface
	/// <summary>
	/// Provides a static way to obtain a source of data for an entry.
	/// </summary>
	public interface IStaticDataSource
	{
		Stream GetSource();
	}
	#endregion

	#region IArchiveStorage Interface
	/// <summary>
	/// Defines facilities for data storage when updating an archive.
	/// </summary>
	public interface IArchiveStorage
	{
		/// <summary>
		/// This interface declares Dispose but does not inherit IDisposable, so a using statement
		/// cannot take an IArchiveStorage directly.
		/// </summary>
		FileUpdateMode UpdateMode { get; }

		Stream GetTemporaryOutput();

		Stream ConvertTemporaryToFinal();

		Stream MakeTemporaryCopy(Stream stream);

		Stream OpenForDirectUpdate(Stream stream);

		void Dispose();
	}
	#endregion
}
