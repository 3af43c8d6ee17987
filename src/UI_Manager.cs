using UnityEngine;

public class UI_Manager : MonoBehaviour
{
    public static UI_Manager Instance;
    public static bool isHelpScreen;

    public enum ScreenState { MainScreen, GamePlay, GamePlayImage, GamePlayMissing }
    public ScreenState currentState;

    /// <summary>
    /// One screen a state, in the order of ScreenState.
    /// </summary>
    public GameObject[] screens;
    public GameObject helpScreen;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The menu's buttons call this with a state's number. The first game screen shown also shows
    /// the help screen and pauses time until HelpAnim.close.
    /// </summary>
    public void showScreen(int state)
    {
        currentState = (ScreenState)state;
        for (int i = 0; i < screens.Length; i++)
            screens[i].SetActive(i == state);

        if (currentState != ScreenState.MainScreen && MyPref.getHelp() == 1)
        {
            MyPref.setHelp();
            isHelpScreen = true;
            Time.timeScale = 0;
            helpScreen.SetActive(true);
        }
    }
}
