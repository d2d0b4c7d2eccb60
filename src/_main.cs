/*
 * Holds all state of one game as a single static instance of _main that other classes reach
 * through vars. init and reset install a fresh empty instance, setGlobs installs a loaded one, and
 * anything caching the old reference must fetch it again afterwards. The money methods change
 * money and also add the amount to per-quarter lists chosen by a type number, where the quarter
 * index is day / 336 and the list must already hold that many entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _main : MonoBehaviour
{
	static _main instance;

	// internal ones
	public static bool wegood;
	public int saveslotnumber;
	public static bool TESTING;
	public bool loadedgame;
	
	// global ones
	public int day;
	 public float fans;
	public bool mobile = true;
	public string playername = string.Empty;
	public string studioname = string.Empty;
	public float money = 100;
	public int maxplatforms = 3;
	public bool[] teamsunlocked = new bool[]{true,true,true};
	public int[] onProjectNumbers = new int[30];
	public List<EmployeeData> EmployeeData = new List<EmployeeData>();
	public List<LocationData> Locations = new List<LocationData>();
	
	// financial stuff
	public List<float> quarterlyExpenses = new List<float>();
	public List<float> quarterlyRevenue = new List<float>();
	public List<float> quarterlyMoney = new List<float>();
	public bool gameover;
	public int lastevent;
	
	public bool[] unlockedPerks = new bool[100];
	
	public List<Project> completedGameEngines = new List<Project>();
	public List<Project> completedVideoGames = new List<Project>();
	public List<Project> completedHardware = new List<Project>();
	
	public List<PRService> PRServices = new List<PRService>();
	public int[] conventionsServices = new int[3];
	public float[] conventionsCost = new float[] { 35, 20, 10, 1000, 350,300 };
	public int[] brandServices = new int[3];
	public float[] brandServicesCost = new float[6];
	public int[] fanServices = new int[3];
	public float[] fanServicesCost = new float[]{3,5,12,8,15,25};
	public int [] hardwareServices = new int[3];
	public float [] hardwareCost = new float[]{30,150,300,300,750,2000};
	public float[] promogamecost = new float[] { 30, 150, 300, 300, 750, 2000 };
	public float[] thirdpartyinvestmentcosts = new float[]{0,100,250,500,1250,3000};
	
	public bool[] researchstatus = new bool[100];
	
	public int difficulty;
	
	/// <summary>
	/// The loan arrays are parallel by slot: slot 0 pairs loanAmounts 500 with repayAmounts 600,
	/// slot 1 pairs 1500 with 1750.
	/// </summary>
	public bool[] loanOut = new bool[2];
	public float[] loanAmounts = new float[]{500,1500};
	public float[] repayAmounts = new float[]{600,1750};
	public int[] loanPaymentDay = new int[2];
	public int[] loanDueDate = new int[2];
	public float[] loanRemaining = new float[2];

	public int[] fansarray = new int[4*600];
	public int [] fansarrayexta = new int[4*300];
	public List<int> genresused = new List<int>();
	public List<int> whengenreused = new List<int>();


	public List<float> investorpercentage = new List<float>();
	public List<string> investorname = new List<string>();
	public List<float> investorofferpercent = new List<float>();
	public List<float> investoroffercash = new List<float>();
	public List<int> investorofferends = new List<int>();
	public List<string> investoroffername = new List<string>();

	public int trendingTheme = -1;
	public int trendingGenre = -1;
	public int trendingPlatform = -1;
	public int trendingRating = -1;
	public int[] endTrend = new int[4];
	public int[] startTrend = new int[4];
	 /// <summary>
	 /// All four slots start at -1, the same starting value as the four trending fields above.
	 /// </summary>
	 public int[] trends = new int[4]{-1,-1,-1,-1};

	public List<float> exp1 = new List<float>();
	public List<float> exp2 = new List<float>();
	public List<float> exp3 = new List<float>();
	public List<float> exp4 = new List<float>();
	public List<float> exp5 = new List<float>();
	public List<float> exp6 = new List<float>();
	public List<float> exp7 = new List<float>();
	public List<float> exp8 = new List<float>();
	public List<float> exp9 = new List<float>();
	
	public List<float> rev1 = new List<float>();
	public List<float> rev2 = new List<float>();
	public List<float> rev3 = new List<float>();
	public List<float> rev4 = new List<float>();
	public List<float> rev5 = new List<float>();
	public List<float> rev6 = new List<float>();
	public List<float> rev7 = new List<float>();
	public List<float> rev8 = new List<float>();
	
	public List<float> com1 = new List<float>();
	public List<float> com2 = new List<float>();
	public List<float> com3 = new List<float>();
	public List<float> com4 = new List<float>();
	public List<float> com5 = new List<float>();
	public List<float> com6 = new List<float>();
	public List<float> com7 = new List<float>();
	
	public List<float> me1 = new List<float>();
	
	/// <summary>
	/// released is pinned to 2, so the values run 0 to 3; Revtype numbers 1, 2 and 5 all fall
	/// within the types the revenue books switch on.
	/// </summary>
	public enum Gamestatus { indevelopment, pending, released = 2, shutdown }
	public enum Revtype { hardware = 1, games = 2, prize = 5 }

	public static void reset()
	{
		// init clears and replaces the instance as well, so reset yields the same fresh empty
		// state.
		instance = null;
		_main.init();
	}
	
	void Start(){
		Application.targetFrameRate = 60;
		}
	
//to be called to create the singleton for the first time
	public static void init()
	{
		instance = null;
		
		// Made with new rather than AddComponent, the instance is not attached to any GameObject,
		// so Unity does not call its Start.
		instance = new _main();
		wegood = true;
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			instance.mobile = true;
			}
	}
	
	
	public static void setGlobs(_main set)
	{
		instance = set;
	}
	
	public static _main vars()
	{
		return instance;
	}



	public void expense(float num){
		money -= num;
		}
	public void revenue(float num){
		}
	public void expenseothertype(float num,int type){
		money -= num;
		// day / 336 is integer division, so days 0 to 335 book into entry 0 and day 700 into entry
		// 2; that index must exist in the chosen list or the indexer throws
		// ArgumentOutOfRangeException.
		int q = Mathf.FloorToInt(vars().day / 336);
			// A type outside 1 to 9 still reduces money but is booked in no list.
			switch (type) {
		    
			case 1:
				exp1[q] += num;
				break;
			case 2:
				exp2[q] += num;
				break;
			case 3:
				exp3[q] += num;
				break;
			case 4:
				exp4[q] += num;
				break;
			case 5:
				exp5[q] += num;
				break;
			case 6:
				exp6[q] += num;
				break;
			case 7:
				exp7[q] += num;
				break;
			case 8:
				exp8[q] += num;
				break;
			case 9:
				exp9[q] += num;
				break;
			} //end type
		}
	/// <summary>
	/// Investors take their summed percentage, booked as expense type 9, and only the rest stays in
	/// money and reaches the revenue lists. Example: investors at 10 and 15 percent on 200 book 50
	/// as expense and add 150.
	/// </summary>
	public void revenueothertype(float num,int type){
		float added = 0;
		for (int i = 0; i < instance.investorpercentage.Count; i++) {
			added += instance.investorpercentage[i];
			}
        // Money first gets the full amount; expenseothertype then takes the investor share back
        // out, so money rises by the remainder only, and num is shrunk afterwards so the revenue
        // list records that remainder too.
        instance.money = instance.money + num;
			instance.expenseothertype (num * (added/100),9);
			num *= (100-added)/100;
        int q = Mathf.FloorToInt(vars().day / 336);

        // Type 9 has no revenue list; like any type outside 1 to 8 it only changes money.
        switch (type)
        {

            case 1:
                rev1[q] += num;
                break;
            case 2:
                rev2[q] += num;
                break;
            case 3:
                rev3[q] += num;
                break;
            case 4:
                rev4[q] += num;
                break;
            case 5:
                rev5[q] += num;
                break;
            case 6:
                rev6[q] += num;
                break;
            case 7:
                rev7[q] += num;
                break;
            case 8:
                rev8[q] += num;
                break;
        } //end type

    }
    /// <summary>
    /// Books revenue and adds it to money, with no investor share, unlike the two-argument
    /// overload.
    /// </summary>
    public void revenueothertype(float num,int type,bool other){
		// The bool only selects this overload and is not read.
		money += num;
		int q = Mathf.FloorToInt(vars().day / 336);
		switch (type) {
		case 1:
			rev1[q]+=num;
			break;
		case 2:
			rev2[q]+=num;
			break;
		case 3:
			rev3[q]+=num;
			break;
		case 4:
			rev4[q]+=num;
			break;
		case 5:
			rev5[q]+=num;
			break;
		case 6:
			rev6[q]+=num;
			break;
		case 7:
			rev7[q]+=num;
			break;
		case 8:
			rev8[q]+=num;
			break;
		} //end type
	}
	}
