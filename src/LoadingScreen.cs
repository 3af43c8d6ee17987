/*
 * Shows a loading panel for loadingTime seconds, then switches to Scene1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    public GameObject loadingPanel;
    public float loadingTime = 3f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(loadScene1());        
    }

    IEnumerator loadScene1()
    {
        yield return new WaitForSeconds(loadingTime);
        SceneManager.LoadScene("Scene1");
        // LoadScene takes effect later in the frame, so this line still runs.
        loadingPanel.SetActive(false);
    }
}
