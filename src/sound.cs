/*
 * Plays a UI click through one shared AudioSource at the effects volume saved under the _SEV
 * preference, which defaults to 1 when never set.
 */
using UnityEngine;
using UnityEngine.UI;

public class sound : MonoBehaviour
{
    public static AudioSource src;
    public AudioClip uisound;
    public static AudioClip uis;
    void OnEnable()
    {
        uis = uisound;
        if (!GetComponent<AudioSource>()) {
            src = gameObject.AddComponent<AudioSource>();
        } else {
            src = gameObject.GetComponent<AudioSource>();
        }
        src.clip = uis;
        if (!PlayerPrefs.HasKey("_SEV")) {
            PlayerPrefs.SetFloat("_SEV", 1f);
        }
        sevvol = PlayerPrefs.GetFloat("_SEV");
    }

    public static void updatesev() {
        sevvol = PlayerPrefs.GetFloat("_SEV");
    }

    public static float sevvol = 1f;
    /// <summary>
    /// Needs an enabled instance first, since OnEnable fills src and uis.
    /// </summary>
    public static void UI() {
        src.PlayOneShot(uis, sevvol);
    }
}
