using System.Collections.Generic;

/// <summary>
/// Picture mode: the words come from the picture-word store.
/// </summary>
public class GamePlayImage : GamePlay
{
    protected override List<LevelData> words(List<string> doneList)
    {
        return ShareableData.Instance.getImageWord(xmlName, doneList);
    }
}
