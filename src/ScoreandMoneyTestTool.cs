/*
 * Holds two ascending ten-entry requirement tables and, when test is called, stores the object
 * returned by _main.vars in globs.
 */
using UnityEngine;

public class ScoreandMoneyTestTool : MonoBehaviour
{
	private void Start()
	{
	}

	public void test()
	{
		this.globs = _main.vars();
	}

	public _main globs;

	private int[] statreqs = new int[] { 200, 400, 650, 900, 1250, 1600, 2050, 2500, 3000, 4000 };

	private int[] techreqs = new int[] { 20, 50, 80, 130, 170, 235, 300, 400, 600, 850 };
}
