/*
 * Writes whole-number point values into text boxes using the current culture's digit grouping, so
 * 12345 shows as 12,345 in English.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StatPointBoxesUI : MonoBehaviour
{
    public TextMeshProUGUI[] TextObjs;
    /// <summary>
    /// _array needs at least as many entries as TextObjs.
    /// </summary>
    public void setPoints(int[] _array)
    {
        for(int i = 0; i < TextObjs.Length; i ++)
        {
            TextObjs[i].text = _array[i].ToString("N0");
        }
    }
    public void setPoints(int CI, int GF, int PC, int SW)
    {
        TextObjs[0].text = CI.ToString("N0");
        TextObjs[1].text = GF.ToString("N0");
        TextObjs[2].text = PC.ToString("N0");
        TextObjs[3].text = SW.ToString("N0");
    }
}
