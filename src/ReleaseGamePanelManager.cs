/*
 * Drives one release window for a Project in three modes chosen from its type: a game with a price
 * tier, hardware with a price tier and a third-party investment level, or a game with a monthly
 * support budget. open stores the project and mode, then toggles the window's grandparent off and
 * on so OnEnable rebuilds the labels, sliders and buttons from it. The slider callbacks
 * PricePointUpdate and thirdpartyupdate write the chosen levels back into WIPGame. Update reprices
 * the advertising choices every frame for the cost label, and ReleaseGame charges that same sum,
 * records expenses, sets the release status and may pass the project to the review window.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ReleaseGamePanelManager : MonoBehaviour
{
    public Slider pricepoint;
    public TextMeshProUGUI pricepointtext;
    public TextMeshProUGUI buttontext;
    public Button buttonobj;
    public TextMeshProUGUI headertext;
    public _main globs;
    public GameObject reviewpanel;
    public ReviewGamePanelManager revman;
    public GameObject updatebutton;

    /// <summary>
    /// The project being edited; open replaces it, and every other method reads and writes its
    /// fields.
    /// </summary>
    public Project WIPGame = new Project();

    /// <summary>
    /// Mode index: 0 for a game, 1 for hardware, 2 for a game with a support budget. open derives
    /// it from Project.type, and every switch in this class branches on it.
    /// </summary>
    public int panelnum;
    public TextMeshProUGUI thirdpartytextobj;
    public Slider thirdpartyslider;

    public GameObject gamenamemain;
    public InputField gamenamefield;

    public TextMeshProUGUI costtext;

    /// <summary>
    /// Gives the MMOUpdateHandler on the parent's fourth child the current project in its t field;
    /// the sibling index 3 is fixed, so reordering siblings changes which object is found.
    /// </summary>
    public void transferproj()
    {
        transform.parent.GetChild(3).gameObject.GetComponent<MMOUpdateHandler>().t = WIPGame;
    }

    /// <summary>
    /// Shows the window on p in its mode, rebuilding it even when it is open already.
    /// </summary>
    public void open(Project p)
    {
        WIPGame = p;
        // Type 2 maps to mode 1 and type 3 to mode 2; type 0, 1 or any other value falls through
        // to mode 0.
        panelnum = p.type == 2 ? 1 : p.type == 3 ? 2 : 0;
        // OnEnable fires only on an inactive-to-active change, so switching off first forces it to
        // run even while the window is showing.
        transform.parent.parent.gameObject.SetActive(false);
        transform.parent.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Copies the name field into the project and the header as the player types; any exception is
    /// caught and only printed.
    /// </summary>
    public void inputUpdate()
    {
        try
        {
            WIPGame.name = gamenamefield.text;
            headertext.text = WIPGame.name;
        }
        catch
        {
            print("caught");
        }
    }

    void OnEnable()
    {
        // Starts with the update button, the third-party block and the release button hidden; only
        // the mode branches below turn them back on.
        updatebutton.SetActive(false);
        globs = _main.vars();
        pricepoint.gameObject.transform.parent.gameObject.SetActive(true);
        transform.parent.GetChild(3).gameObject.GetComponent<MMOUpdateHandler>().t = WIPGame;
        thirdpartyslider.transform.parent.parent.parent.gameObject.SetActive(false);
        buttonobj.transform.parent.gameObject.SetActive(false);

        pricepoint.interactable = true;

        transferproj();

        headertext.text = WIPGame.name;
        // The slider is set from the stored tier before any correction; mode 0 sets it again after
        // clamping.
        pricepoint.value = WIPGame.priceRange;
        try
        {
            // Only release status 1 shows the editable name row, though both branches copy the
            // name into the field; any exception here leaves the row hidden.
            if (WIPGame.releasestatus == 1)
            {
                gamenamemain.SetActive(true);
                gamenamefield.text = WIPGame.name;
            }
            else
            {
                gamenamemain.SetActive(false);
                gamenamefield.text = WIPGame.name;
            }
        }
        catch
        {
            gamenamemain.SetActive(false);
        }

        string pricestring = string.Empty;
        switch (panelnum)
        {
            case 0:
                pricepointtext.text = I2.Loc.LocalizationManager.GetTermTranslation("Price Point");
                // Status 2, which ReleaseGame sets, freezes the price slider and hides the release
                // button in this mode.
                if (WIPGame.releasestatus == 2)
                {
                    pricepoint.interactable = false;
                    buttonobj.transform.parent.gameObject.SetActive(false);
                }

                else
                {
                    pricepoint.interactable = true;
                    buttonobj.transform.parent.gameObject.SetActive(true);
                }


                    // Publisher-backed games hide the whole price block and have their tier forced
                    // to 0.
                    if (WIPGame.isBackedByPublisher)
                {
                    pricepoint.gameObject.transform.parent.parent.parent.gameObject.SetActive(false);
                    WIPGame.priceRange = 0;
                }
                else
                {
                    pricepoint.gameObject.transform.parent.parent.parent.gameObject.SetActive(true);
                }

                

                // Tiers 0 to 2 show one to three dollar signs, and tier 3 is pulled back to 1 and
                // shows $$. Any other value leaves the label empty.
                switch (WIPGame.priceRange)
                {
                    case 0:
                        pricestring = "$";
                        break;
                    case 1:
                        pricestring = "$$";
                        break;
                    case 2:
                        pricestring = "$$$";
                        break;
                    case 3:
                        WIPGame.priceRange = 1;
                        pricestring = "$$";
                        break;
                }
                // The slider follows the corrected tier, so its callback stores that tier again.
                pricepoint.value = WIPGame.priceRange;
                // The tier label is reached by a fixed path from the slider's parent (child 0,
                // then its child 0, then its child 1). Every slider label in this class uses the
                // same path, so the prefab must keep that shape.
                pricepoint.transform.parent.gameObject.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = pricestring;
                buttontext.text = I2.Loc.LocalizationManager.GetTermTranslation("Release Game");

                break;
            case 1:

                headertext.text = WIPGame.name;
                pricepointtext.text = I2.Loc.LocalizationManager.GetTermTranslation("Hardware Price");
                pricepoint.gameObject.transform.parent.parent.parent.gameObject.SetActive(true);
                pricestring = string.Empty;
                // Hardware allows a fourth tier, 3, which shows the translated Large Profit text
                // instead of dollar signs.
                switch (WIPGame.priceRange)
                {
                    case 0:
                        pricestring = "$";
                        break;
                    case 1:
                        pricestring = "$$";
                        break;
                    case 2:
                        pricestring = "$$$";
                        break;
                    case 3:
                        pricestring = I2.Loc.LocalizationManager.GetTermTranslation("Large Profit");
                        break;
                }
                pricepoint.transform.parent.gameObject.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = pricestring;


                thirdpartyslider.transform.parent.parent.parent.gameObject.SetActive(true);

                if (WIPGame.releasestatus == 2)
                {
                    buttonobj.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    buttonobj.transform.parent.gameObject.SetActive(true);
                }

                buttontext.text = I2.Loc.LocalizationManager.GetTermTranslation("Release Hardware");

                string thirdpartystring2 = string.Empty;

                // The investment level indexes globs.thirdpartyinvestmentcosts and is shown in
                // thousands with N0 digit grouping, so a cost of 1500 reads $1,500K in an English
                // culture.
                thirdpartystring2 = "$" + globs.thirdpartyinvestmentcosts[WIPGame.thirdpartyinvestment].ToString("N0") + "K";
                thirdpartytextobj.text = I2.Loc.LocalizationManager.GetTermTranslation("Third Party Developer Investment") + " - " + I2.Loc.LocalizationManager.GetTermTranslation("Monthly");
                thirdpartyslider.transform.parent.gameObject.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = thirdpartystring2;
                thirdpartyslider.value = WIPGame.thirdpartyinvestment;
                break;



            case 2:

                headertext.text = WIPGame.name;
                pricepointtext.text = string.Empty;
                // Mode 2 hides only the slider's parent, not the larger block that modes 0 and 1
                // toggle, and fixes the tier at 1 whatever was stored.
                pricepoint.gameObject.transform.parent.gameObject.SetActive(false);
                WIPGame.priceRange = 1;

                // pricestring is still empty here, so this clears the tier label.
                pricepoint.transform.parent.gameObject.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = pricestring;

                thirdpartyslider.transform.parent.parent.parent.gameObject.SetActive(true);

                buttonobj.transform.parent.gameObject.SetActive(true);

                // From status 2 on, the button turns into a shutdown action and the update button
                // is shown; ReleaseGame handles shutdown by moving the status to 3.
                if (WIPGame.releasestatus != 2)
                {
                    buttontext.text = I2.Loc.LocalizationManager.GetTermTranslation("Release Game");
                }
                else
                {
                    buttontext.text = I2.Loc.LocalizationManager.GetTermTranslation("Shut Down Game");
                    updatebutton.SetActive(true);
                }

                



                // Support-budget levels 0 to 5 map to these monthly amounts in thousands.
                // thirdpartyinvestment must stay within 0 to 5 here, or the index runs past the
                // array.
                float[] thirdptcosts2 = new float[] { 50, 100, 200, 500, 1000, 1500 };
                string thirdpartystring_2 = string.Empty;

                thirdpartystring_2 = "$" + thirdptcosts2[WIPGame.thirdpartyinvestment].ToString("N0") + "K";
                thirdpartytextobj.text = I2.Loc.LocalizationManager.GetTermTranslation("Support Budget") + " - " + I2.Loc.LocalizationManager.GetTermTranslation("Monthly");
                thirdpartyslider.transform.parent.gameObject.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = thirdpartystring_2;
                thirdpartyslider.value = WIPGame.thirdpartyinvestment;
                break;
        }
    }

    /// <summary>
    /// Slider callback: stores the slider value as the investment level, with the int cast dropping
    /// any fraction, and then relabels it.
    /// </summary>
    public void thirdpartyupdate()
    {
        WIPGame.thirdpartyinvestment = (int)thirdpartyslider.value;
        string thirdpartystring = string.Empty;

        // The globs table is indexed first even in mode 2, so the level must be valid there too.
        // Mode 2 then replaces the text from its own table, so level 3 shows $500K.
        thirdpartystring = "$" + globs.thirdpartyinvestmentcosts[WIPGame.thirdpartyinvestment].ToString("N0") + "K";

        if (panelnum == 2)
        {
            float[] thirdptcosts = new float[] { 50, 100, 200, 500, 1000, 1500 };
            thirdpartytextobj.text = I2.Loc.LocalizationManager.GetTermTranslation("Support Budget") + " - " + I2.Loc.LocalizationManager.GetTermTranslation("Monthly");
            thirdpartystring = "$" + thirdptcosts[WIPGame.thirdpartyinvestment].ToString("N0") + "K";
        }

        thirdpartyslider.transform.parent.gameObject.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = thirdpartystring;
    }

    /// <summary>
    /// Slider callback for the price tier: rounds the slider to the nearest whole tier and relabels
    /// it. In mode 2 the tier stays where OnEnable fixed it.
    /// </summary>
    public void PricePointUpdate()
    {

        switch (panelnum)
        {
            case 0:
                // A rounded value of 3 stores tier 3 but leaves the label empty, because this mode
                // has text only for tiers 0 to 2.
                WIPGame.priceRange = Mathf.RoundToInt(pricepoint.value);

                string pricestring = string.Empty;

                switch (WIPGame.priceRange)
                {
                    case 0:
                        pricestring = "$";
                        break;
                    case 1:
                        pricestring = "$$";
                        break;
                    case 2:
                        pricestring = "$$$";
                        break;
                }


                pricepoint.transform.parent.gameObject.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = pricestring;
                break;

            case 1:
                WIPGame.priceRange = Mathf.RoundToInt(pricepoint.value);

                pricestring = string.Empty;

                switch (WIPGame.priceRange)
                {
                    case 0:
                        pricestring = "$";
                        break;
                    case 1:
                        pricestring = "$$";
                        break;
                    case 2:
                        pricestring = "$$$";
                        break;
                    case 3:
                        pricestring = I2.Loc.LocalizationManager.GetTermTranslation("Large Profit");
                        break;
                }


                pricepoint.transform.parent.gameObject.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = pricestring;

                break;

            case 2:


                break;
        }

    }

    /// <summary>
    /// Recomputes the advertising cost every frame while a project is set, so the cost label
    /// follows changes to WIPGame.adsliders without a callback.
    /// </summary>
    void Update()
    {
        if (WIPGame != null)
        {

            float costsetter = 0.0f;
            switch (panelnum)
            {
                case 0:
                    // Ad slot i costs adcost[i] at level 1, and 33%, 66% or 100% of adcost[i + 3]
                    // at levels 2 to 4; level 0 adds nothing. For adsliders {1, 4, 2} the sum is
                    // 15 + 500 + 1000 × 0.33 = 845, shown as Cost: 845K. The i + 3 offset limits
                    // adsliders to three entries here.
                    int[] adcost = new int[] { 15, 50, 100, 100, 500, 1000 };

                    costsetter = 0;
                    for (int i = 0; i < WIPGame.adsliders.Length; i++)
                    {
                        if (WIPGame.adsliders[i] > 0)
                        {

                            switch (WIPGame.adsliders[i])
                            {
                                case 1:
                                    costsetter += adcost[i];
                                    break;
                                case 2:
                                    costsetter += (adcost[i + 3] * 0.33f);
                                    break;
                                case 3:
                                    costsetter += (adcost[i + 3] * 0.66f);
                                    break;
                                case 4:
                                    costsetter += (adcost[i + 3]);
                                    break;
                            }

                        }
                    }

                    // Both branches do the same thing, so releasing is never blocked by cash here.
                    if (costsetter <= globs.money)
                    {
                        buttonobj.interactable = true;
                        buttontext.text = I2.Loc.LocalizationManager.GetTermTranslation("Release Game");
                    }
                    else
                    {
                        buttonobj.interactable = true;
                        buttontext.text = I2.Loc.LocalizationManager.GetTermTranslation("Release Game");
                    }
                    // N0 rounds the float sum only for display; ReleaseGame charges the unrounded
                    // value.
                    costtext.text = I2.Loc.LocalizationManager.GetTermTranslation("Cost") + ": " + costsetter.ToString("N0") + "K";

                    break;

                case 1:

                    costsetter = 0f;
                    for (int i = 0; i < WIPGame.adsliders.Length; i++)
                    {
                        if (WIPGame.adsliders[i] > 0)
                        {

                            switch (WIPGame.adsliders[i])
                            {
                                case 1:
                                    // Hardware and support modes price their slots from
                                    // globs.hardwareCost with the same level rules, so that array
                                    // needs at least adsliders.Length + 3 entries.
                                    costsetter += globs.hardwareCost[i];
                                    break;
                                case 2:
                                    costsetter += (globs.hardwareCost[i + 3] * 0.33f);
                                    break;
                                case 3:
                                    costsetter += (globs.hardwareCost[i + 3] * 0.66f);
                                    break;
                                case 4:
                                    costsetter += (globs.hardwareCost[i + 3]);
                                    break;
                            }

                        }
                    }


                    // The release button is enabled in this mode whatever the cost.
                    buttonobj.interactable = true;
                    buttontext.text = I2.Loc.LocalizationManager.GetTermTranslation("Release Hardware");

                    // Inside mode 1 only the Monthly Cost branch can match, so hardware always
                    // shows its cost as monthly.
                    switch (panelnum)
                    {
                        case 0:
                            costtext.text = I2.Loc.LocalizationManager.GetTermTranslation("Cost") + ": " + costsetter.ToString("N0") + "K";
                            break;
                        case 1:
                        case 2:
                            costtext.text = I2.Loc.LocalizationManager.GetTermTranslation("Monthly Cost") + ": " + costsetter.ToString("N0") + "K";
                            break;
                    }

                    break;


                case 2:

                    costsetter = 0f;
                    for (int i = 0; i < WIPGame.adsliders.Length; i++)
                    {
                        if (WIPGame.adsliders[i] > 0)
                        {

                            switch (WIPGame.adsliders[i])
                            {
                                case 1:
                                    costsetter += globs.hardwareCost[i];
                                    break;
                                case 2:
                                    costsetter += (globs.hardwareCost[i + 3] * 0.33f);
                                    break;
                                case 3:
                                    costsetter += (globs.hardwareCost[i + 3] * 0.66f);
                                    break;
                                case 4:
                                    costsetter += (globs.hardwareCost[i + 3]);
                                    break;
                            }

                        }
                    }


                    buttonobj.interactable = true;
                    // The button text follows the release status here too and reads Shut Down Game
                    // once the status is 2.
                    if(WIPGame.releasestatus != 2)
                    {
                        buttontext.text = I2.Loc.LocalizationManager.GetTermTranslation("Release Game");
                    }
                    else
                    {
                        buttontext.text = I2.Loc.LocalizationManager.GetTermTranslation("Shut Down Game");
                    }

                    switch (panelnum)
                    {
                        case 0:
                            costtext.text = I2.Loc.LocalizationManager.GetTermTranslation("Cost") + ": " + costsetter.ToString("N0") + "K";
                            break;
                        case 1:
                        case 2:
                            costtext.text = I2.Loc.LocalizationManager.GetTermTranslation("Monthly Cost") + ": " + costsetter.ToString("N0") + "K";
                            break;
                    }


                    break;
            }

        }

    }



    /// <summary>
    /// Charges and records the release for the current mode; each mode's path ends by deactivating
    /// the window's grandparent, which closes it.
    /// </summary>
    public void ReleaseGame()
    {
        // Charges from the same table as the label: games this one, hardware and online modes
        // globs.hardwareCost.
        float[] adcost = panelnum == 0 ? new float[] { 15, 50, 100, 100, 500, 1000 } : globs.hardwareCost;
        float costsetter = 0.0f;

        switch (panelnum)
        {
            case 0:

                costsetter = 0;
                for (int i = 0; i < WIPGame.adsliders.Length; i++)
                {
                    if (WIPGame.adsliders[i] > 0)
                    {

                        switch (WIPGame.adsliders[i])
                        {
                            case 1:
                                costsetter += adcost[i];
                                break;
                            case 2:
                                costsetter += (adcost[i + 3] * 0.33f);
                                break;
                            case 3:
                                costsetter += (adcost[i + 3] * 0.66f);
                                break;
                            case 4:
                                costsetter += (adcost[i + 3]);
                                break;
                        }

                    }
                }


                // A zero entry is appended before the cost is added to entry 0. On an empty list
                // that new entry holds the whole cost; otherwise the cost builds up in the
                // existing first entry.
                WIPGame.expense.Add(0.0f);
                WIPGame.expense[0] += costsetter;

                // The full unrounded cost is also passed to globs.expenseothertype, with the same
                // argument 7 in every mode.
                globs.expenseothertype(costsetter, 7);

                //calc reviewscores
                ReleasedProjectHandler.reviewGame(WIPGame);

                WIPGame.releasestatus = 2;

                // Scores are calculated before the status becomes 2. revman must get the project
                // before reviewpanel is activated, because its OnEnable reads the name and scores
                // at once.
                revman.WIPGame = WIPGame;
                reviewpanel.SetActive(true);

                // The rating event is logged through UniRate for every language except Korean and
                // Simplified Chinese.
                if (I2.Loc.LocalizationManager.CurrentLanguageCode != I2.Loc.LocalizationManager.GetLanguageCode("Korean") && I2.Loc.LocalizationManager.CurrentLanguageCode != I2.Loc.LocalizationManager.GetLanguageCode("Chinese (Simplified)"))
                {
                    UniRate.Instance.LogEvent(true);
                }

                _OnlineHandler.logAchievement(2);
                transform.parent.parent.gameObject.SetActive(false);
                break;


            case 1:

                costsetter = 0f;
                for (int i = 0; i < WIPGame.adsliders.Length; i++)
                {
                    if (WIPGame.adsliders[i] > 0)
                    {

                        switch (WIPGame.adsliders[i])
                        {
                            case 1:
                                costsetter += adcost[i];
                                break;
                            case 2:
                                costsetter += (adcost[i + 3] * 0.33f);
                                break;
                            case 3:
                                costsetter += (adcost[i + 3] * 0.66f);
                                break;
                            case 4:
                                costsetter += (adcost[i + 3]);
                                break;
                        }

                    }
                }


                WIPGame.expense.Add(0.0f);
                // Hardware adds only a 28th of the cost to expense[0], so a cost of 280 adds 10.
                // The full amount is appended to miscfloat and still charged in full through
                // expenseothertype, and no review is produced.
                WIPGame.expense[0] += (costsetter/28f);
                WIPGame.miscfloat.Add(costsetter);

                globs.expenseothertype(costsetter, 7);

                WIPGame.releasestatus = 2;

                _OnlineHandler.logAchievement(4);

                transform.parent.parent.gameObject.SetActive(false);
                break;


            case 2:

                // A game already at status 2 is shut down by moving it to status 3, with no charge
                // and no review.
                if(WIPGame.releasestatus == 2)
                {
                    WIPGame.releasestatus = 3;
                    transform.parent.parent.gameObject.SetActive(false);
                }
                else
                {
                    costsetter = 0f;
                    for (int i = 0; i < WIPGame.adsliders.Length; i++)
                    {
                        if (WIPGame.adsliders[i] > 0)
                        {

                            switch (WIPGame.adsliders[i])
                            {
                                case 1:
                                    costsetter += adcost[i];
                                    break;
                                case 2:
                                    costsetter += (adcost[i + 3] * 0.33f);
                                    break;
                                case 3:
                                    costsetter += (adcost[i + 3] * 0.66f);
                                    break;
                                case 4:
                                    costsetter += (adcost[i + 3]);
                                    break;
                            }

                        }
                    }


                    // Launching in this mode splits the cost as hardware does, then scores the
                    // game and opens the review window as mode 0 does.
                    WIPGame.expense.Add(0.0f);
                    WIPGame.expense[0] += (costsetter/28f);
                    WIPGame.miscfloat.Add(costsetter);

                    globs.expenseothertype(costsetter, 7);

                    //calc reviewscores
                    ReleasedProjectHandler.reviewGame(WIPGame);

                    WIPGame.releasestatus = 2;

                    revman.WIPGame = WIPGame;
                    reviewpanel.SetActive(true);
                    transform.parent.parent.gameObject.SetActive(false);
                }
                
                break;
        }

    }


}
