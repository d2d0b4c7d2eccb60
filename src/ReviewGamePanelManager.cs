/*
 * Shows the six reviews of WIPGame and their average in timed steps. reset hides the average and
 * gives each ReviewObj its index and the project. OnEnable then fills the header and the average,
 * and timed fades the reviews in two at a time before the average. The waits use real time, so
 * they run even when Time.timeScale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ReviewGamePanelManager : MonoBehaviour
{

    public _main globs;
    public ReviewObj[] revs;
    public TextMeshProUGUI headertext;

    public Project WIPGame = new Project();

    public TextMeshProUGUI scoreaveragetext;

    public Color col = new Color(0.1686f, 0.1686f, 0.1686f, 1.0f);

    public void reset()
    {
        scoreaveragetext.CrossFadeColor(Color.clear, 0.0f, true, true);

        for (int i = 0; i < revs.Length; i++)
        {
            revs[i].mynum = i;
            revs[i].temp = WIPGame;
            revs[i].reset();
        }

    }

    void OnEnable()
    {
        reset();

        headertext.text = WIPGame.name;

        // The mean always covers exactly six scores: 8, 7, 6, 9, 5 and 7 give 42 / 6 = 7.0.
        // reviewScores needs six entries, and revs needs six objects for the fade steps.
        float ave = 0;
        for(int i = 0; i < 6; i++)
        {
            ave += WIPGame.reviewScores[i];
        }
        ave = ave / 6;

        scoreaveragetext.text = I2.Loc.LocalizationManager.GetTermTranslation("Average Score") + ": " + ave.ToString("N1");

        StartCoroutine(timed());
    }

    IEnumerator timed()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.3f));
        first();
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.8f));
        second();
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.8f));
        third();
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.8f));
        fourth();
    }

    public void first()
    {
        revs[0].fadeIn();
        revs[1].fadeIn();
    }

    public void second()
    {
        revs[2].fadeIn();
        revs[3].fadeIn();
    }


    public void third()
    {
        revs[4].fadeIn();
        revs[5].fadeIn();
    }

    public void fourth()
    {
        scoreaveragetext.CrossFadeColor(col, 0.6f, true, true);
    }



    void Update()
    {
    
    }
}
