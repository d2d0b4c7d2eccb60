/*
 * Loads game data tables from CSV files into static arrays when enabled: price sensitivities,
 * research entries, theme and genre names, genre and theme match scores, and per-genre stat
 * distributions. It also applies the saved UI scale to the CanvasScaler on the same object. The
 * arrays have fixed sizes, so each table must supply at least the rows and columns read, and every
 * number cell must parse, or the exception stops the remaining loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class staticglobs : MonoBehaviour
{
    public static string[] themes = new string[24];
    public static string[] genres = new string[18];
    public static int[,] genrethemematch = new int[18,24];
    public static int[,] themematch = new int[24,24];
    public static int[,] genrematch = new int[18,18];
    public static int[,] statdist = new int[18,3];
    public static string[] researchnames = new string[36];
    public static string[] researchdefinitions = new string[36];
    public static int[] researchcost = new int[36];
    public static int[] researchtype = new int[36];
    public static int[] researchreq = new int[36];
    public static int[] researchpic = new int[36];
    public static float[,] pricesenscustoms = new float[10,9];
    void OnEnable()
    {
        string[,] temptable1 = CSV.LoadCsv("consolefeeandpricesensitivitycustom", 0);
        // Loop bounds come from the table itself, so it must be no larger than 10 by 9.
        for (int x = 0; x < temptable1.GetLength(0); x++)
        {
            for (int y = 0; y < temptable1.GetLength(1); y++)
            {
                pricesenscustoms[x,y] = float.Parse(temptable1[x, y]);
            }
        }

        string[,] temptable2 = CSV.LoadCsv("research", 0);
        // Each research row needs six columns: name, definition, then cost, type, requirement and
        // picture as integers, and no more than 36 rows fit.
        for (int x = 0; x < temptable2.GetLength(0); x++) {
            researchnames[x] = temptable2[x,0];
            researchdefinitions[x] = temptable2[x,1];
            researchcost[x] = int.Parse(temptable2[x, 2]);
            researchtype[x] = int.Parse(temptable2[x, 3]);
            researchreq[x] = int.Parse(temptable2[x, 4]);
            researchpic[x] = int.Parse(temptable2[x, 5]);
        }

        // PlayerPrefs.GetFloat returns 0 for a missing key, which makes the scaler match width
        // only.
        GetComponent<CanvasScaler>().matchWidthOrHeight = PlayerPrefs.GetFloat("uiscale");

        string[,] temptable = CSV.LoadCsv("Themes", 0);
        // Only the first 24 rows are read; any further rows are ignored.
        for (int x = 0; x < 24; x++) {
            themes[x] = temptable[x,0];
        }

        string[,] temptable1b = CSV.LoadCsv("Genres", 0);
        for (int x = 0; x < 18; x++)
        {
            genres[x] = temptable1b[x, 0];
        }

        string[,] temptable2a = CSV.LoadCsv("genrethemematch", 0);
        for (int x = 0; x < 18; x++)
        {
            for (int y = 0; y < 24; y++) {
                genrethemematch[x,y] = int.Parse(temptable2a[x, y]);
            }
        }

        string[,] temptable2b = CSV.LoadCsv("genrematch", 0);
        for (int x = 0; x < 18; x++)
        {
            for (int y = 0; y < 18; y++)
            {
                genrematch[x, y] = int.Parse(temptable2b[x, y]);
            }
        }

        string[,] temptable2c = CSV.LoadCsv("themematch", 0);
        for (int x = 0; x < 24; x++)
        {
            for (int y = 0; y < 24; y++)
            {
                themematch[x, y] = int.Parse(temptable2c[x, y]);
            }
        }

        string[,] temptable3 = CSV.LoadCsv("statdist", 0);
        for (int x = 0; x < 18; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                statdist[x, y] = int.Parse(temptable3[x, y]);
            }
        }
    }
}
