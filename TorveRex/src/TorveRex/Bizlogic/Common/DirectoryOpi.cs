/*
 * Static helpers for directories: an existence check that can create the directory, a forced
 * empty-and-recreate routine, attribute clearing, a recursive path listing and a recursive copy.
 * TruncateDirPath falls back to SetNotReadOnly when a delete throws. The loops and recursions all
 * walk the live file system, so results depend on what exists at the moment of the call.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace TorveRex.Bizlogic.Common
{
    public class DirectoryOpi
    {
        /// <summary>
        /// Returns true whenever the directory exists after the call, and false only when it is
        /// missing and isCreate is false.
        /// </summary>
        public static bool Exists(string TmpPath, bool isCreate = false)
        {
            if (Directory.Exists(TmpPath))
            {
                return true;
            }
            if (isCreate)
            {
                Directory.CreateDirectory(TmpPath);
                return true;
            }
            return false;
        }

        public static void TruncateDirPath(string Path, bool isCreate = false)
        {
            // Counts only the Delete calls that throw; after the eleventh exception the loop gives
            // up and leaves the directory in place.
            int tryCount = 0;
            while (Directory.Exists(Path))
            {
                try
                {
                    // The recursive delete removes files and subdirectories too; a read-only entry
                    // makes it throw, which is why attributes are reset in the catch.
                    Directory.Delete(Path, true);
                }
                catch
                {
                    try
                    {
                        SetNotReadOnly(Path);
                    }
                    catch
                    {

                    }
                    tryCount++;
                    if (tryCount > 10)
                    {
                        break;
                    }
                }
                // Every pass, whether or not the delete succeeded, waits 100 ms and pumps the UI
                // message queue so the window stays responsive while the removal completes.
                Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
            }

            // Only with isCreate does this loop run more than once, creating again until the
            // directory is visible; without it the path is left absent.
            while (!Directory.Exists(Path))
            {
                if (isCreate)
                {
                    Directory.CreateDirectory(Path);
                    Thread.Sleep(100);
                    System.Windows.Forms.Application.DoEvents();
                }
                else
                {
                    break;
                }
            }
        }

        public static void SetNotReadOnly(string dirPath)
        {

            // Both listings are recursive, but dirPath itself is not changed, only what lies
            // beneath it.
            string[] dirArr = System.IO.Directory.GetDirectories(dirPath, "*.*", System.IO.SearchOption.AllDirectories);
            string[] fileArr = System.IO.Directory.GetFiles(dirPath, "*.*", System.IO.SearchOption.AllDirectories);
            foreach (string item in dirArr)
            {
                // Assigning 0 below clears every attribute of each subdirectory, not just
                // ReadOnly.
                DirectoryInfo directory = new DirectoryInfo(item);
                //去除只读
                directory.Attributes = 0;
            }
            foreach (string item in fileArr)
            {
                //去除文件的只读属性
                System.IO.File.SetAttributes(item, System.IO.FileAttributes.Normal);
            }

        }


        /// <summary>
        /// Appends to the caller's list without clearing it, and a missing path leaves the list
        /// unchanged. Each directory's full path is added just before the paths inside it, so a
        /// root holding a.txt and sub\b.txt adds a.txt, sub and sub\b.txt.
        /// </summary>
        public static void GetListFiles(string fileName, ref List<string> fileLists)
        {
            FileSystemInfo fileInfo = new DirectoryInfo(fileName);
            if (!fileInfo.Exists)
            {
                return;
            }

            DirectoryInfo folder = fileInfo as DirectoryInfo;
            if (folder == null)
            {
                return;
            }

            FileSystemInfo[] fileInfos = folder.GetFileSystemInfos();

            for (int i = 0; i < fileInfos.Length; i++)
            {
                FileInfo file = fileInfos[i] as FileInfo;
                if (file != null)
                {
                    fileLists.Add(file.FullName);
                    continue;
                }
                fileLists.Add(fileInfos[i].FullName);
                GetListFiles(fileInfos[i].FullName, ref fileLists);
            }
        }

        /// <summary>
        /// Places srcdir inside dstdir under its own last name: Copy(@"C:\a\b", @"D:\x") creates
        /// D:\x\b and fills it, and each subfolder recurses with that new folder as its
        /// destination.
        /// </summary>
        public static void Copy(string srcdir, string dstdir, bool overwrite = true)
        {
            string destdir = Path.Combine(dstdir, Path.GetFileName(srcdir));
            if (!Directory.Exists(destdir))
            {
                Directory.CreateDirectory(destdir);
            }
            foreach (string file in Directory.GetFiles(srcdir))
            {
                // With overwrite false, File.Copy throws when a target file already exists, which
                // stops the rest of the copy.
                File.Copy(file, Path.Combine(destdir, Path.GetFileName(file)), overwrite);
            }
            foreach (string dir in Directory.GetDirectories(srcdir))
            {
                Copy(dir, destdir, overwrite);
            }
        }
    }
}
