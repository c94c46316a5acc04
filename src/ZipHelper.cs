/*
 * Extracts zip archives with SharpZipLib, either into memory or onto disk. The byte-array
 * overloads wrap the data in a MemoryStream and pass it to the Stream overloads, which do the
 * work; ExtractZipFile reads from a file path instead. Disk extraction skips directory entries and
 * any entry whose path resolves outside the target folder, as checked by IsInsideFolder.
 */
using UnityEngine;
using System;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

public class ZipHelper
{
	/// <summary>
	/// Extracts the zip file sharp.
	/// </summary>
	/// <param name="bytes">Bytes.</param>
	/// <param name="_outbytes">Outbyes.</param>
	public static void ExtractZipFileSharp (byte[] bytes, out byte[] _outbytes)
	{
		// Collects every entry's data into one stream, then copies it into a new array sized to
		// the stream length.
		MemoryStream ms = new MemoryStream ();

		ExtractZipFileSharp (bytes, ref ms);

		//把写好的数据 转到字节数组

		int outLength = (int)ms.Length;
		_outbytes = new byte[outLength];
		ms.Position = 0;
		ms.Read (_outbytes, 0, outLength);

		ms.Close ();

		ms.Dispose ();
		ms = null;
	}

	/// <summary>
	/// Extracts the zip file sharp.
	/// </summary>
	/// <param name="bytes">Bytes.</param>
	/// <param name="_outstream">Outstream.</param>
	public static void ExtractZipFileSharp(byte[] bytes, ref MemoryStream _outstream) {
		
		MemoryStream _instream = new MemoryStream(bytes);	

		ExtractZipFileSharp(_instream, ref _outstream);

		_instream.Close();
		_instream.Dispose();
		_instream = null;
	}

	/// <summary>
	/// Extracts the zip file sharp.
	/// </summary>
	/// <param name="_outstream">Out put stream call SharpZipLib .</param>
	public static void ExtractZipFileSharp(Stream _instream, ref MemoryStream _outstream){

		// Entries are not kept apart: the data of all files is appended one after another to
		// _outstream in archive order, starting at its current position, so two 10-byte entries
		// give 20 bytes.
		ZipInputStream s = new ZipInputStream (_instream);
	
		ZipEntry theEntry;

		while ((theEntry = s.GetNextEntry ()) != null) {
			int size = 4096;
			byte[] data = new byte[size];
			while (true) {
				// Read returns 0 at the end of the current entry, which ends this loop and moves
				// on to the next entry.
				size = s.Read (data, 0, data.Length);

				if (size > 0) {
					_outstream.Write (data, 0, size);
				} else {
					break;
				}
			}//end while 
		}
	}

	/// <summary>
	/// Extracts the zip file sharp.
	/// </summary>
	/// <param name="bytes">Bytes.</param>
	/// <param name="targetPath">Target path.</param>
	public static void ExtractZipFileSharp (byte[] bytes, string targetPath)
	{
		MemoryStream s = new MemoryStream (bytes);

		ExtractZipFileSharp(s, targetPath);

		s.Close ();
		s.Dispose ();
		s = null;
	}

	public static void ExtractZipFileSharp (Stream _stream, string targetPath)
	{
		if (!Directory.Exists (targetPath)) {
			Directory.CreateDirectory (targetPath);
		}

		//使用指定数据流初始化Zip流类
		ZipInputStream s = new ZipInputStream (_stream);
		
		ZipEntry theEntry;

		while ((theEntry = s.GetNextEntry ()) != null) {
			if (theEntry.IsDirectory) {
				continue;
			}//end if  


			//构建成新的解析后的文件
			string directoryName = Path.Combine (targetPath, Path.GetDirectoryName (theEntry.Name));

			string fileName = Path.Combine (directoryName, Path.GetFileName (theEntry.Name));
			// An entry named ../x.txt resolves beside targetPath rather than inside it, so it is
			// skipped.
			if (!IsInsideFolder (targetPath, fileName)) {
				continue;
			}
			//创建目录
			if (!Directory.Exists (directoryName)) {
				Directory.CreateDirectory (directoryName);
			}

			//写文件
			if (!string.IsNullOrEmpty (fileName)) {
				// File.Create truncates an existing file, so repeated extraction overwrites
				// earlier output.
				using (FileStream streamWriter = File.Create (fileName)) {
					int size = 4096;
					byte[] data = new byte[size];
					while (true) {
						size = s.Read (data, 0, data.Length);

						if (size > 0)
							streamWriter.Write (data, 0, size);
						else
							break;
					}//end while 
				}
			}//end if  is 不等于空的
		}//end while
	}//end method 

	//解压zip文件
	public static void ExtractZipFile(string sourceFile, string targetPath)
	{
		if (!File.Exists (sourceFile)) 
		{
			// Throws FileNotFoundException when the archive is missing; the target folder is
			// created if needed.
			throw new FileNotFoundException (string.Format("no file {0}!!!", sourceFile));
		}
		
		if (!Directory.Exists (targetPath)) {
			Directory.CreateDirectory (targetPath);
		}
		
		// The using block disposes the zip stream when extraction ends or throws.
		using (ZipInputStream s = new ZipInputStream (File.OpenRead(sourceFile)))
		{
			ZipEntry theEntry;
			
			while ((theEntry = s.GetNextEntry()) != null) 
			{
				if (theEntry.IsDirectory)
				{
					continue;
				} //end if  
				
				
				//构建成新的解析后的文件

				string directoryName = Path.Combine(targetPath, Path.GetDirectoryName(theEntry.Name));

				string fileName = Path.Combine(directoryName, Path.GetFileName(theEntry.Name));
				if (!IsInsideFolder(targetPath, fileName))
				{
					continue;
				}
				//创建目录
				if (!Directory.Exists(directoryName))
				{
					Directory.CreateDirectory(directoryName);
				}

				if (File.Exists(fileName))
				{
					File.Delete(fileName);
				}

				//写文件
				if (!string.IsNullOrEmpty(fileName))
				{
					using (FileStream streamWriter = File.Create (fileName))
					{
						//读取内容
						int size = 4096;
						byte[] data = new byte[size];
						while (true)
						{
							size = s.Read(data, 0, data.Length);
							
							if (size > 0)
								streamWriter.Write(data, 0, size);
							else
								break;
						} //end while 
					}
				}//end if  is 不等于空的
			}//end while
		}//end using  
	}//end  解压文件  ExtractZipFile

	private static bool IsInsideFolder(string baseDir, string path)
	{
		// Appending a separator to the resolved root stops a sibling such as /data/out2 from
		// matching /data/out. The comparison is ordinal, so differences in letter case count.
		string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
	}
}
