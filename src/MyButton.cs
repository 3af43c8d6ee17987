/*
 * Lets code set a UI button's label text through setText.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyButton : MonoBehaviour
{
    public Text buttonText;
    public Button button;

    public void setText(string text)
    {
        this.buttonText.text = text;
    }
}
