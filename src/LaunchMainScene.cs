/*
 * Loads MainScene on the first Awake. The first instance is kept in a static field, and its
 * isLaunched flag stops later instances from loading again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LaunchMainScene : MonoBehaviour
{
    public static LaunchMainScene instance;
    public bool isLaunched = false;

    void Awake()
    {
        if (LaunchMainScene.instance == null)
        {
            LaunchMainScene.instance = this;
        }

        if (!LaunchMainScene.instance.isLaunched)
        {
            LaunchMainScene.instance.isLaunched = true;
            SceneManager.LoadScene("MainScene");
        }
    }
}
