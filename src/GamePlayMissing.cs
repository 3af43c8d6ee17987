using UnityEngine;

/// <summary>
/// Missing-letter mode: the word stands in the slots with one letter, chosen at random, left
/// out; that letter's tile alone is in the tray.
/// </summary>
public class GamePlayMissing : GamePlay
{
    protected override void layLetters()
    {
        int missing = Random.Range(0, letter.Length);
        for (int i = 0; i < letter.Length; i++)
            addTile(letter[i], i == missing ? letters : slots.GetChild(i), i == missing);
    }
}
