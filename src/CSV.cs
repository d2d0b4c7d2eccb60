using System.Collections.Generic;
using UnityEngine;
using CSVFile;

/// <summary>
/// Reads a table from the Resources text asset name: the rows after the first skip, blank lines
/// left out, as [row, column].
/// </summary>
public static class CSV
{
	public static string[,] LoadCsv(string name, int skip)
	{
		List<string[]> rows = new List<string[]>();
		int columns = 0;
		foreach (string line in Resources.Load<TextAsset>(name).text.Split('\n'))
		{
			if (line.Trim().Length == 0)
				continue;
			if (skip-- > 0)
				continue;
			rows.Add(LineParser.Split(line.TrimEnd('\r')));
			columns = Mathf.Max(columns, rows[rows.Count - 1].Length);
		}
		string[,] table = new string[rows.Count, columns];
		for (int r = 0; r < rows.Count; r++)
			for (int c = 0; c < rows[r].Length; c++)
				table[r, c] = rows[r][c];
		return table;
	}
}
