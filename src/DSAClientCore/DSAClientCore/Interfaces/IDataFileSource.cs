/*
 * Contract for listing data file names and opening one as a stream.
 */
using System.Collections.Generic;
using System.IO;

namespace DSAClientCore.Interfaces
{
	public interface IDataFileSource
	{
		List<string> GetFileNames();
		Stream GetFile(string filename);
	}
}
