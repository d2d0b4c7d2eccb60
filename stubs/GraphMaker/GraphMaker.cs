// Stand-in for Graph Maker (WMG_*): holds series and axis labels; draws nothing. Refresh labels the y axis over its range, fitted to the line series when asked.
using System.Collections.Generic;
using UnityEngine;

public class WMG_List<T> : List<T>
{
	public void SetList(IEnumerable<T> values)
	{
		List<T> copy = new List<T>(values);
		Clear();
		AddRange(copy);
	}
}

public class WMG_Axis
{
	public int AxisNumTicks = 5;
	public WMG_List<string> axisLabels = new WMG_List<string>();
	public bool MinAutoGrow, MinAutoShrink, MaxAutoGrow, MaxAutoShrink, SetLabelsUsingMaxMin;
	public float AxisMinValue, AxisMaxValue;
}

public class WMG_Series : MonoBehaviour
{
	public WMG_List<Vector2> pointValues = new WMG_List<Vector2>();
	public string seriesName;
}

public class WMG_Axis_Graph : MonoBehaviour
{
	public WMG_Axis xAxis = new WMG_Axis(), yAxis = new WMG_Axis();
	// The graph's series; the scene builder fills it.
	public List<WMG_Series> lineSeries = new List<WMG_Series>();

	public void Init() { }

	// With SetLabelsUsingMaxMin the y axis gets AxisNumTicks evenly spaced labels from its min to
	// its max, numbers in the current culture ("#,0.##"); with auto growth it first spans the series' values.
	public void Refresh()
	{
		if (!yAxis.SetLabelsUsingMaxMin) return;
		if (yAxis.MinAutoGrow || yAxis.MinAutoShrink || yAxis.MaxAutoGrow || yAxis.MaxAutoShrink)
		{
			bool any = false;
			float min = 0f, max = 0f;
			foreach (WMG_Series s in lineSeries)
				foreach (Vector2 p in s.pointValues)
				{
					if (!any || p.y < min) min = p.y;
					if (!any || p.y > max) max = p.y;
					any = true;
				}
			if (!any) return;
			yAxis.AxisMinValue = min;
			yAxis.AxisMaxValue = max;
		}
		float lo = yAxis.AxisMinValue, hi = yAxis.AxisMaxValue;
		yAxis.axisLabels.Clear();
		int n = yAxis.AxisNumTicks;
		for (int i = 0; i < n; i++)
			yAxis.axisLabels.Add((n > 1 ? lo + (hi - lo) * i / (n - 1) : lo).ToString("#,0.##"));
	}
}
