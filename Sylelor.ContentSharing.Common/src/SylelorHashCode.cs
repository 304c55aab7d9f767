/*
 * Produces 16-character lowercase hex codes with SHA-1, from a file's bytes or from the UTF-8
 * bytes of a lowercased path. Each code keeps the first 8 of the 20 digest bytes. An IOException
 * gives "".
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;


namespace Sylelor.ContentSharing.Common
{
	public class SylelorHashCode
	{
		
		public SylelorHashCode()
		{
		}
		// Hash an input file
		public static string GetFileHashCode(string fileName)
		{
			string hashvalue = "";
			FileStream inFile =null;
			try
			{
				inFile = SylelorHashCode.GetFile(fileName);
				// SHA1Hash rewinds the stream after hashing, and the finally block closes it even
				// if hashing throws.
				byte [] hash = SylelorHashCode.SHA1Hash(inFile);
				hashvalue = SylelorHashCode.ToHex(hash).ToLower();
				hashvalue = hashvalue.Substring(0,16);
				return hashvalue;
			}
			catch (IOException e)
			{
				// A missing or locked file raises IOException and gives ""; other exceptions, such
				// as denied access, reach the caller.
				return hashvalue;
			}
			finally
			{
				if(inFile!=null)
				{
					inFile.Close();
					inFile.Dispose();
				}
			}
		}

		public static string GetDirectoryHashCode(string fileName)
		{
			string hashvalue = "";
			try
			{
				// Lowercasing first makes "C:\Docs" and "c:\docs" yield the same code.
				byte [] hash = SylelorHashCode.SHA1Hash(fileName.ToLower());
				hashvalue = SylelorHashCode.ToHex(hash).ToLower();
				hashvalue = hashvalue.Substring(0,16);
				return hashvalue;
			}
			catch (IOException e)
			{
				return hashvalue;
			}
		}
		private static FileStream  GetFile(string filename)
		{
			try
			{
				FileStream inFile = new FileStream(filename, System.IO.FileMode.Open, 
					System.IO.FileAccess.Read, System.IO.FileShare.Read);				
				return inFile;
			}
			catch (IOException e)
			{
				throw e;
			}
		}

		// Hash an input stream
		private static byte [] SHA1Hash(FileStream inFile)
		{
			SHA1 sha1CSP  = new SHA1CryptoServiceProvider();
			byte [] result = sha1CSP.ComputeHash(inFile);
			inFile.Seek(0, SeekOrigin.Begin);
			return result;
		}
		private static byte [] SHA1Hash(string inFileName)
		{
			
			SHA1 sha1CSP = new SHA1CryptoServiceProvider();
			byte [] source = Encoding.UTF8.GetBytes(inFileName);
			byte [] result = sha1CSP.ComputeHash(source);
			return result;
		}
		// Convert byte array to string
		private static string ToHex(byte [] bytes)
		{
			string hv="";
			foreach (byte b in bytes)
			{
				// Each byte becomes two uppercase hex digits, for example 10 becomes "0A".
				hv=hv+b.ToString("X2");
			}
			return hv;
		}
	}
}
