/*
 * Loads the next scene in build order, wrapping round to the first after the last.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwaper : MonoBehaviour
{
    private int curScene;

    private void Awake()
    {
        curScene = SceneManager.GetActiveScene().buildIndex;
    }

    public void NextScene()
    {
        // With three scenes and current index 2, this test fails and scene 0 loads.
        if(curScene+1<=SceneManager.sceneCountInBuildSettings-1)
            SceneManager.LoadScene(curScene+1);
        else
            SceneManager.LoadScene(0);
    }
}
