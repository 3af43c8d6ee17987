/*
 * Downloads word records from the game server page by page and appends each one to a local XML
 * file through ShareableData. Start picks one of two chains: saveImageData with responseImage, or
 * saveData with response. Each response stores the id of the last record received in last_id and
 * posts again, so the next request continues after that record. An empty batch ends the chain and
 * logs the running total kept in counter. A failed request also ends it, because GameServerAPI
 * calls the callback only on success.
 */
using UnityEngine;

public class GM : MonoBehaviour
{
    private GameServerAPI API_Manager;

    /// <summary>
    /// Paging cursor sent with every request; "0" makes the first request start from the beginning.
    /// </summary>
    string last_id = "0";
    public string level = "1";
    public string count = "3";
    public string xmlName = "medium";
    public string tag = "medium";
    /// <summary>
    /// Picture words of tag when set; else the words of level with count letters.
    /// </summary>
    public bool imageWords = true;
    int counter = 0;

    // Use this for initialization
    void Start()
    {
        API_Manager = GameServerAPI.Instance;
        if (imageWords)
            saveImageData();
        else
            saveData();
    }

    void saveImageData()
    {
        WWWForm form = new WWWForm();
        form.AddField("last_id", last_id);
        form.AddField("tags", tag);

        API_Manager.loading.SetActive(true);
        API_Manager.POST(MyCons.GetImageWords, form, responseImage);
    }

    void saveData()
    {
        WWWForm form = new WWWForm();
        form.AddField("last_id", last_id);
        form.AddField("level", level);
        form.AddField("charcount", count);

        API_Manager.loading.SetActive(true);
        API_Manager.POST(MyCons.GetWords, form, response);
    }

    void response()
    {
        // Wraps the raw reply under an Items key before handing it to JsonHelper.FromJson.
        string newJson = "{\"Items\":" + API_Manager.Results + "}";
        LevelData[] items = JsonHelper.FromJson<LevelData>(newJson);
        for (int i = 0; i < items.Length; i++)
        {
            last_id = items[i].getID();
            // Each saved record is given count as its word length, since it was requested with
            // that charcount.
            items[i].setWordLen(count);
            ShareableData.Instance.SaveLevelData(items[i], xmlName);
            counter++;
        }
        if (items.Length > 0)
            saveData();
        else
            Debug.Log("Done "+ counter);
    }

    void responseImage()
    {
        string newJson = "{\"Items\":" + API_Manager.Results + "}";
        LevelData[] items = JsonHelper.FromJson<LevelData>(newJson);
        for (int i = 0; i < items.Length; i++)
        {
            last_id = items[i].getID();
            // Picture records are stamped with level as their id_level before saving.
            items[i].setID_Level(level);
            ShareableData.Instance.SaveImageData(items[i], xmlName);
            counter++;
        }
        if (items.Length > 0)
            saveImageData();
        else
            Debug.Log("Done " + counter);
    }
}
