using UnityEngine;
using UnityEngine.SceneManagement;

public class MainScreen : MonoBehaviour
{
    /// <summary>
    /// Plays the title tween once when the screen starts.
    /// </summary>
    public EasyTween guessWord;

    // Use this for initialization
    void Start()
    {
        guessWord.OpenCloseObjectAnimation();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
