/*
 * File helpers: an existence check, a replacing move, a retrying delete, SHA-1 hashing and a
 * free-name finder are static. Copy is an instance method, reached through the Instance singleton,
 * because it raises OnProgressChanged. Move and Copy both call Delete to clear a destination
 * first. Copy hands small files to File.Copy and streams large ones in chunks, reporting the
 * percentage done to any subscriber and a final 100 when it ends.
 */
using System;
using System.Web;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Threading;
using static TorveRex.Bizlogic.Golobal;

namespace TorveRex.Bizlogic.Common
{
    public class FileOpi
    {
        private static FileOpi m_instance;
        public delegate void ProgressChangeDelegate(string message, decimal CurrentVal);
        public event ProgressChangeDelegate OnProgressChanged;

        /// <summary>
        /// Created on first access and then reused, so the object and any handlers attached to its
        /// event are shared by every later caller.
        /// </summary>
        public static FileOpi Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new FileOpi();
                }
                return FileOpi.m_instance;
            }
        }


        /// <summary>
        /// Null or empty paths return false without reaching File.Exists; a directory path also
        /// gives false.
        /// </summary>
        public static bool Exists(string TmpPath)
        {
            if (string.IsNullOrEmpty(TmpPath))
            {
                return false;
            }
            if (File.Exists(TmpPath))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false without touching anything when the source is missing; an existing
        /// destination is removed first, because File.Move refuses to overwrite.
        /// </summary>
        public static bool Move(string sourceFileName, string destFileName)
        {
            if (!File.Exists(sourceFileName))
            {
                return false;
            }
            if (File.Exists(destFileName))
            {
                FileOpi.Delete(destFileName);
            }
            File.Move(sourceFileName, destFileName);
            return true;
        }

        public static void Delete(string TmpPath)
        {
            if (File.Exists(TmpPath))
            {
                int tryCount = 0;
                // The post-increment allows exactly three attempts, with tryCount at 1, 2 and 3
                // inside the loop.
                while (tryCount++ < 3)
                {
                    try
                    {
                        File.Delete(TmpPath);//文件位置为相对路径
                    }
                    catch (Exception ex)
                    {
						Thread.Sleep(100);
                        try
                        {
                            // After a failure, clearing ReadOnly gives the next attempt a chance
                            // to succeed; errors while reading or setting attributes are ignored.
                            if ((File.GetAttributes(TmpPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                //去除只读
                                File.SetAttributes(TmpPath, FileAttributes.Normal);
                            }
                        }
                        catch (Exception)
                        {

                        }
                        
                        // On the third failure the last exception goes to the caller instead of
                        // the method returning silently.
                        if (tryCount == 3)
                        {
                            throw ex;
                        }
                        continue;
                    }
                    // Reached only when File.Delete did not throw.
                    break;
                }
            }
        }

        public bool Copy(string sourceFileName, string destFileName, bool overwrite = false)
        {
            FileInfo fi = new FileInfo(sourceFileName);
            // The threshold is 200 × 1024 × 1024 = 209,715,200 bytes. Files up to that size go
            // straight to File.Copy, raise no progress events, and let its exceptions reach the
            // caller. FileInfo.Length throws if the source does not exist.
            if (fi.Length <= 200 * 1024 * 1024)
            {
                File.Copy(sourceFileName, destFileName, overwrite);
                return true;
            }
            if (overwrite)
            {
                // Clearing the target is needed because the output stream opens with CreateNew.
                // With overwrite false, an existing target makes that open fail, and the failure
                // is caught, logged and returned as false.
                FileOpi.Delete(destFileName);
            }
            try
            {
                // Chunks are 10 × 1024 × 1024 = 10,485,760 bytes, so a 300 MB file is copied in 30
                // reads.
                byte[] buffer = new byte[10 * 1024 * 1024];
                using (FileStream inputStream = new FileStream(sourceFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (FileStream outputStream = new FileStream(destFileName, FileMode.CreateNew, FileAccess.Write))
                    {
                        // 写入数据
                        long HasWrite = 0;
                        int readCount = 0;
                        while ((readCount = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            HasWrite += readCount;
                            // The percentage uses bytes read so far. For a 300 MB file the first
                            // chunk reports about 3.33 and the last reports 100.
                            decimal ProgressPercent = (decimal)((double)HasWrite * 100 / fi.Length);
                            outputStream.Write(buffer, 0, readCount);
                            if (OnProgressChanged != null)
                            {
                                OnProgressChanged("文件保存中...", ProgressPercent);
                            }
                        }
                        outputStream.Close();
                    }
                    inputStream.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("复制文件失败：", ex);
                return false;
            }
            finally
            {
                // Runs on success and on failure alike, so listeners always receive an empty
                // message with 100 to close their progress display.
                if (OnProgressChanged != null)
                {
                    OnProgressChanged("", 100);
                }
            }
        }

        /// <summary>
        /// Returns the SHA-1 digest as 40 upper-case hex characters, with BitConverter's dashes
        /// removed. FileShare.ReadWrite allows reading a file that other handles hold open for
        /// writing.
        /// </summary>
        public static string HashFile(string strFileName)
        {
            string strResult = "";
            FileStream myFileStream = null;
            try
            {

                myFileStream = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();

                byte[] result = sha1.ComputeHash(myFileStream);

                strResult = System.BitConverter.ToString(result);
                strResult = strResult.Replace("-", "");
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception that carries the message and file
                // name; the original exception object is not attached.
                throw new Exception("SHA1Hash错误,错误信息:" + ex.Message + ",文件名:" + strFileName);
            }
            finally
            {
                if (myFileStream != null)
                {
                    myFileStream.Close();
                }
            }
            return strResult;
        }

        //如果存在重名的文件，判断返回可用的文件名
        public static string GetAvailableFileName(string AbsoluteFullFileName)
        {
            // The base name is the file name without its last extension; a name whose only dot is
            // its first character keeps the whole name.
            FileInfo MyFile = new FileInfo(AbsoluteFullFileName);

            string TmpFileName = MyFile.Name;
            if (MyFile.Name.LastIndexOf('.') > 0)
            {
                TmpFileName = MyFile.Name.Substring(0, MyFile.Name.LastIndexOf('.'));
            }
            //自动截取文件名大于50个字符的文件
            if (TmpFileName.Length > 50)
            {
                // A base name over 50 characters is cut to its first 50, and the existence check
                // below then applies to that shortened path.
                TmpFileName = TmpFileName.Substring(0, 50);
                AbsoluteFullFileName = Path.Combine(MyFile.DirectoryName, TmpFileName + MyFile.Extension);
                MyFile = new FileInfo(AbsoluteFullFileName);
            }

            if (MyFile.Exists == false)
            {
                return AbsoluteFullFileName;
            }

            // Numbers start at 1 and climb until a free name is found: if report.docx and
            // report(1).docx exist, the result is report(2).docx.
            int FilesIndex = 0;
            string RenameFile;
            do
            {
                FilesIndex++;
                RenameFile = Path.Combine(MyFile.DirectoryName, TmpFileName + "(" + FilesIndex + ")" + MyFile.Extension);
            }
            while (File.Exists(RenameFile));
            return RenameFile;
        }

    }
}
