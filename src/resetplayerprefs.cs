/*
 * Deletes every PlayerPrefs key, then saves at once so the wipe is written out.
 */
using UnityEngine;

public class resetplayerprefs : MonoBehaviour
{
    public void resetplayers()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
}
