using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StatSliderAdjustUI : MonoBehaviour
{
    public TextMeshProUGUI[] percentageTextObj;
    public Slider[] SliderObj;
    public float[] realpercentages = new float[3];
    public bool ispublisher;

    // Each opening syncs the sliders with that opening's fresh WIPGame, which the panel above
    // made in its own OnEnable; at once, so that it holds even while the game is paused.
    private void OnEnable() {
        delay();
    }
    /// <summary>
    /// barvalues holds shares written by updated(), not raw slider positions, so this places those
    /// shares on the sliders and then normalises again. Each placed value runs updated(), which
    /// rewrites barvalues, so all three are read first.
    /// </summary>
    public void delay() {
        float[] shares = (float[])(ispublisher ? publisherCreateAGamePanelHandler.me.WIPGame : CreateAGamePanelHander.me.WIPGame).barvalues.Clone();
        for (int i = 0; i < 3; i++) {
            SliderObj[i].value = shares[i];
        }
        
        updated();
    }
    /// <summary>
    /// Snaps each slider to two decimals and keeps it above zero, so the sum used as a divisor
    /// below is never 0.
    /// </summary>
    public void updated()
    {
        for (int i = 0; i < SliderObj.Length; i++)
        {
            if (SliderObj[i].value == 0)
            {
                SliderObj[i].value = 0.01f;
            }
            else {
                // Example: 0.456 becomes 46, then 0.46; 0.004 rounds to 0 and is kept at 0.01.
                float rounding = Mathf.RoundToInt(SliderObj[i].value * 100);
                SliderObj[i].value = Mathf.Max(1, rounding) / 100;
            }
        }

        // Every value is above zero here, so each share below uses the sum the sliders keep.
        for (int i = 0; i < SliderObj.Length; i++) {
            if (SliderObj[i].value == 0)
            {
                SliderObj[i].value = 0.01f;
            }
            // Each value is shown as a share of the sum: 0.2, 0.3 and 0.5 show 20 %, 30 %, 50 %.
            // "00" pads 5 to "05". After rounding, the texts may not add up to 100.
            percentageTextObj[i].text = Mathf.RoundToInt(SliderObj[i].value / (SliderObj[0].value + SliderObj[1].value + SliderObj[2].value) * 100).ToString("00");
            
            percentageTextObj[i].text += " %";
            realpercentages[i] = (SliderObj[i].value / (SliderObj[0].value + SliderObj[1].value + SliderObj[2].value));
        }
        // The stored shares always add up to 1, whatever the slider positions.
        if (!ispublisher)
        {
            CreateAGamePanelHander.me.WIPGame.barvalues[0] = realpercentages[0];
            CreateAGamePanelHander.me.WIPGame.barvalues[1] = realpercentages[1];
            CreateAGamePanelHander.me.WIPGame.barvalues[2] = realpercentages[2];
        }
        else {
            publisherCreateAGamePanelHandler.me.WIPGame.barvalues[0] = realpercentages[0];
            publisherCreateAGamePanelHandler.me.WIPGame.barvalues[1] = realpercentages[1];
            publisherCreateAGamePanelHandler.me.WIPGame.barvalues[2] = realpercentages[2];
        }
    }
}
