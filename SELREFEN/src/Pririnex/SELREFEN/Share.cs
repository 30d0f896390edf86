/*
 * Static string helpers for validating and converting numeric and date text, splitting delimited
 * text, reading comma-separated key=value lists and space-separated RGB triples, reading a string
 * value from the current user's registry hive, and classifying the running Windows version. None
 * of them share state. GetParams builds on GetTokenCount and GetToken, GetRgbFromRegText combines
 * GetToken with IsValidNumeric, and the ConvNumeric overloads all route through the two-argument
 * one.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Collections.Specialized;

namespace Pririnex.SELREFEN
{
	// Application Common Static Features
	public class Share
	{
		// OS type
		public enum OSVer {
			Win98,
			WinMe,
			WinNT,
			Win2000,
			WinXP
		}
		public struct OSVersionInfo {
			public int OSVersionInfoSize;
			public int MajorVersion;
			public int MinorVersion;
			public int BuildNumber;
			public int PlatformId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
			public string versionString;
		}
		[DllImport("kernel32", EntryPoint="GetVersionEx")]
		private static extern bool GetVersionEx(ref OSVersionInfo osvi);

		// Registry
		[DllImport("advapi32", EntryPoint="RegOpenKey")]
		private static extern int RegOpenKey(int hKey,string lpSubKey,int ulOptions,int samDesired,ref int phkResult);
		[DllImport("advapi32", EntryPoint="RegQueryValueEx")]
		private static extern int RegQueryValueEx(int hKey,string lpValueName,int lpReserved,int lpType,ref byte[] lpData,int lpcbData);

		/// <summary>
		/// Takes the text after the last dot, upper-cased, so "x.txt" gives "TXT". It returns null
		/// when there is no dot, or when the dot belongs to a folder name before the last
		/// backslash, as in "C:\a.b\file".
		/// </summary>
		public static string GetFileExtention(string filename)
		{
			// '.' Check
			int dotPos = filename.LastIndexOf(".");
			if(dotPos == -1) return null;
			
			// '\' Check
			int yenPos = filename.LastIndexOf(@"\");
			if(yenPos > dotPos) return null;

			return filename.Substring(dotPos + 1, filename.Length - dotPos - 1).ToUpper();
		}

		/// <summary>
		/// Bounds are inclusive. Parse failures such as bad format, overflow or null are caught and
		/// reported as false, just like out-of-range values.
		/// </summary>
		public static bool IsValidNumeric(string data, int iMin, int iMax)
		{
			try{
				int pdata = int.Parse(data);
				return pdata >= iMin && pdata <= iMax;
			}catch(SystemException e){e.ToString();}
			return false;
		}
		public static bool IsValidNumeric(string data, decimal min, decimal max)
		{
			try{
				decimal pdata = decimal.Parse(data);
				return pdata >= min && pdata <= max;
			}catch(SystemException e){e.ToString();}
			return false;
		}
		public static bool IsValidDate(string data)
		{
			try{
				System.DateTime.Parse(data);
				return true;
			}catch(SystemException e){e.ToString();}
			return false;
		}
		/// <summary>
		/// An out-of-range result falls back to the default, so "300" with range 0..255 and default
		/// 10 gives 10. The default itself is not range-checked.
		/// </summary>
		public static int  ConvNumeric(string data, int iMin, int iMax, int iDefault)
		{
			int i = ConvNumeric(data, iDefault);
			if(i < iMin || i > iMax) i = iDefault;
			return i;
		}
		public static int  ConvNumeric(string data, int iDefault)
		{
			try{
				return int.Parse(data);
			}catch(SystemException e){e.ToString();}
			return iDefault;
		}
		public static int  ConvNumeric(string data)
		{
			return ConvNumeric(data, 0);
		}
		public static string ConvDateString(string data)
		{
			if(IsValidDate(data)) return data;
			return "";
		}
		public static string BoolToNumeric(bool b)
		{
			return b ? "1" : "0";
		}

		public static string PrepareBuffer(int len)
		{
			// Produces len characters: len-1 spaces and a trailing NUL. A len below 1 makes the
			// string constructor throw.
			return new string(' ', len - 1) + "\0";
		}

		public static string GetResultFromBuffer(string text)
		{
			return text.Replace("\0", " ").Trim();
		}

		internal static string ToStr(string text)
		{
			if(text == null) return "";
			return text;
		}

		// Registry Read
		internal static string GetFromReg(string subKey, string key)
		{
			// Open
			RegistryKey rk;
			rk = Registry.CurrentUser.OpenSubKey(subKey, false);
			if(rk == null) return "";

			// Get
			string ret = (string)rk.GetValue(key);

			// Close
			rk.Close();

			return ret;
		}

		/// <summary>
		/// Appending one delimiter terminates the last token, and starting beforePos at minus the
		/// delimiter length makes the first token begin at 0. For "a,b,c" and index 1, the first
		/// hit is at 1, and the next at 3 returns Substring(2,1), giving "b". An index past the end
		/// gives "".
		/// </summary>
		public static string GetToken(string text, int index, string delimiter)
		{
			int hitPos;
			int beforePos = -delimiter.Length;
			int d_len = delimiter.Length;
			int pos = 0;
			int counter = 0;
			string text2 = text + delimiter;
			
			while((hitPos = text2.IndexOf(delimiter, pos)) >= 0){
				if(counter >= index) return text2.Substring(beforePos + d_len, hitPos - beforePos - d_len);
				counter ++;
				pos = hitPos + d_len;
				beforePos = hitPos;
			}
			return "";
		}
		public static string GetToken(string text, int index)
		{
			return GetToken(text, index, ",");
		}

		/// <summary>
		/// Counts delimiter occurrences plus one, matching GetToken, so "" counts 1 and "a,b"
		/// counts 2.
		/// </summary>
		public static int GetTokenCount(string text, string delimiter)
		{
			int count = 0, pos = 0;
			while(true){
				int p = text.IndexOf(delimiter, pos);
				if(p < 0) break;
				pos = p + delimiter.Length;
				count ++;
			}
			return count + 1;
		}

		public static NameValueCollection GetParams(string paramText)
		{
			NameValueCollection ret = new NameValueCollection();
			int count = GetTokenCount(paramText, ",");
			for(int i = 0; i < count; i ++){
				string s = GetToken(paramText, i, ",");
				string key = GetToken(s, 0, "=");
				string val = GetToken(s, 1, "=");
				// A repeated key is overwritten only while its stored value is empty, so the first
				// non-empty value wins. A pair without "=" stores "", and "k=x=y" keeps only "x".
				if(ret.Get(key) == null || ret.Get(key) == "") ret.Set(key, val);
			}
			return ret;
		}
		public static bool GetRgbFromRegText(ref int r, ref int g, ref int b, string regText)
		{
			// Expects text like "255 128 0". It stops with false at the first component outside
			// 0..255 or unparsable, leaving any earlier components already written.
			string dat = GetToken(regText, 0, " ");
			if(IsValidNumeric(dat, 0, 255)) r = int.Parse(dat);
			else return false;
			dat = GetToken(regText, 1, " ");
			if(IsValidNumeric(dat, 0, 255)) g = int.Parse(dat);
			else return false;
			dat = GetToken(regText, 2, " ");
			if(IsValidNumeric(dat, 0, 255)) b = int.Parse(dat);
			else return false;
			return true;
		}
		public static OSVer GetOSVer()
		{
			System.OperatingSystem os = System.Environment.OSVersion;
			switch(os.Platform){
				// NT 4 maps to WinNT, NT 5.0 to Win2000 and other 5.x to WinXP. NT below 4 breaks
				// out to the final WinMe.
				case System.PlatformID.Win32NT:
					switch(os.Version.Major){
						case 4: return OSVer.WinNT;
						case 5:
							if(os.Version.Minor == 0) return OSVer.Win2000;
							return OSVer.WinXP;
					}
					// Later NT versions (6.0 and up) are taken as the newest one known here.
					if(os.Version.Major > 5) return OSVer.WinXP;
					break;
				case System.PlatformID.Win32Windows:
					// On the Win9x platform, minor version 10 is Win98, and every other version is
					// WinMe.
					if((os.Version.Major >= 4) && os.Version.Minor == 10) return OSVer.Win98;
					return OSVer.WinMe;
			}
			return OSVer.WinMe;
		}
	}
}
