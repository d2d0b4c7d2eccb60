// Stand-in for I2 Localization (I2.Loc): terms from the Resources TextAsset "I2Languages" (CSV: Key, then one "Name [code]" column per language).
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static List<string> header;
		static Dictionary<string, string> terms;

		static void Load()
		{
			if (terms != null) return;
			terms = new Dictionary<string, string>();
			TextAsset ta = Resources.Load<TextAsset>("I2Languages");
			List<List<string>> rows = Parse(ta == null ? "" : ta.text);
			header = rows.Count > 0 ? rows[0] : new List<string>();
			for (int i = 1; i < rows.Count; i++)
				if (rows[i].Count > 1 && rows[i][1] != "") terms[rows[i][0]] = rows[i][1];
		}

		// Rows of fields, one a line, split by the CSVFile stand-in's parser; blank lines left out.
		static List<List<string>> Parse(string text)
		{
			var rows = new List<List<string>>();
			foreach (string line in text.Split('\n'))
				if (line.Trim().Length > 0) rows.Add(new List<string>(CSVFile.LineParser.Split(line.TrimEnd('\r'))));
			return rows;
		}

		static string Code(string column)
		{
			int a = column.LastIndexOf('['), b = column.LastIndexOf(']');
			return a >= 0 && b > a ? column.Substring(a + 1, b - a - 1) : "";
		}

		public static string GetTermTranslation(string term)
		{
			Load();
			string s;
			return term != null && terms.TryGetValue(term, out s) ? s : term;
		}

		public static string CurrentLanguageCode
		{
			get { Load(); return header.Count > 1 ? Code(header[1]) : ""; }
		}

		public static string GetLanguageCode(string languageName)
		{
			Load();
			for (int i = 1; i < header.Count; i++)
			{
				int a = header[i].LastIndexOf('[');
				if ((a >= 0 ? header[i].Substring(0, a) : header[i]).Trim() == languageName) return Code(header[i]);
			}
			return "";
		}
	}
}

namespace I2.Loc.SimpleJSON
{
	// Only imported by the game, never used.
	public class JSONNode { }
}
