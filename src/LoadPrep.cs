/*
 * Prepares the global _main state before play starts, either by loading a save or by building a
 * new company. LoadPrep.Init replaces the singleton with the one read from the chosen save slot.
 * FirstTimePrep.Init fills a fresh singleton with seven office locations, the player as boss,
 * first-quarter finance entries, competitor figures from the competitors CSV and the hardware list
 * from the hardware CSV. Both keep a static globs reference that must be reread after _main.init
 * or setGlobs, since those install a new instance.
 */
using UnityEngine;
public class LoadPrep
{
	public static _main globs = _main.vars ();

	public static void Init (int saveslotnumber)
	{
		_main.init ();
        _main.wegood = true;
		// The argument is a position in SavedGamesManager.filenames, and the file name found there
		// is parsed as the numeric slot the save manager loads from.
		_SaveManager.saveslot = int.Parse (SavedGamesManager.filenames [saveslotnumber]);
		_main.setGlobs (_SaveManager._Loadmain ());
		// Without this refresh globs would still point at the empty instance made by init.
		globs = _main.vars ();
		
		globs.loadedgame = true;
		_main.wegood = true;
	}
}

public class FirstTimePrep
{
	public static _main globs = _main.vars ();

	public static void Init (string playername, string studioname, float startingmoney, int saveslotnumber, Sprite spr, int charmodel, int diff)
	{
		_main.init ();
		globs = _main.vars ();
	
	
		// These five arrays are parallel, one entry per location, and the loop takes its count
		// from numofseats, so each must hold at least as many entries.
		int[] numofseats = new int[]{2,6,10,8,12,8,4};
		Vector3[] campoints = new Vector3[]{
				new Vector3 (-15.88f, -1.83f, -210.12f),
				new Vector3 (3.91f, -1.83f, -229.91f),
				new Vector3 (35f, -3f, -260.50f),
				new Vector3 (59.25f, -5.5f, -287.75f),
				new Vector3 (81.75f, -4.75f, -310.25f),
				new Vector3 (107.15f, -3.5f, -335.65f),
				new Vector3 (136.25f, -3.5f, -364.75f)};
		float[] camsize = new float[]{5,7.5f,7.5f,6.5f,6.5f,6,5};
		float[] rents = new float[]{350,2500,18000,15000,30000,20000,1250};
		string[] names = new string[]{"Minneapolis, MN","Denver, CO","Austin, TX", "New York City, NY","Los Angeles, CA","San Francisco, CA","Bellevue, WA"};
	
		for (int i = 0; i < numofseats.Length; i++) {
		
				LocationData data = new LocationData ();
				data.ChairInUse = new bool[numofseats [i]];
				data.EmpUID = new float[numofseats [i]];
			data.number = i;
			data.camerafov = camsize[i];
			data.camerapos =  campoints[i];
			data.rent = rents[i];
			data.name = names[i];
			globs.Locations.Add (data);
		} //end adding locations
	////////////////////////////////////////////
		globs.day = 0;
		globs.playername = playername;
		globs.studioname = studioname;
		globs.money = startingmoney;
		globs.saveslotnumber = saveslotnumber;
		_SaveManager.saveslot = saveslotnumber;
		globs.Locations [0].owned = true;
		// The player starts owning only the first location, seated in its first chair.
		globs.Locations [0].ChairInUse [0] = true;
		
		globs.difficulty = diff;
		
		EmployeeData boss = new EmployeeData ();
		boss.name = playername;
		
		boss.stats [0] = 0.25f;
		boss.stats [1] = 0.25f;
		boss.stats [2] = 0.25f;
		boss.stats [3] = 0.25f;
		
		boss.team = 0;
		boss.isBoss = true;
		boss.isLeader = true;
		boss.pic = spr;
		boss.characterModel = charmodel;
		boss.location = 0;
		boss.chair = 0;
		  boss.salary = 1;
		boss.ID = 1;
		boss.UID = Random.Range (-2147483647, 2147483647);
		globs.Locations [0].EmpUID [0] = 1;
		globs.EmployeeData.Add (boss);
		globs.day = 1;
	
		
		globs.fansarray [18] = 1;
		
		
		// One zero entry per list is quarter 0 of the books in _main, which index these lists by
		// day / 336; day 1 gives quarter 0, so the entry must exist before any booking.
		globs.exp1.Add (0);
		globs.exp2.Add (0);
		globs.exp3.Add (0);
		globs.exp4.Add (0);
		globs.exp5.Add (0);
		globs.exp6.Add (0);
		globs.exp7.Add (0);
		globs.exp8.Add (0);
		globs.exp9.Add (0);
		
        globs.rev1.Add (0);
        globs.rev2.Add (0);
        globs.rev3.Add (0);
        globs.rev4.Add (0);
        globs.rev5.Add (0);
        globs.rev6.Add (0);
        globs.rev7.Add (0);
        globs.rev8.Add (0);
        
		string[,] compstring = CSV.LoadCsv ("competitors", 0);
		float[] comparray = new float[7];
		// Column 2 of each row is parsed; more than seven rows would overrun comparray.
		for (int i = 0; i < compstring.GetLength(0); i++){
			comparray [i] = float.Parse (compstring [i, 2]);	
			}
		
        // Runs once, giving each competitor one starting value within 10 percent of its CSV
        // figure: 1000 becomes something from 900 to 1100.
        for (int j = 0; j < 1; j++)
        {
            globs.com1.Add(comparray[0] * Random.Range(0.9f,1.1f));
            globs.com2.Add(comparray[1] * Random.Range(0.9f,1.1f));
            globs.com3.Add(comparray[2] * Random.Range(0.9f,1.1f));
            globs.com4.Add(comparray[3] * Random.Range(0.9f,1.1f));
            globs.com5.Add(comparray[4] * Random.Range(0.9f,1.1f));
            globs.com6.Add(comparray[5] * Random.Range(0.9f,1.1f));
            globs.com7.Add(comparray[6] * Random.Range(0.9f,1.1f));
        }
		globs.me1.Add (450);
		
		//only one PR service to start out with
		globs.PRServices.Add (new PRService ());

		// The hardware market: 42 platforms, each row name, start and end day, tech level, price
		// range, rating, 4 price sensitivities and 50 yearly market sizes.
		string[,] hw = CSV.LoadCsv ("hardware", 0);
		for (int i = 0; i < hw.GetLength(0); i++){
			Project p = new Project ();
			p.type = 2;
			p.releasestatus = 2;
			p.name = hw [i, 0];
			p.startDate = int.Parse (hw [i, 1]);
			p.endDate = int.Parse (hw [i, 2]);
			p.TechLevel = int.Parse (hw [i, 3]);
			p.priceRange = int.Parse (hw [i, 4]);
			p.esrbRating = int.Parse (hw [i, 5]);
			// priceSensitivity needs at least 4 slots and salesdata at least 50 for these writes
			// to succeed.
			for (int k = 0; k < 4; k++)
				p.priceSensitivity [k] = float.Parse (hw [i, 6 + k]);
			for (int k = 0; k < 50; k++)
				p.salesdata [k] = float.Parse (hw [i, 10 + k]);
			globs.completedHardware.Add (p);
		}
		}
	
	}
