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
		// Shows at least two years and at most the latest 20 from com1. E.g. 25 entries give
		// offset 5, labels Y6 to Y25.
		int num = 2;
		if (globs.com1.Count > num) {
			num =  Mathf.Min (20,globs.com1.Count);
		}
		int offset = 0;
		grph.xAxis.AxisNumTicks = num;
		if (globs.com1.Count >20) {
			offset = globs.com1.Count - 20;
		}
		WMG_List<Vector2> wordlist = new WMG_List<Vector2>();
		WMG_List<Vector2> wordlist2 = new WMG_List<Vector2>();
		WMG_List<Vector2> wordlist3 = new WMG_List<Vector2>();
		WMG_List<Vector2> wordlist4 = new WMG_List<Vector2>();
		WMG_List<Vector2> wordlist5 = new WMG_List<Vector2>();
		WMG_List<Vector2> wordlist6 = new WMG_List<Vector2>();
		WMG_List<Vector2> wordlist7 = new WMG_List<Vector2>();
		WMG_List<Vector2> wordlist8 = new WMG_List<Vector2>();

		for (int i = 0; i < num; i++) {

			// Only com1's length is checked; com2 to com7 and me1 must be at least as long.
			if(globs.com1.Count>i+offset)
			{
				wordlist.Add(new Vector2 ((i + 1), globs.com1[i+offset]));
				wordlist2.Add(new Vector2 ((i + 1), globs.com2[i+offset]));
				wordlist3.Add(new Vector2 ((i + 1), globs.com3[i+offset]));
				wordlist4.Add(new Vector2 ((i + 1), globs.com4[i+offset]));
				wordlist5.Add(new Vector2 ((i + 1), globs.com5[i+offset]));
				wordlist6.Add(new Vector2 ((i + 1), globs.com6[i+offset]));
				wordlist7.Add(new Vector2 ((i + 1), globs.com7[i+offset]));
				wordlist8.Add(new Vector2 ((i + 1), globs.me1[i+offset]));
			}
			else
			{
				// Years with no data plot as zero, e.g. a single recorded year still draws two
				// points.
				wordlist.Add(new Vector2 ((i + 1), 0));
				wordlist2.Add(new Vector2 ((i + 1), 0));
				wordlist3.Add(new Vector2 ((i + 1), 0));
				wordlist4.Add(new Vector2 ((i + 1), 0));
				wordlist5.Add(new Vector2 ((i + 1), 0));
				wordlist6.Add(new Vector2 ((i + 1), 0));
				wordlist7.Add(new Vector2 ((i + 1), 0));
				wordlist8.Add(new Vector2 ((i + 1), 0));
			}
		}
		ser [0].pointValues.SetList (wordlist);
		ser [1].pointValues.SetList (wordlist2);
		ser [2].pointValues.SetList (wordlist3);
		ser [3].pointValues.SetList (wordlist4);
		ser [4].pointValues.SetList (wordlist5);
		ser [5].pointValues.SetList (wordlist6);
		ser [6].pointValues.SetList (wordlist7);
		ser [7].pointValues.SetList (wordlist8);

		WMG_List<string> axislabels = new WMG_List<string> ();
		for (int i = 0; i < num; i++) {
			axislabels.Add ("Y"+(offset+i+1));
		}
		string[,] names = CSV.LoadCsv ("Competitors", 0);
		// The first seven Competitors rows name the rivals, so the file needs at least seven rows.
		for (int i = 0; i < 7; i++) {
			ser [i].seriesName=names [i,0];
		}
		ser [7].seriesName=globs.studioname;

		// Set series and axis labels
		grph.xAxis.axisLabels = axislabels;
		// The first refresh lets the axis pick its range and labels from the data. Those labels
		// then get $ and K added and are frozen, so the second refresh keeps them.
		grph.yAxis.MinAutoGrow = true;
		grph.yAxis.MinAutoShrink = true;
		grph.yAxis.MaxAutoGrow = true;
		grph.yAxis.MaxAutoShrink = true;
		grph.yAxis.SetLabelsUsingMaxMin = true;

		// Make the graph update with the new values
		grph.Refresh ();
		WMG_List<string> temp = new WMG_List<string> ();
		temp = grph.yAxis.axisLabels;
		for (int i = 0; i < temp.Count; i++) {
			float tempp;
			float.TryParse (temp [i], out tempp);
			if (tempp < 0) {
				// Negative values show as -$1,234K rather than $-1234K; N0 adds digit grouping.
				temp[i] = "-$" + (-tempp).ToString ("N0") + "K";
			} else {
				temp[i] = "$" + temp [i] + "K";
			}
		}
		grph.yAxis.MinAutoGrow = false;
		grph.yAxis.MinAutoShrink = false;
		grph.yAxis.MaxAutoGrow = false;
		grph.yAxis.MaxAutoShrink = false;
		grph.yAxis.axisLabels = temp;
		grph.yAxis.SetLabelsUsingMaxMin = false;
		grph.Refresh();
	}
}
