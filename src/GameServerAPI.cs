/*
 * Runs web requests as coroutines and passes the reply text back through the shared Results
 * property. The loading object is hidden when a request ends either way, but onComplete runs only
 * on success. Callers must therefore read Results inside their callback, before another request
 * overwrites it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class GameServerAPI : MonoBehaviour {

    public static GameServerAPI Instance { get; private set; }
    public GameObject loading;
    private string results;

    // Use this for initialization
    private void Awake()
    {
        // Set in Awake so that Start methods elsewhere, such as GM's, can reach it.
        Instance = this;
    }

    private void complete()
    {
        Debug.Log(results); 
    }

    public WWW POST(string url, WWWForm formData, System.Action onComplete)
    {
        WWW www = new WWW(url, formData);
        StartCoroutine(WaitForRequest(www, onComplete));
        return www;
    }

    public WWW POST(string url, System.Action onComplete)
    {
        // With no form, this WWW issues a GET despite the method's name.
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www, onComplete));
        return www;
    }

    public string Results
    {
        get
        {
            return results;
        }
    }

    //WaitForRequest
    private IEnumerator WaitForRequest(WWW www, System.Action onComplete)
    {
        // Yielding the WWW resumes the coroutine once the download has finished.
        yield return www;

        // check for errors
        if (www.error == null)
        {
            results = www.text;
            loading.SetActive(false);
            onComplete(); 
        }
        else
        {
            Debug.Log("end error");
            loading.SetActive(false);
        }
       
    }
}
