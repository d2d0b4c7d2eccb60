/*
 * Saves one game session to an ES2 file named after the current slot number, and reads it back.
 * Every tag gets the slot number in front, so in slot 3 the tag "money" becomes "3money" inside
 * "3.txt". The two check methods keep the static writer and reader from being open together:
 * prewritecheck closes the reader before it opens the writer, and prereadcheck commits and closes
 * the writer before it opens the reader. This lets saves and loads be mixed freely. _Save(bool)
 * picks a new slot, writes the _main globals and the ProjectManager, then commits, while
 * _LoadGlobs and LoadProjectManager build fresh objects from whatever slot saveslot holds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class _SaveManager : MonoBehaviour {
	
	/// <summary>
	/// Slot number that names the file (saveslot + ".txt") and is put in front of every tag. The
	/// writer and reader are built from it only when null and are reused after that, so changing it
	/// does not retarget a handle that is already open.
	/// </summary>
	public static int saveslot;
	/// <summary>
	/// After either check method runs, at most one of writer and reader is non-null. The open one
	/// stays open across calls until the opposite check, _LoadGlobs or _Save(bool) closes it.
	/// </summary>
	public static ES2Writer writer;
	public static ES2Reader reader;
	/// <summary>
	/// Switches to write mode. It disposes any open reader first, then creates a writer for the
	/// current slot file only if none exists, so a run of Save calls shares one writer.
	/// </summary>
	public static void prewritecheck()
	{
		if(reader != null)
		{
			reader.Dispose();
			reader = null;
		}
		if(writer == null)
		{
			writer = ES2Writer.Create(saveslot+".txt");
		}
	}

	#region normies
	public static void Save(int a, string name)
	{
		prewritecheck();
		writer.Write(a, saveslot+name);
	}

	public static void Save(float a, string name)
	{
		prewritecheck();
		writer.Write(a, saveslot+name);
	}

	/// <summary>
	/// A null string is written as an empty string, so the tag still exists in the file.
	/// </summary>
	public static void Save(string a, string name)
	{
		prewritecheck();
		if(a == null)
		{
			a = string.Empty;
		}
		writer.Write(a, saveslot+name);
	}

	/// <summary>
	/// Bools are stored as the ints 1 or 0. LoadBool reads them back as int, so the two methods
	/// must stay in step.
	/// </summary>
	public static void Save(bool a, string name)
	{
		prewritecheck();
		int i = 0;
		if(a)
		{
			i = 1;
		}
		writer.Write(i, saveslot+name);
	}
	/// <summary>
	/// Skips the slot file entirely. The value goes to PlayerPrefs under the bare name, with no
	/// slot number in front, so every slot shares it; LoadBoolOutside reads it back. The Outside
	/// argument only selects this overload.
	/// </summary>
	public static void Save(bool a, string name, bool Outside)
	{
		
		int i = 0;
		if(a)
		{
			i = 1;
		}
		
        PlayerPrefs.SetInt(name, i);
	
	}

	/// <summary>
	/// A null array is replaced by a one-element array of default values before it is written. The
	/// int, float and bool array overloads below do the same.
	/// </summary>
	public static void Save( string[] a, string name)
	{
		prewritecheck();
		if(a == null)
		{
			a = new string[1];
		}
		writer.Write(a, saveslot+name);
	}

	public static void Save(int[] a, string name)
	{
		prewritecheck();
		if(a == null)
		{
			a = new int[1];
		}
		writer.Write(a, saveslot+name);
	}

	public static void Save(float[] a, string name)
	{
		prewritecheck();
		if(a == null)
		{
			a = new float[1];
		}
		writer.Write(a, saveslot+name);
	}
	public static void Save(bool[] a, string name)
	{
		prewritecheck();
		if(a == null)
		{
			a = new bool[1];
		}
		writer.Write(a, saveslot+name);
	}

	#endregion

	#region fancy
	//employee
	public static void Save(List<EmployeeData> edata, string name)
	{
		prewritecheck();
		writer.Write(edata, saveslot+name);
	}
	/// <summary>
	/// Reads the list tag with no TagExists check, unlike the scalar loaders, so the tag must exist
	/// for this slot. The project and location loaders below work the same way.
	/// </summary>
	public static List<EmployeeData> LoadEmployeeData(string name)
	{
		
		
		prereadcheck();
		List<EmployeeData> returnvalue = reader.ReadList<EmployeeData>(saveslot+name);
		
		
		return returnvalue;
		
	}

	//projects

	public static void Save(List<Project> pdata, string name)
	{
		prewritecheck();
		writer.Write(pdata, saveslot+name);
	}

	public static List<Project> LoadProjectData(string name)
	{
		prereadcheck();
		List<Project> returnvalue;
		
		returnvalue = reader.ReadList<Project>(saveslot+name);
		
		return returnvalue;
		
	}

	//locaitons
	
	public static void Save(List<LocationData> pdata, string name)
	{
		prewritecheck();
		writer.Write(pdata, saveslot+name);
	}
	
	public static List<LocationData> LoadLocationData(string name)
	{
		prereadcheck();
		List<LocationData> returnvalue;
		
		returnvalue = reader.ReadList<LocationData>(saveslot+name);
		
		return returnvalue;
		
	}

	#endregion
	/// <summary>
	/// Switches to read mode. A pending writer is saved before it is disposed, so its tags are in
	/// the file the new reader opens. A reader that is already open is reused, even if saveslot has
	/// changed since it was created.
	/// </summary>
	public static void prereadcheck()
	{
		if(writer != null)
		{
			writer.Save();
			writer.Dispose();
			writer = null;
		}
		if(reader == null)
		{
			reader = ES2Reader.Create(saveslot+".txt");
		}
	}





	#region normreads
	/// <summary>
	/// Each scalar loader returns a type default (0, 0f, empty string or false) when the tag is
	/// absent, so a slot that lacks the tag still loads.
	/// </summary>
	public static int LoadInt(string name)
	{
		prereadcheck();
		if(reader.TagExists(saveslot+name))
		{
			return reader.Read<int>(saveslot+name);
		}
		return 0;
	}


	public static float LoadFloat(string name)
	{
		prereadcheck();
		if(reader.TagExists(saveslot+name))
		{
			return reader.Read<float>(saveslot+name);
		}
		return 0f;
	}

	public static string LoadString(string name)
	{
		prereadcheck();
		if(reader.TagExists(saveslot+name))
		{
			return reader.Read<string>(saveslot+name);
		}
		return string.Empty;
	}


	/// <summary>
	/// Reads the int written by Save(bool, string): 0 gives false and any other value gives true.
	/// </summary>
	public static bool LoadBool(string name)
	{
		prereadcheck();
		if(reader.TagExists(saveslot+name))
		{
			if(reader.Read<int>(saveslot+name)== 0)
			{
				return false;
			}else{
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Returns true only when the PlayerPrefs key exists and holds a non-zero int. It reads the key
    /// without the slot number, as written by the three-argument Save(bool).
    /// </summary>
    public static bool LoadBoolOutside(string name)
    {
		if(PlayerPrefs.GetInt(name) == 0 || !PlayerPrefs.HasKey(name))
        {
            return false;
        }
		else
        {
            return true;
        }
    }

	/// <summary>
	/// A missing tag yields a one-element array holding 0, not an empty array. A caller that needs
	/// a fixed length must check it, as _LoadGlobs does for fansarrayexta.
	/// </summary>
	public static int[] LoadIntArray(string name)
	{
		prereadcheck();
		if(reader.TagExists(saveslot+name))
		{
			return reader.ReadArray<int>(saveslot+name);
		}
		int[] returnvalue = new int[1];
		
		return returnvalue;
	}

	public static float[] LoadFloatArray(string name)
	{
		prereadcheck();
		if(reader.TagExists(saveslot+name))
		{
			return reader.ReadArray<float>(saveslot+name);
		}
		
		float[] returnvalue = new float[1];
		
		return returnvalue;
	}

	public static string[] LoadStringArray(string name)
	{
		prereadcheck();
		if(reader.TagExists(saveslot+name))
		{
			return reader.ReadArray<string>(saveslot+name);
		}
		
		string[] returnvalue = new string[1];
		
		return returnvalue;
	}
	public static bool[] LoadBoolArray(string name)
	{
		prereadcheck();
		if(reader.TagExists(saveslot+name))
		{
			return reader.ReadArray<bool>(saveslot+name);
		}
		
		
		bool[] returnvalue = new bool[1];
		
		return returnvalue;
	}
	#endregion

	//needed for easy saveloading
	public static void Save(ProjectManager pm)
	{
		// The queues are flattened to lists in dequeue order, and LoadProjectManager rebuilds each
		// queue from its list in the same order.
		List<Project> t1 = new List<Project>(pm.team1Queue.ToArray());
		List<Project> t2 = new List<Project>(pm.team2Queue.ToArray());
		List<Project> t3 = new List<Project>(pm.team3Queue.ToArray());
		
		Save(t1, "team1queue");
		Save(t2, "team2queue");
		Save(t3, "team3queue");
		
		// teamProjects is saved as a list and turned back into an array with ToArray in
		// LoadProjectManager.
		List<Project> teamp = new List<Project>(pm.teamProjects);

		Save(teamp, "teamprojects");


		Save(pm.ActiveMMO, "activeMMO");
		Save(pm.teamWorking, "teamworking");
		Save(pm.projectactive, "projectactive");
		
	}
	
	
	/// <summary>
	/// Builds a new ProjectManager from this slot's tags instead of updating ProjectManager.me. The
	/// list reads have no tag check, so every tag written by Save(ProjectManager) must exist.
	/// </summary>
	public static ProjectManager LoadProjectManager()
	{
		ProjectManager out1 = new ProjectManager();


		out1.ActiveMMO = LoadProjectData("activeMMO");
		out1.team1Queue = new Queue<Project>(LoadProjectData("team1queue"));
		out1.team2Queue = new Queue<Project>(LoadProjectData("team2queue"));
		out1.team3Queue = new Queue<Project>(LoadProjectData("team3queue"));
		out1.teamProjects = LoadProjectData("teamprojects").ToArray();
		out1.projectactive = LoadBoolArray("projectactive");
		out1.teamWorking = LoadBoolArray("teamworking");

		return out1;
	}


		 
	/// <summary>
	/// Writes each saved _main field under its own tag. Tag names must match those read in
	/// _LoadGlobs exactly, including shortened ones such as "lasteven" and "genreused". Renaming a
	/// tag on only one side leaves that field at its load default, or makes an unchecked read fail.
	/// </summary>
	public static void _Save(_main globs)
	{
		Save(globs.gameover, "gameover");
		Save(globs.exp1.ToArray(), "exp1");
		Save(globs.exp2.ToArray(), "exp2");
		Save(globs.exp3.ToArray(), "exp3");
		Save(globs.exp4.ToArray(), "exp4");
		Save(globs.exp5.ToArray(), "exp5");
		Save(globs.exp6.ToArray(), "exp6");
		Save(globs.exp7.ToArray(), "exp7");
		Save(globs.exp8.ToArray(), "exp8");
		Save(globs.exp9.ToArray(), "exp9");
		Save(globs.rev1.ToArray(), "rev1");
		Save(globs.rev2.ToArray(), "rev2");
		Save(globs.rev3.ToArray(), "rev3");
		Save(globs.rev4.ToArray(), "rev4");
		Save(globs.rev5.ToArray(), "rev5");
		Save(globs.rev6.ToArray(), "rev6");
		Save(globs.rev7.ToArray(), "rev7");
		Save(globs.rev8.ToArray(), "rev8");
		Save(globs.com1.ToArray(), "com1");
		Save(globs.com2.ToArray(), "com2");
		Save(globs.com3.ToArray(), "com3");
		Save(globs.com4.ToArray(), "com4");
		Save(globs.com5.ToArray(), "com5");
		Save(globs.com6.ToArray(), "com6");
		Save(globs.com7.ToArray(), "com7");
		Save(globs.me1.ToArray(), "me1");
		Save(globs.startTrend, "startTrend");
		Save(globs.endTrend, "endTrend");
		Save(globs.trendingGenre, "trendingGenre");
		Save(globs.trendingPlatform, "trendingPlatform");
		Save(globs.trendingRating, "trendingRating");
		Save(globs.trendingTheme, "trendingTheme");
		Save(globs.saveslotnumber, "saveslot");
		Save(globs.playername, "playername");
		Save(globs.studioname, "studioname");
		Save(globs.maxplatforms, "maxplatforms");
		Save(globs.money, "money");
		Save(globs.day, "day");
		Save(globs.fans, "fans");
		Save(globs.teamsunlocked, "teamsunlocked");
		Save(globs.onProjectNumbers, "onprojectnumbers");
		Save(globs.EmployeeData, "employeedata");
		Save(globs.Locations, "locations");
		// These lists go straight to writer.Write, which skips prewritecheck and the null
		// handling. They depend on the earlier Save calls having already opened the writer.
		writer.Write(globs.quarterlyExpenses, saveslot+"quartexp");
		writer.Write(globs.quarterlyRevenue, saveslot+"quartrev");
		writer.Write(globs.quarterlyMoney, saveslot+"quartmoney");
		Save(globs.unlockedPerks, "unlockedperks");
		Save(globs.completedGameEngines, "compengines");
		Save(globs.completedVideoGames, "compgames");
		Save(globs.completedHardware, "comphard");
		writer.Write(globs.PRServices,saveslot+"prservices");
		Save(globs.conventionsServices, "conser");
		Save(globs.brandServices, "brandser");
		Save(globs.fanServices, "fanser");
		Save(globs.hardwareServices, "hardser");
		Save(globs.researchstatus, "researchstatus");
		Save (globs.loanOut, "loanOut");
		Save (globs.loanAmounts, "loanAmounts");
		Save (globs.loanPaymentDay, "loanPaymentDay");
		Save (globs.loanDueDate, "loanDueDate");
		Save (globs.loanRemaining, "loanRemaining");
		Save (globs.fansarray, "fansarray");
		Save (globs.fansarrayexta, "fansarrayexta");
		writer.Write(globs.genresused, saveslot+"genreused");
		writer.Write(globs.whengenreused, saveslot+"whengenreused");
		Save(globs.trends, "trends");
		Save(globs.lastevent, "lasteven");
		Save(globs.difficulty, "difficulty");

		//for investors
		if(globs.investorpercentage.Count > 0)
		{
			// Investor tags are written only when the list is non-empty. _LoadGlobs checks for the
			// tag, and if it is missing the fields keep the values a new _main starts with.
			Save(globs.investorname.ToArray(), "InvestorName");
			Save(globs.investorpercentage.ToArray(), "InvestorPercentage");
		}
		if(globs.investorofferpercent.Count > 0)
		{
			Save (globs.investorofferpercent.ToArray(), "investorofferpercent");
			Save (globs.investoroffername.ToArray(), "investoroffername");
			Save (globs.investorofferends.ToArray(), "investorofferends");
			Save (globs.investoroffercash.ToArray(), "investoroffercash");
		}
		
	}

	/// <summary>
	/// Reads a full _main for the slot in saveslot into a new instance. The optional groups that
	/// need a tag check come first, then the fields that are always written.
	/// </summary>
	public static _main _LoadGlobs()
	{
		_main returnvalue = new _main();
		
		// A reader still open from loading another slot is closed first, so the reads below use
		// this slot's file. The quartexp and prservices reads read through it with no TagExists
		// guard.
		if(reader != null)
		{
			reader.Dispose();
			reader = null;
		}
		prereadcheck();
		// Both genre lists are read when only genreused is present, so the two tags must always be
		// written together, as _Save does.
		if(reader.TagExists(saveslot+"genreused"))
		{
				returnvalue.genresused = reader.ReadList<int>(saveslot+"genreused");
			returnvalue.whengenreused = reader.ReadList<int>(saveslot+"whengenreused");
		}



		//investor ofers
		if(reader.TagExists(saveslot+"investorofferpercent"))
		{
			// All four offer arrays are read when the percent tag exists. If one of the others is
			// missing, its Load*Array call still gives the one-element default.
			returnvalue.investoroffercash = new List<float>(LoadFloatArray("investoroffercash"));
			returnvalue.investorofferends = new List<int>(LoadIntArray ("investorofferends"));
			returnvalue.investoroffername= new List<string>(LoadStringArray ("investoroffername"));
			returnvalue.investorofferpercent = new List<float>(LoadFloatArray ("investorofferpercent"));
		}


		if(reader.TagExists(saveslot+"InvestorPercentage"))
		{
			returnvalue.investorpercentage = new List<float>(LoadFloatArray("InvestorPercentage"));
			returnvalue.investorname = new List<string>(LoadStringArray("InvestorName"));
		}

		if(reader.TagExists(saveslot+"InvestorPercentage"))
		{
			returnvalue.investorpercentage = new List<float>(LoadFloatArray("InvestorPercentage"));
			returnvalue.investorname = new List<string>(LoadStringArray("InvestorName"));
		}
		// If reading fansarrayexta throws, a zeroed array of 1200 entries is used instead.
		try {
			print ("found exta");
			returnvalue.fansarrayexta = LoadIntArray ("fansarrayexta");
			
		}
		catch{
			returnvalue.fansarrayexta = new int[1200];
			
			print ("cant find ext a fan");
		}
		
		// Any other length is also replaced with zeros. For example, a slot without the tag makes
		// LoadIntArray return new int[1]; a length of 1 is not 1200, so a fresh int[1200] is
		// stored.
		if(returnvalue.fansarrayexta.Length != 1200)
		{
			returnvalue.fansarrayexta = new int[1200];
		}


		returnvalue.difficulty = LoadInt("difficulty");
		returnvalue.trendingGenre = LoadInt("trendingGenre");
		returnvalue.trendingPlatform = LoadInt("trendingPlatform");
		returnvalue.trendingRating = LoadInt("trendingRating");
		returnvalue.trendingTheme = LoadInt("trendingTheme");
		returnvalue.trends = LoadIntArray("trends");
		returnvalue.endTrend = LoadIntArray("endTrend");
		returnvalue.startTrend = LoadIntArray("startTrend");
		returnvalue.gameover = LoadBool("gameover");
		returnvalue.lastevent = LoadInt("lasteven");
		returnvalue.fansarray = LoadIntArray("fansarray");
		returnvalue.loanOut = LoadBoolArray("loanOut");
		returnvalue.loanAmounts = LoadFloatArray("loanAmounts");
		returnvalue.loanPaymentDay = LoadIntArray("loanPaymentDay");
		returnvalue.loanDueDate = LoadIntArray("loanDueDate");
		returnvalue.loanRemaining = LoadFloatArray("loanRemaining");
		returnvalue.playername = LoadString("playername");
		returnvalue.studioname = LoadString("studioname");
		returnvalue.maxplatforms = LoadInt("maxplatforms");
		returnvalue.money = LoadFloat("money");
		returnvalue.day = LoadInt("day");
		returnvalue.fans = LoadFloat("fans");
		returnvalue.teamsunlocked = LoadBoolArray("teamsunlocked");
		returnvalue.onProjectNumbers = LoadIntArray("onprojectnumbers");
		returnvalue.EmployeeData = LoadEmployeeData("employeedata");
		returnvalue.Locations = LoadLocationData("locations");
		// These three reads call the reader directly, so a missing quartrev or quartmoney tag gets
		// no default the way LoadFloatArray would give one.
		returnvalue.quarterlyExpenses = reader.ReadList<float>(saveslot+"quartexp");
		returnvalue.quarterlyRevenue = reader.ReadList<float>(saveslot+"quartrev");
		returnvalue.quarterlyMoney = reader.ReadList<float>(saveslot+"quartmoney");
		returnvalue.unlockedPerks = LoadBoolArray("unlockedperks");
		returnvalue.completedGameEngines = LoadProjectData("compengines");
		returnvalue.completedVideoGames = LoadProjectData("compgames");
		returnvalue.completedHardware = LoadProjectData("comphard");
		returnvalue.PRServices = reader.ReadList<PRService>(saveslot+"prservices");
		returnvalue.researchstatus = LoadBoolArray("researchstatus");
		returnvalue.conventionsServices = LoadIntArray("conser");
		returnvalue.brandServices = LoadIntArray("brandser");
		returnvalue.fanServices = LoadIntArray("fanser");
		returnvalue.hardwareServices = LoadIntArray("hardser");
		// Each float array is wrapped in a new List, so a missing tag yields a one-element list
		// holding 0f.
		returnvalue.exp1 = new List<float>(LoadFloatArray("exp1"));
		returnvalue.exp2 = new List<float>(LoadFloatArray("exp2"));
		returnvalue.exp3 = new List<float>(LoadFloatArray("exp3"));
		returnvalue.exp4 = new List<float>(LoadFloatArray("exp4"));
		returnvalue.exp5 = new List<float>(LoadFloatArray("exp5"));
		returnvalue.exp6 = new List<float>(LoadFloatArray("exp6"));
		returnvalue.exp7 = new List<float>(LoadFloatArray("exp7"));
		returnvalue.exp8 = new List<float>(LoadFloatArray("exp8"));
		returnvalue.exp9 = new List<float>(LoadFloatArray("exp9"));
		returnvalue.rev1 = new List<float>(LoadFloatArray("rev1"));
		returnvalue.rev2 = new List<float>(LoadFloatArray("rev2"));
		returnvalue.rev3 = new List<float>(LoadFloatArray("rev3"));
		returnvalue.rev4 = new List<float>(LoadFloatArray("rev4"));
		returnvalue.rev5 = new List<float>(LoadFloatArray("rev5"));
		returnvalue.rev6 = new List<float>(LoadFloatArray("rev6"));
		returnvalue.rev7 = new List<float>(LoadFloatArray("rev7"));
		returnvalue.rev8 = new List<float>(LoadFloatArray("rev8"));
		returnvalue.com1 = new List<float>(LoadFloatArray("com1"));
		returnvalue.com2 = new List<float>(LoadFloatArray("com2"));
		returnvalue.com3 = new List<float>(LoadFloatArray("com3"));
		returnvalue.com4 = new List<float>(LoadFloatArray("com4"));
		returnvalue.com5 = new List<float>(LoadFloatArray("com5"));
		returnvalue.com6 = new List<float>(LoadFloatArray("com6"));
		returnvalue.com7 = new List<float>(LoadFloatArray("com7"));
		returnvalue.me1 = new List<float>(LoadFloatArray("me1"));
		return returnvalue;
	}



	/// <summary>
	/// Each call takes the next number from the shared SavedGamesManager counter instead of reusing
	/// the current slot. It returns true on every path that reaches the end.
	/// </summary>
	public static bool _Save(bool auto)
	{
		SavedGamesManager.saveslotnumber ++;
		saveslot = SavedGamesManager.saveslotnumber;
		_main globs = _main.vars();
		globs.saveslotnumber = saveslot;
		
		// The calendar uses 28-day months and 12-month years of 336 days, all counted from 1. For
		// day 400: the year is 400/336 = 1, plus 1 = 2; the month is 400/28 = 14, 14 % 12 = 2,
		// plus 1 = 3; the day is 400 % 28 = 8, plus 1 = 9. So dateout is "3/9/2".
		int year = Mathf.FloorToInt(globs.day/336)+1;
		int month = Mathf.FloorToInt (globs.day/28) % 12+1;
		int dayo = ((globs.day % 28))+1;
		
		string dateout = "" +month +"/" + dayo +"/" + year;
		
		
		// The label registered with SavedGamesManager holds the studio name, a line break, the
		// date, and money formatted with N2 (two decimals with group separators) followed by "K".
		// Auto saves add " | Auto" and pass true as the last argument.
		if(auto)
		{
			SavedGamesManager.addfile(saveslot.ToString(),globs.studioname +"\n"+ dateout + " | $" + globs.money.ToString("N2") +"K" +" | Auto", true);
		}else{
			SavedGamesManager.addfile(saveslot.ToString(), globs.studioname +"\n"+ dateout +" | $" + globs.money.ToString("N2") +"K", false);
		}
		
		// Opens the writer for the new slot file before any tag is written. A reader left open
		// from an earlier load is closed here.
		prewritecheck();
		_Save(globs);
		
		
		Save(ProjectManager.me);
		// Flushes PlayerPrefs so that values stored by the three-argument Save(bool) are kept
		// along with the file.
		PlayerPrefs.Save();
		
		
		// Commits all buffered tags to saveslot + ".txt", then disposes and clears the writer. The
		// next Save or Load then opens a new handle for whatever saveslot holds at that time.
		writer.Save();
		writer.Dispose();
		writer = null;
	
		
		
		return true;
	}
	
	/// <summary>
	/// Forwards to _LoadGlobs, so saveslot must be set to the slot to read before calling.
	/// </summary>
	public static _main _Loadmain()
	{
		return _LoadGlobs();
		
	}

}
