// Stand-in for the CSVFile library: only a line parser with quoted fields, as CSV.LoadCsv uses it.
using System.Collections.Generic;
using System.Text;

namespace CSVFile
{
	public static class LineParser
	{
		/// <summary>
		/// Splits one line at commas. A field in double quotes may hold commas; "" inside it is a quote.
		/// </summary>
		public static string[] Split(string line)
		{
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					if (c != '"')
						field.Append(c);
					else if (i + 1 < line.Length && line[i + 1] == '"')
						field.Append(line[++i]);
					else
						quoted = false;
				}
				else if (c == '"')
					quoted = true;
				else if (c == ',')
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else
					field.Append(c);
			}
			fields.Add(field.ToString());
			return fields.ToArray();
		}
	}
}
