using UnityEngine;
using UnityEngine.UI;

public class RewardRow : MonoBehaviour {
    public Image ui;
    public int coinValue = 500;

    public void done()
    {
        ui.gameObject.SetActive(true);
    }

    public void undone()
    {
        ui.gameObject.SetActive(false);
    }
}
