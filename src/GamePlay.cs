using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text mode: the word's letters are laid into the tray in shuffled order, to be dragged into the
/// slots.
/// </summary>
public class GamePlay : MonoBehaviour
{
    public string xmlName = "words";
    public string wordLength = "3";
    public Transform letters;
    public Transform slots;
    public string letter;
    public bool isStart;
    List<string> doneList = new List<string>();

    void Start()
    {
        nextWord();
    }

    protected virtual List<LevelData> words(List<string> doneList)
    {
        return ShareableData.Instance.ReadLevelDataFromXmlFile(xmlName, wordLength, doneList);
    }

    protected virtual void layLetters()
    {
        List<char> chars = new List<char>(letter);
        while (chars.Count > 0)
        {
            int i = Random.Range(0, chars.Count);
            addTile(chars[i], letters, true);
            chars.RemoveAt(i);
        }
    }

    /// <summary>
    /// A tile is named by its character, which Inventory reads back.
    /// </summary>
    protected void addTile(char c, Transform parent, bool draggable)
    {
        GameObject tile = new GameObject(c.ToString());
        tile.transform.SetParent(parent);
        tile.AddComponent<Text>().text = c.ToString();
        if (draggable)
            tile.AddComponent<DragHandeler>();
    }

    void nextWord()
    {
        List<LevelData> list = words(doneList);
        if (list.Count == 0)
        {
            Debug.Log("No word left in " + xmlName);
            return;
        }
        letter = list[0].getWord();
        isStart = true;
        // Only as many slots as the word has letters take part.
        for (int i = 0; i < slots.childCount; i++)
            slots.GetChild(i).gameObject.SetActive(i < letter.Length);
        layLetters();
    }

    public void onErrorAnim()
    {
        SoundMgr.Instance.onError();
    }

    /// <summary>
    /// Runs once the word is spelled: after a moment the tiles go and the next word is laid out.
    /// </summary>
    public IEnumerator startAnim()
    {
        yield return new WaitForSeconds(1f);
        doneList.Add(letter);
        foreach (Transform tile in letters)
            clear(tile);
        foreach (Transform slot in slots)
            foreach (Transform tile in slot)
                clear(tile);
        nextWord();
    }

    void clear(Transform tile)
    {
        tile.SetParent(null);
        Destroy(tile.gameObject);
    }
}
