/*
 * Redraws a line graph of yearly values for seven competitors and the player each time it is
 * enabled. The values come from the parallel lists com1 to com7 and me1 in the shared game state.
 * It shows at most the 20 latest years and pads with zeros when fewer than two exist. Series names
 * come from a CSV file. It then refreshes twice: once with auto-scaling to generate y-axis labels,
 * and again after turning those labels into thousand-dollar strings with scaling switched off.
 */
using UnityEngine;
using CSVFile;

public class CompetitorGraphManager : MonoBehaviour
{
	public WMG_Axis_Graph grph;
	public WMG_Series[] ser;

	public _main globs;
	public Project t;
	void OnEnable()
	{
		globs = _main.vars ();
		grph.Init ();
		// Two ticks are the minimum. For example, 30 recorded years give years 20 and offset 10,
		// labelled Y11 to Y30.
		int years = 2;
		if (globs.com1.Count > years) {
			years =  Mathf.Min (20,globs.com1.Count);
		}
		int offset = 0;
		grph.xAxis.AxisNumTicks = years;
		if (globs.com1.Count >20) {
			offset = globs.com1.Count - 20;
		}
		WMG_List<Vector2> points = new WMG_List<Vector2>();
		WMG_List<Vector2> points2 = new WMG_List<Vector2>();
		WMG_List<Vector2> points3 = new WMG_List<Vector2>();
		WMG_List<Vector2> points4 = new WMG_List<Vector2>();
		WMG_List<Vector2> points5 = new WMG_List<Vector2>();
		WMG_List<Vector2> points6 = new WMG_List<Vector2>();
		WMG_List<Vector2> points7 = new WMG_List<Vector2>();
		WMG_List<Vector2> points8 = new WMG_List<Vector2>();

		for (int i = 0; i < years; i++) {

			// Only com1's length is checked for every series, so the other seven lists must be at
			// least as long.
			if(globs.com1.Count>i+offset)
			{
				points.Add(new Vector2 ((i + 1), globs.com1[i+offset]));
				points2.Add(new Vector2 ((i + 1), globs.com2[i+offset]));
				points3.Add(new Vector2 ((i + 1), globs.com3[i+offset]));
				points4.Add(new Vector2 ((i + 1), globs.com4[i+offset]));
				points5.Add(new Vector2 ((i + 1), globs.com5[i+offset]));
				points6.Add(new Vector2 ((i + 1), globs.com6[i+offset]));
				points7.Add(new Vector2 ((i + 1), globs.com7[i+offset]));
				points8.Add(new Vector2 ((i + 1), globs.me1[i+offset]));
			}
			else
			{
				points.Add(new Vector2 ((i + 1), 0));
				points2.Add(new Vector2 ((i + 1), 0));
				points3.Add(new Vector2 ((i + 1), 0));
				points4.Add(new Vector2 ((i + 1), 0));
				points5.Add(new Vector2 ((i + 1), 0));
				points6.Add(new Vector2 ((i + 1), 0));
				points7.Add(new Vector2 ((i + 1), 0));
				points8.Add(new Vector2 ((i + 1), 0));
			}
		}
		ser [0].pointValues.SetList (points);
		ser [1].pointValues.SetList (points2);
		ser [2].pointValues.SetList (points3);
		ser [3].pointValues.SetList (points4);
		ser [4].pointValues.SetList (points5);
		ser [5].pointValues.SetList (points6);
		ser [6].pointValues.SetList (points7);
		ser [7].pointValues.SetList (points8);

		WMG_List<string> axislabels = new WMG_List<string> ();
		for (int i = 0; i < years; i++) {
			axislabels.Add ("Y"+(offset+i+1));
		}
		// Row i of the Competitors CSV names series i, and the last series takes the player's
		// studio name.
		string[,] names = CSV.LoadCsv ("Competitors", 0);
		for (int i = 0; i < 7; i++) {
			ser [i].seriesName=names [i,0];
		}
		ser [7].seriesName=globs.studioname;

		// Set series and axis labels
		grph.xAxis.axisLabels = axislabels;
		grph.yAxis.MinAutoGrow = true;
		grph.yAxis.MinAutoShrink = true;
		grph.yAxis.MaxAutoGrow = true;
		grph.yAxis.MaxAutoShrink = true;
		grph.yAxis.SetLabelsUsingMaxMin = true;

		// Make the graph update with the new values
		grph.Refresh ();
		// Negative labels are parsed and rewritten with N0 formatting, while others keep their
		// text. With comma separators, -1500 becomes -$1,500K and 200 becomes $200K. The rewritten
		// labels are assigned only after auto-scaling and max/min labelling are turned off.
		WMG_List<string> labels = grph.yAxis.axisLabels;
		for (int i = 0; i < labels.Count; i++) {
			float value;
			float.TryParse (labels [i], out value);
			if (value < 0) {
				labels[i] = "-$" + (-value).ToString ("N0") + "K";
			} else {
				labels[i] = "$" + labels [i] + "K";
			}
		}
		grph.yAxis.MinAutoGrow = false;
		grph.yAxis.MinAutoShrink = false;
		grph.yAxis.MaxAutoGrow = false;
		grph.yAxis.MaxAutoShrink = false;
		grph.yAxis.axisLabels = labels;
		grph.yAxis.SetLabelsUsingMaxMin = false;
		grph.Refresh();
	}
}
