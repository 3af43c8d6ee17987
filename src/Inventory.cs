/*
 * Rebuilds the answer string from the items in the slots and checks it against the word of the
 * active gameplay screen. Slot.OnDrop triggers this through the bubbling IHasChanged call, and
 * Start runs it once. In each of the three gameplay states, a full-length wrong word plays the
 * error animation and a matching word starts the completion sound and animation.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Inventory : MonoBehaviour , IHasChanged {

    [SerializeField] Transform slots;
    [SerializeField] Text inventoryText;

    // Use this for initialization
    void Start () {
        HasChanged ();
    }

    public void HasChanged ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Children are visited in hierarchy order and empty slots are skipped, so the string packs
        // the item names left to right. For example, slots holding C, nothing, A and T give "CAT".
        foreach (Transform slotTransform in slots)
        {
            GameObject item = slotTransform.GetComponent<Slot>().item;
            if(item)
                sb.Append(item.name);
        }


        if(UI_Manager.Instance.currentState == UI_Manager.ScreenState.GamePlay)
        {
            GamePlay gamePlay = GameObject.FindObjectOfType<GamePlay>();
            // Only a full-length wrong answer triggers the error: with letter "CAT", "CA" is
            // ignored while "CTA" fails.
            if (sb.Length == gamePlay.letter.Length)
                if(!gamePlay.letter.Equals(sb.ToString()))
                    gamePlay.onErrorAnim();

            if (gamePlay.letter.Equals(sb.ToString()) && gamePlay.isStart==true)
            {
                // Cleared so that the label shows nothing after a solved word.
                sb = new System.Text.StringBuilder();
                // Clearing isStart stops this branch from completing the same word again on later
                // calls.
                gamePlay.isStart = false;
                SoundMgr.Instance.onWordComplete();               
                StartCoroutine(gamePlay.startAnim());
            }

            inventoryText.text = sb.ToString();
        }
        else if (UI_Manager.Instance.currentState == UI_Manager.ScreenState.GamePlayImage)
        {
            GamePlayImage gamePlayImage = GameObject.FindObjectOfType<GamePlayImage>();
            if (sb.Length == gamePlayImage.letter.Length)
                if (!gamePlayImage.letter.Equals(sb.ToString()))
                    gamePlayImage.onErrorAnim();

            if (gamePlayImage.letter.Equals(sb.ToString()))
            {
                sb = new System.Text.StringBuilder();
                SoundMgr.Instance.onWordComplete();
                StartCoroutine(gamePlayImage.startAnim());
            }

            inventoryText.text = sb.ToString();
        }
        else if (UI_Manager.Instance.currentState == UI_Manager.ScreenState.GamePlayMissing)
        {
            GamePlayMissing gamePlayMissing = GameObject.FindObjectOfType<GamePlayMissing>();
            if (sb.Length == gamePlayMissing.letter.Length)
                if (!gamePlayMissing.letter.Equals(sb.ToString()))
                    gamePlayMissing.onErrorAnim();

            if (gamePlayMissing.letter.Equals(sb.ToString()))
            {
                sb = new System.Text.StringBuilder();
                SoundMgr.Instance.onWordComplete();
                StartCoroutine(gamePlayMissing.startAnim());
            }

            inventoryText.text = sb.ToString();
        }
    }
}
