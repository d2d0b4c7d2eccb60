/*
 * One research entry button. Selected charges cost through gl.expense and marks research id as
 * bought only when money covers it. It then refreshes the research panel, whose filter drops the
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class researchObjectTemplateHandler : MonoBehaviour
{
    public Image img;
    public TextMeshProUGUI desc;
    public TextMeshProUGUI price;
    public Sprite[] spr;
    public int cost;
    public int id = -1;

    public void Selected()
    {
        _main gl = _main.vars();
        if (gl.money >= cost)
        {
            gl.expense(cost);
            gl.researchstatus[id] = true;
            ResearchPanelManager.researchbought();
        }
    }
}
