/*
 * Serializable record for one word or picture word, filled from server JSON in GM and from XML
 * items in ShareableData. Every field is a string, including id and word_length, so comparisons
 * made elsewhere are textual.
 */
using UnityEngine;

[System.Serializable]
public class LevelData
{
    public string id;
    public string word; 
    public string id_level;
    public string name;
    public string word_length;

    public string getID()
    {
        return this.id;
    }

    public void setID(string id)
    {
        this.id = id;
    }

    public string getWord()
    {
        return this.word;
    }

    public void setWord(string word)
    {
        this.word = word;
    }


    public string getID_level()
    {
        return this.id_level;
    }

    public void setID_Level(string id_level)
    {
        this.id_level = id_level;
    }

    public string getWordLen()
    {
        return this.word_length;
    }

    public void setWordLen(string word_length)
    {
        this.word_length = word_length;
    }

    /// <summary>
    /// The picture accessors read and write the name field, which is saved as the XML name element.
    /// </summary>
    public string getImage()
    {
        return this.name;
    }

    public void setImage(string image)
    {
        this.name = image;
    }
}
