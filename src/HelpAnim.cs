/*
 * Switches the help screen between slide and tap input modes, stores the choice through MyPref,
 * and swaps each mode's highlighted and plain objects. With no stored mode getMode returns 1, so
 * tap is shown first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HelpAnim : MonoBehaviour
{
    public GameObject activeSlide;
    public GameObject inActiveSlide;

    public GameObject activeTap;
    public GameObject inActiveTap;

    // Use this for initialization
    void Start()
    {
        if (MyPref.getMode() == 0)
            activateSlide();
        else
            activateTap();  
    }

    public void activateSlide()
    {
        MyPref.setMode(0);
        activeSlide.SetActive(true);
        inActiveSlide.SetActive(false);

        activeTap.SetActive(false);
        inActiveTap.SetActive(true);
    }

    public void activateTap()
    {
        MyPref.setMode(1);
        activeSlide.SetActive(false);
        inActiveSlide.SetActive(true);

        activeTap.SetActive(true);
        inActiveTap.SetActive(false);
    }

    public void close()
    {
        UI_Manager.isHelpScreen = false;
        // Restores normal time scale so that gameplay resumes as the panel hides.
        Time.timeScale = 1f;
        gameObject.SetActive(false);
    }
}
