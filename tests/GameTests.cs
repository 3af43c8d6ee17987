/*
 * Drives the game scenes through World with text commands and checks what becomes visible, which
 * fields are set and what is printed. The tests cover the loading screen handing over to Scene1
 * and the help screen pausing time. They also cover the drag-and-drop word modes, an exhausted
 * word list, and the sound and button calls. The helper tray reads the letter tiles under a
 * screen's first child, sorted, so shuffled layouts compare as fixed strings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;

public class GameTests
{
    static string tray(string screen)
    {
        // Tiles named t, c and a give "act". An empty tray gives "".
        return string.Concat(find(screen).transform.GetChild(0).Cast<Transform>().Select(t => t.gameObject.name).OrderBy(c => c));
    }

    [Fact]
    public void LoadingGivesWayToScene1WithTitleCellsAndMusic()
    {
        load("Loading");
        // Shortened right after load, so the 0.4 s wait outlasts the loading screen.
        find("LoadingScreen").GetComponent<LoadingScreen>().loadingTime = 0.2f;
        run("wait 0.4");
        Assert.Null(find("LoadingScreen"));
        Assert.True(find("Title").GetComponent<EasyTween>().IsObjectOpened());
        Assert.Contains("Music plays", said());
        // The cells open in turn: 0.6 s on, only Cell1 animates, and a second later Cell3 does
        // too.
        run("wait 0.6");
        Assert.True(find("Cell1").GetComponent<Animator>().enabled);
        Assert.False(find("Cell2").GetComponent<Animator>().enabled);
        run("wait 1");
        Assert.True(find("Cell3").GetComponent<Animator>().enabled);
        Assert.True(find("Cell3").GetComponent<EasyTween>().IsObjectOpened());

        load("Scene1");
        // setSound switches sound off, so the music started by Scene1 is never reported.
        MyPref.setSound();
        run("wait 0.1");
        Assert.DoesNotContain("Music", said());
    }

    [Fact]
    public void MenuShowsHelpAndPausesTimeOnTheFirstGameScreenOnly()
    {
        load("Scene1");
        // Opening the first game screen without setHelp brings up help and sets timeScale to 0,
        // which stops scene time.
        run("call UI_Manager showScreen 1");
        Assert.Null(find("MainScreen"));
        Assert.NotNull(find("GamePlay"));
        Assert.True(UI_Manager.isHelpScreen);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(find("ActiveTap"));
        Assert.Null(find("ActiveSlide"));

        // activateSlide picks mode 0 and swaps the tap and slide markers.
        run("call HelpScreen activateSlide");
        Assert.Equal(0, MyPref.getMode());
        Assert.NotNull(find("ActiveSlide"));
        Assert.NotNull(find("InActiveTap"));
        run("call HelpScreen close");
        Assert.False(UI_Manager.isHelpScreen);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(find("HelpScreen"));

        // Going back and opening the picture screen shows no help, and time keeps running.
        run("call UI_Manager showScreen 0", "call UI_Manager showScreen 2");
        Assert.Equal(UI_Manager.ScreenState.GamePlayImage, UI_Manager.Instance.currentState);
        Assert.Null(find("HelpScreen"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TextModeTakesDropsInDragModeOnlyAndBringsTheNextWord()
    {
        load("Scene1");
        // setHelp comes before the screen opens. The help test above, which lacks this call, got
        // the help screen and a paused clock.
        MyPref.setHelp();
        run("call UI_Manager showScreen 1");
        GamePlay gamePlay = find("GamePlay").GetComponent<GamePlay>();
        Assert.Equal("cat", gamePlay.letter);
        Assert.Equal("act", tray("GamePlay"));
        // A drop before mode 0 is chosen is ignored, so the slot stays empty.
        run("drag c Slot0");
        Assert.Null(find("Slot0").GetComponent<Slot>().item);

        MyPref.setMode(0);
        // A second tile dropped on an occupied slot is refused: Slot0 keeps c, and a stays in the
        // tray.
        run("drag c Slot0", "drag a Slot0");
        Assert.Equal("c", find("Slot0").GetComponent<Slot>().item.name);
        Assert.Equal("at", tray("GamePlay"));
        Assert.Equal("c", find("Word").GetComponent<Text>().text);
        run("drag a Slot1");
        Assert.DoesNotContain("Sound plays", said());
        // The last right letter plays wordComplete and clears the Word text.
        run("drag t Slot2");
        Assert.Contains("plays wordComplete", said());
        Assert.Equal("", find("Word").GetComponent<Text>().text);
        // About a second later, the next word is laid out with every slot emptied.
        run("wait 1.1");
        Assert.Equal("sun", gamePlay.letter);
        Assert.Equal("nsu", tray("GamePlay"));
        Assert.Null(find("Slot0").GetComponent<Slot>().item);

        // A full but wrong order plays error and leaves the letters shown as placed.
        run("drag u Slot0", "drag s Slot1", "drag n Slot2");
        Assert.Contains("plays error", said());
        Assert.Equal("usn", find("Word").GetComponent<Text>().text);
    }

    [Fact]
    public void PictureAndMissingLetterModesLayOutTheirWords()
    {
        load("Scene1");
        MyPref.setHelp();
        MyPref.setMode(0);
        run("call UI_Manager showScreen 2");
        Assert.Equal("apple", find("GamePlayImage").GetComponent<GamePlayImage>().letter);
        Assert.Equal("aelpp", tray("GamePlayImage"));
        // One slot per letter: apple's five letters give Slot0 to Slot4. Its two p tiles fill
        // Slot1 and Slot2.
        Assert.NotNull(find("Slot4"));
        Assert.Null(find("Slot5"));
        run("drag a Slot0", "drag p Slot1", "drag p Slot2", "drag l Slot3", "drag e Slot4", "wait 1.1");
        Assert.Contains("plays wordComplete", said());
        Assert.Equal("tree", find("GamePlayImage").GetComponent<GamePlayImage>().letter);

        run("call UI_Manager showScreen 3");
        GamePlayMissing missing = find("GamePlayMissing").GetComponent<GamePlayMissing>();
        Assert.Equal("fish", missing.letter);
        // The tray holds only the missing letter, and its index in the word is the slot it belongs
        // in. In fish, IndexOf is exact because no letter repeats.
        string tile = tray("GamePlayMissing");
        int gap = "fish".IndexOf(tile);
        // The third child shows the word without its gap. With a gap of 2, fish shows "fih".
        Assert.Equal("fish".Remove(gap, 1), find("GamePlayMissing").transform.GetChild(2).GetComponent<Text>().text);
        // (gap + 1) % 4 is always a different slot, so the tile is refused and goes back to the
        // tray.
        run("drag " + tile + " Slot" + (gap + 1) % 4);
        Assert.Equal(tile, tray("GamePlayMissing"));
        run("drag " + tile + " Slot" + gap, "wait 1.1");
        Assert.Contains("plays wordComplete", said());
        Assert.Equal("bird", missing.letter);
    }

    [Fact]
    public void NoWordLeftLaysNothing()
    {
        load("Scene1");
        MyPref.setHelp();
        // No stored word has seven letters, so the screen reports that none is left and lays no
        // tiles.
        UI_Manager.Instance.screens[1].GetComponent<GamePlay>().wordLength = "7";
        run("call UI_Manager showScreen 1");
        Assert.Contains("No word left in words", said());
        Assert.Equal("", tray("GamePlay"));
    }

    [Fact]
    public void SoundButtonsAreSilentWithSoundOffAndButtonsTakeTheirCalls()
    {
        load("Scene1");
        run("wait 0.1");
        // Discards what was printed before, such as the music line, so only the button sounds are
        // compared.
        said();
        run("call SoundMgr onCLickBtn", "call SoundMgr onWord", "call SoundMgr onReward", "call SoundMgr onError", "call SoundMgr onWordComplete");
        // The prefix "[sound] Sound plays " is stripped from each line. Reward plays at 0.6 and
        // the rest at 1.
        Assert.Equal(new[] { "click at volume 1", "word at volume 1", "reward at volume 0.6", "error at volume 1", "wordComplete at volume 1" },
            said().Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Substring("[sound] Sound plays ".Length)));
        // With sound switched off, none of the five calls prints anything.
        MyPref.setSound();
        run("call SoundMgr onCLickBtn", "call SoundMgr onReward", "call SoundMgr onError", "call SoundMgr onWordComplete", "call SoundMgr onWord");
        Assert.Equal("", said());

        AudioSource music = find("Music").GetComponent<AudioSource>();
        // onOnOff flips the music: the first call stops it and the second starts it again.
        run("call SoundMgr onOnOff");
        Assert.False(music.isPlaying);
        run("call SoundMgr onOnOff");
        Assert.True(music.isPlaying);

        run("call TextMode setText Words");
        Assert.Equal("Words", find("TextModeLabel").GetComponent<Text>().text);
        // done shows the row's Tick, and undone hides it again.
        run("call RewardRow done");
        Assert.NotNull(find("Tick"));
        run("call RewardRow undone");
        Assert.Null(find("Tick"));
    }
}
