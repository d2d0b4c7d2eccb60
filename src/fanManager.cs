using UnityEngine;

/// <summary>
/// Fans are counted by star rating (0-3), group (0-11) and age: fansarray[rating*600 + group*50 +
/// age] holds ages 0-49 and fansarrayexta[rating*300 + group*25 + age-50] ages 50-74. New fans wait
/// in a hold array until the monthly flush.
/// </summary>
public class fanManager : MonoBehaviour
{
	public static fanManager me;
	int[] hold = new int[4 * 600];
	int[] startage = new int[] { 12, 18, 30 };

	void Awake()
	{
		me = this;
	}

	public void addFans(int group, int bracket, int rating, int n)
	{
		hold[rating * 600 + group * 50 + startage[bracket]] += n;
	}

	public void flushFanHoldArray(int[] a)
	{
		for (int i = 0; i < hold.Length; i++)
		{
			a[i] += hold[i];
			hold[i] = 0;
		}
	}

	/// <summary>
	/// Every fan gets a year older: age 49 moves into fansarrayexta and age 74 leaves.
	/// </summary>
	public void ageFans()
	{
		_main globs = _main.vars();
		for (int r = 0; r < 4; r++)
		{
			for (int g = 0; g < 12; g++)
			{
				int a = r * 600 + g * 50;
				int b = r * 300 + g * 25;
				for (int age = 24; age > 0; age--)
					globs.fansarrayexta[b + age] = globs.fansarrayexta[b + age - 1];
				globs.fansarrayexta[b] = globs.fansarray[a + 49];
				for (int age = 49; age > 0; age--)
					globs.fansarray[a + age] = globs.fansarray[a + age - 1];
				globs.fansarray[a] = 0;
			}
		}
	}

	public float getTotalFanCount()
	{
		_main globs = _main.vars();
		float total = 0;
		for (int i = 0; i < globs.fansarray.Length; i++)
			total += globs.fansarray[i];
		for (int i = 0; i < globs.fansarrayexta.Length; i++)
			total += globs.fansarrayexta[i];
		return total;
	}
}
