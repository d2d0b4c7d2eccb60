/*
 * Shows three shares as slider positions and as whole percentages; a share of 0.456 sets the
 * slider to 0.456 and the label to 46%.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StatSliderDisplayUI : MonoBehaviour
{
    public TextMeshProUGUI[] percentageTextObj;
    public Slider[] SliderObj;
    /// <summary>
    /// Loops over the label count, so SliderObj and _array need at least that many entries.
    /// </summary>
    public void setValues(float[] _array)
    {
        for (int i = 0; i < percentageTextObj.Length; i++)
        {
            SliderObj[i].value = _array[i];
            percentageTextObj[i].text = Mathf.RoundToInt(_array[i] * 100).ToString() + "%";
        }
    }
    public void setValues(float a, float b, float c)
    {
        SliderObj[0].value = a;
        percentageTextObj[0].text = Mathf.RoundToInt(a * 100).ToString() + "%";

        SliderObj[1].value = b;
        percentageTextObj[1].text = Mathf.RoundToInt(b * 100).ToString() + "%";

        SliderObj[2].value = c;
        percentageTextObj[2].text = Mathf.RoundToInt(c * 100).ToString() + "%";
    }
}
