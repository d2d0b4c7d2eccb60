using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// The game's data: the Resources tables behind staticglobs, the hardware market and
/// the competitors of a new company.
/// </summary>
public class DataTests
{

	[Fact]
	public void TablesLoadThroughStaticglobsIntoTheirArrays()
	{
		// Fresh arrays, so only the game scene's own load can fill them.
		staticglobs.themes = new string[24];
		staticglobs.genres = new string[18];
		staticglobs.statdist = new int[18, 3];
		staticglobs.genrethemematch = new int[18, 24];
		staticglobs.themematch = new int[24, 24];
		staticglobs.genrematch = new int[18, 18];
		staticglobs.researchnames = new string[36];
		staticglobs.pricesenscustoms = new float[10, 9];
		Play.NewCompany().Do("wait 3");
		Assert.Equal(24, staticglobs.themes.Where(t => !string.IsNullOrEmpty(t)).Distinct().Count());
		Assert.Equal(18, staticglobs.genres.Where(t => !string.IsNullOrEmpty(t)).Distinct().Count());
		for (int g = 0; g < 18; g++)
		{
			Assert.Equal(100, staticglobs.statdist[g, 0] + staticglobs.statdist[g, 1] + staticglobs.statdist[g, 2]);
			for (int t = 0; t < 24; t++)
				Assert.InRange(staticglobs.genrethemematch[g, t], 0, 2);
		}
		Assert.Contains(staticglobs.themematch.Cast<int>(), v => v != 0);
		Assert.Contains(staticglobs.genrematch.Cast<int>(), v => v != 0);
		Assert.DoesNotContain(staticglobs.pricesenscustoms.Cast<float>(), v => v == 0);
		// Research: named rows with a price, one of the three panels, and a prerequisite that is another row.
		int rows = staticglobs.researchnames.Count(n => n != null);
		Assert.InRange(rows, 15, 36);
		for (int i = 0; i < rows; i++)
		{
			Assert.True(staticglobs.researchcost[i] > 0);
			Assert.InRange(staticglobs.researchtype[i], 1, 3);
			Assert.InRange(staticglobs.researchreq[i], -1, rows - 1);
			Assert.NotEqual(i, staticglobs.researchreq[i]);
		}
	}

	[Fact]
	public void NewCompanyHas42PlatformsAndSevenCompetitors()
	{
		Play.NewCompany().Do("wait 3");
		_main g = _main.vars();
		Assert.Equal(42, g.completedHardware.Count);
		Assert.All(g.completedHardware, h => Assert.True(h.type == 2 && h.releasestatus == 2 && h.salesdata.Max() > 0));
		Assert.Contains(g.completedHardware, h => h.adjustedsaledatatoday > 0);
		string[] table = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "competitors.csv")).Where(l => l.Trim() != "").ToArray();
		Assert.Equal(7, table.Length);
		float[] got = { g.com1[0], g.com2[0], g.com3[0], g.com4[0], g.com5[0], g.com6[0], g.com7[0] };
		for (int i = 0; i < 7; i++)
		{
			float v = float.Parse(table[i].Split(',')[2], System.Globalization.CultureInfo.InvariantCulture);
			Assert.InRange(got[i], v * 0.9f, v * 1.1f);
		}
	}
}
