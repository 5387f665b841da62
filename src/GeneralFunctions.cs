using System;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace General
{
	/// <summary>
	/// File and text helpers that Form1's Go buttons and result list call for each file.
	/// </summary>
	public class GeneralFunctions
	{
		public static string GetStringFromFile(string path,Encoding encoding)
		{
			return File.ReadAllText(path,encoding);
		}

		public static void WriteStringToFile(string path,string text,Encoding encoding)
		{
			File.WriteAllText(path,text,encoding);
		}

		/// <summary>
		/// Drops each line that holds one of the bits. Lines keep their own line breaks, so the
		/// text comes back unchanged when no line matched. An empty bit matches nothing.
		/// </summary>
		public static string RemoveAllLinesContaining(bool caseSensitive,string text,string[] bits)
		{
			StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			StringBuilder result = new StringBuilder();
			int start = 0;
			while(start < text.Length)
			{
				int end = text.IndexOf('\n',start);
				end = (end == -1) ? text.Length : end + 1;
				string line = text.Substring(start,end - start);
				bool found = false;
				foreach(string bit in bits)
					if(bit.Length > 0 && line.TrimEnd('\r','\n').IndexOf(bit,comparison) != -1)
						found = true;
				if(!found)
					result.Append(line);
				start = end;
			}
			return result.ToString();
		}

		/// <summary>
		/// Replaces every occurrence of find, taken as plain text. An empty find changes nothing.
		/// </summary>
		public static string Replace(string text,string find,string replaceWith,bool caseSensitive)
		{
			if(find.Length == 0)
				return text;
			if(caseSensitive)
				return text.Replace(find,replaceWith);
			StringBuilder result = new StringBuilder();
			int start = 0;
			int index;
			while((index = text.IndexOf(find,start,StringComparison.OrdinalIgnoreCase)) != -1)
			{
				result.Append(text,start,index - start).Append(replaceWith);
				start = index + find.Length;
			}
			return result.Append(text,start,text.Length - start).ToString();
		}

		/// <summary>
		/// Starts Notepad with the file. Process.Start throws when Notepad cannot be started.
		/// </summary>
		public static void OpenFileInNotePad(string file)
		{
			Process.Start("notepad","\"" + file + "\"");
		}
	}
}
