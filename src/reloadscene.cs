/*
 * Loads the scene named _MainMenu when ReloadScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class reloadScene : MonoBehaviour
{
    public void ReloadScene()
    {
        Application.LoadLevel("_MainMenu");
    }
}
