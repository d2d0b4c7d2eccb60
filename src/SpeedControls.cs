/*
 * Sets game speed through Time.timeScale and keeps three child buttons in step, with the button
 * whose index equals current as the only disabled one. Start stores the instance in me before
 * anything else, since every speed change calls me.Check. pause saves the level in pausecur so
 * resume can restore it, and Check also reruns every second.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedControls : MonoBehaviour
{
    // 0 is pause 1 normal 2 faster
    public static int current = 1;
    public static _main globs;
    public static SpeedControls me;
    public static int pausecur;
    void Start()
    {
        globs = _main.vars();
        me = this;

        ChangeSpeeda(1);

        InvokeRepeating("Check", 0, 1);
    }

    public void Check() {
        try
        {
            if (current != 0) {
                transform.GetChild(0).gameObject.GetComponent<Button>().interactable = true;
            }
            if (current != 1)
            {
                transform.GetChild(1).gameObject.GetComponent<Button>().interactable = true;
            }
            if (current != 2)
            {
                transform.GetChild(2).gameObject.GetComponent<Button>().interactable = true;
            }
            // current doubles as a child index, so levels 0 to 2 map to the first three children;
            // any exception, such as a missing child or Button, is swallowed.
            transform.GetChild(current).gameObject.GetComponent<Button>().interactable = false;
        }
        catch
        {
        }
    }

    public static void pause() {
        pausecur = current;
        ChangeSpeeda(0);
    }

    public static void resume()
    {
        ChangeSpeeda(pausecur);
    }

    /// <summary>
    /// The three super-speed methods mark the level-2 button as selected but use larger time scales
    /// than level 2: 15, 33 and 100.
    /// </summary>
    public static void superSpeed() {
        current = 2;
        me.Check();
        Time.timeScale = 15f;
    }
    public static void superSpeed2X()
    {
        current = 2;
        me.Check();
        Time.timeScale = 33f;
    }

    public static void superSpeed8X()
    {
        current = 2;
        me.Check();
        Time.timeScale = 100f;
    }
    /// <summary>
    /// Values other than 0, 1 or 2 change nothing. Used by Start, pause and resume; ChangeSpeed
    /// below does the same with higher scales of 1.35 and 2.8.
    /// </summary>
    public static void ChangeSpeeda(int a)
    {
        switch (a)
        {
            case 0:
                current = 0;
                me.Check();
                Time.timeScale = 0f;
                break;
            case 1:
                current = 1;
                me.Check();
                Time.timeScale = 1.3f;
                break;
            case 2:
                current = 2;
                me.Check();
                Time.timeScale = 2.6f;
                break;
        }
    }

    public void ChangeSpeed(int a) {
        switch (a) {
            case 0:
                current = 0;
                me.Check();
                Time.timeScale = 0f;
                break;
            case 1:
                current = 1;
                me.Check();
                Time.timeScale = 1.35f;
                break;
            case 2:
                current = 2;
                me.Check();
                Time.timeScale = 2.8f;
                break;
        }
    }
}
