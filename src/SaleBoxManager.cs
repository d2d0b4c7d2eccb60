using UnityEngine;

/// <summary>
/// Daily sales of released games and of the player's hardware, and on the first day of each month
/// the running costs of released hardware and online games.
/// </summary>
public class SaleBoxManager : MonoBehaviour
{
	public static SaleBoxManager me;
	// Price per tier in K for each thousand of a platform's players a day ($ to $$$, then hardware's
	// "Large Profit"): an average review 6 game at $$ on a 4000K platform with sensitivity 0.7 earns
	// about 28 days x 4000 x 0.7 x 0.6 x 0.0075 x 0.96 (age) = 340K in its first month.
	float[] price = new float[] { 0.005f, 0.0075f, 0.01f, 0.0125f };
	float[] supportcosts = new float[] { 50, 100, 200, 500, 1000, 1500 };
	_main globs;

	void Awake()
	{
		me = this;
	}

	public void releasedSales()
	{
		globs = _main.vars();
		bool month = globs.day % 28 == 0;
		for (int i = 0; i < globs.completedVideoGames.Count; i++)
		{
			Project p = globs.completedVideoGames[i];
			if (p.releasestatus != 2)
				continue;
			if (month && p.type == 3)
				globs.expenseothertype(p.miscfloat[p.miscfloat.Count - 1] + supportcosts[p.thirdpartyinvestment], 7);
			int age = globs.day - p.endDate;
			if (age > 336)
				continue;
			float buyers = 0;
			for (int k = 0; k < 3; k++)
			{
				if (p.platforms[k] >= 0)
					buyers += Mathf.Max(0, globs.completedHardware[p.platforms[k]].adjustedsaledatatoday * p.priceSensitivity[k]);
			}
			float review = 0;
			for (int k = 0; k < 6; k++)
				review += p.reviewScores[k] / 6f;
			globs.revenueothertype(buyers * review / 10f * (1f - age / 336f) * price[p.priceRange], (int)_main.Revtype.games);
		}
		// Entries past the 42 stock platforms are the player's own hardware.
		for (int i = 42; i < globs.completedHardware.Count; i++)
		{
			Project p = globs.completedHardware[i];
			if (p.releasestatus != 2)
				continue;
			if (month)
				globs.expenseothertype(p.miscfloat[p.miscfloat.Count - 1] + globs.thirdpartyinvestmentcosts[p.thirdpartyinvestment], 7);
			globs.revenueothertype(p.adjustedsaledatatoday * p.priceSensitivity[p.priceRange] * price[p.priceRange], (int)_main.Revtype.hardware);
		}
	}
}
