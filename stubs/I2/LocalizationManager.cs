// Stand-in for I2 Localization (I2.Loc): terms from the Resources TextAsset "I2Languages" (CSV: Key, then one "Name [code]" column per language).
using System.Collections.Generic;
using System.Text;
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

		// Rows of fields; a quoted field may hold commas, line breaks and "" for a quote.
		static List<List<string>> Parse(string text)
		{
			var rows = new List<List<string>>();
			var row = new List<string>();
			var f = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c != '"') f.Append(c);
					else if (i + 1 < text.Length && text[i + 1] == '"') { f.Append('"'); i++; }
					else quoted = false;
				}
				else if (c == '"') quoted = true;
				else if (c == ',') { row.Add(f.ToString()); f.Clear(); }
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
					row.Add(f.ToString()); f.Clear();
					if (row.Count > 1 || row[0] != "") rows.Add(row);
					row = new List<string>();
				}
				else f.Append(c);
			}
			row.Add(f.ToString());
			if (row.Count > 1 || row[0] != "") rows.Add(row);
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
