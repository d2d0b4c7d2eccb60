/*
 * Lists the research items this panel can buy. reset hides every pre-spawned entry, then fills one
 * entry for each research whose type equals mypanel, that is not yet bought, and whose
 * prerequisite is -1 or already bought. Entries the player cannot afford are shown but cannot be
 * clicked. The static me points at the panel enabled most recently, and researchbought refreshes
 * that panel after a purchase.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResearchPanelManager : MonoBehaviour
{
    public GameObject template;
    public _main globs;
    public static ResearchPanelManager me;
    public int mypanel = 1;
    public List<GameObject> spawned = new List<GameObject>();

    private void OnEnable()
    {
        me = this;
        reset();
    }

    public void reset()
    {
        globs = _main.vars();

        for (int i = 0; i < spawned.Count; i++)
        {
            spawned[i].SetActive(false);
        }
        List<int> ones = new List<int>();

        for (int i = 0; i < staticglobs.researchtype.Length; i++)
        {
            if (staticglobs.researchtype[i] == mypanel && globs.researchstatus[i] != true)
            {
                if (staticglobs.researchreq[i] == -1 || globs.researchstatus[staticglobs.researchreq[i]] == true)
                {
                    ones.Add(i);
                }
            }
        }

        // Entries are filled in order from spawned, so spawned needs at least as many objects as
        // there are items to list; any left over stay hidden.
        for (int i = 0; i < ones.Count; i++)
        {
            spawned[i].SetActive(true);
            researchObjectTemplateHandler g = spawned[i].GetComponent<researchObjectTemplateHandler>();
            g.img.sprite = g.spr[staticglobs.researchpic[ones[i]]];
            g.desc.text = "<size=20>"+I2.Loc.LocalizationManager.GetTermTranslation(staticglobs.researchnames[ones[i]]) + "</size>\n" + I2.Loc.LocalizationManager.GetTermTranslation(staticglobs.researchdefinitions[ones[i]]);
            g.price.text = "$" + staticglobs.researchcost[ones[i]].ToString("N0")+ "K";
            g.cost = staticglobs.researchcost[ones[i]];
            g.id = ones[i];
            if (globs.money < g.cost)
            {
                g.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
            }
            else
            {
                g.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Refreshes only the panel held in me; other panels keep their old list until they are enabled
    /// again.
    /// </summary>
    public static void researchbought()
    {
        me.reset();
    }
}
