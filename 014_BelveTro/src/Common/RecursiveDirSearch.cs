/*
 * Collects the full paths of files matching a mask under a starting directory, breadth first,
 * using _directories as a queue; with flat set, only the starting directory is searched.
 */
using System;
using System.Collections;
using System.IO;

namespace BelveTro.Common
{
	public class RecursiveDirSearch
	{
		private ArrayList _files;
		private ArrayList _directories;
		private string _FileMask;
		private bool _flat;

		public RecursiveDirSearch(string StartingDirectory, string FileMask, bool flat)
		{
			_files = new ArrayList();
			_directories = new ArrayList();
			_directories.Add(StartingDirectory);
			_FileMask = FileMask;
			_flat = flat;
		}

		public ArrayList GetFiles()
		{
			// One-shot guard: after a run the queue is empty, so a second call throws instead of
			// returning the same list again.
			if (_files.Count != 0 || _directories.Count != 1)
			{
				throw (new Exception("Get files should be called only once after constructing an object"));
			}

			if (!Directory.Exists((string)_directories[0]))
                {
                    throw(new Exception("The directory doesn't exist"));
                }

            while (_directories.Count != 0)
            {
                string dir = (string)_directories[0];
                _directories.RemoveAt(0);

                DirectoryInfo parentDir = new DirectoryInfo(dir);

                // Subdirectories are queued before this directory's files are added, and they are
                // visited later in queue order.
                if (!_flat)
                {
                    DirectoryInfo[] dirs = parentDir.GetDirectories();
                    for (int i = 0; i < dirs.Length; i++)
                    {
                        _directories.Add(dirs[i].FullName);
                    }
                }

                // The mask is passed to DirectoryInfo.GetFiles and follows its wildcard rules,
                // such as *.txt.
                FileInfo[] files = parentDir.GetFiles(_FileMask);
                for (int i = 0; i < files.Length; i++)
                {
                    _files.Add(files[i].FullName);
                }
            }

			return _files;
		}

	}
}
