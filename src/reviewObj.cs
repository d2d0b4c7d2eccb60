/*
 * Displays one review of temp, picked by mynum. reset fills the translated blurb and the score out
 * of ten and hides all three texts at once, and OnDisable hides them again. fadeIn fades the name
 * in over 0.4 s, then the blurb after 0.5 s of real time, then the score 0.7 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ReviewObj : MonoBehaviour
{
    public TextMeshProUGUI name;
    public TextMeshProUGUI blurb;
    public TextMeshProUGUI score;
    public Project temp;
    public int mynum;

    void OnEnable()
    {
    }

    public void reset()
    {
        blurb.text = I2.Loc.LocalizationManager.GetTermTranslation(temp.reviewtext[mynum]);
        // N1 shows one decimal, so a score of 7.4 reads Score: 7.4/10.
        score.text = I2.Loc.LocalizationManager.GetTermTranslation("Score") + ": " + temp.reviewScores[mynum].ToString("N1") + "/10";

        name.CrossFadeAlpha(0, 0.0f, true);
        blurb.CrossFadeAlpha(0, 0.0f, true);
        score.CrossFadeAlpha(0, 0.0f, true);
    }

    private void OnDisable()
    {
        name.CrossFadeAlpha(0, 0.0f, true);
        blurb.CrossFadeAlpha(0, 0.0f, true);
        score.CrossFadeAlpha(0, 0.0f, true);
    }

    public void fadeIn()
    {
        name.CrossFadeAlpha(1, 0.4f, true);

        StartCoroutine(timed());
    }

    IEnumerator timed()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
        blurb.CrossFadeAlpha(1, 0.8f, true);
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.7f));
        score.CrossFadeAlpha(1, 0.6f, true);
    }
}
