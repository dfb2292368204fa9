/*
 * Checks the options dialog against the scene Program.LoadScene builds, with a fresh scene and
 * empty saved settings for each test. Dispose destroys the scene root, and the stub then drops
 * those objects from its lookups, so SingletonPrefab's cached instance reads as false and the next
 * test finds its own objects.
 */
using System;
using System.Linq;
using UnityEngine;
using CyneVik.GameConstructor;
using Xunit;

public class OptionDialogTests : IDisposable
{
    private readonly OptionDialog dialog;

    public OptionDialogTests()
    {
        // Settings are wiped before the scene loads because MusicManager's Start reads musicOn
        // during LoadScene.
        PlayerPrefs.DeleteAll();
        dialog = Program.LoadScene();
    }

    public void Dispose()
    {
        // The dialog's parent is the "Scene" root, so this destroys every object LoadScene made.
        UnityEngine.Object.Destroy(dialog.transform.parent.gameObject);
    }

    private static bool MusicPlays()
    {
        return SingletonPrefab<MusicManager>.Instance.GetComponent<AudioSource>().isPlaying;
    }

    [Fact]
    public void OpenShowsTheSavedSettingsAndCloseTheMenu()
    {
        // Saved before Open, which reads them: unlockCardDeck true is expected to hide the locked
        // panel and show the deck toggles.
        PlayerPrefsX.SetInt("deckSetCardChoosen", 1);
        PlayerPrefsX.SetInt("cardsToDraw", 3);
        PlayerPrefsX.SetBool("musicOn", false);
        PlayerPrefsX.SetBool("unlockCardDeck", true);
        dialog.Open();
        Assert.False(dialog.hideGameObjects[0].activeSelf || dialog.deckCardLocked.activeSelf);
        Assert.True(dialog.secondDeckToggle.gameObject.activeSelf && dialog.secondDeckToggle.isOn);
        Assert.True(dialog.setThreeDrawCardToggle.isOn && dialog.musicOffToggle.isOn && !MusicPlays());
        dialog.Close();
        Assert.True(dialog.hideGameObjects[0].activeSelf && !dialog.gameObject.activeSelf);
    }

    [Fact]
    public void ChoosingADeckOrTheDrawSavesIt()
    {
        dialog.secondDeckToggle.isOn = true;
        dialog.setThreeDrawCardToggle.isOn = true;
        Assert.Equal(1, PlayerPrefsX.GetInt("deckSetCardChoosen", 0));
        Assert.Equal(3, PlayerPrefsX.GetInt("cardsToDraw", 1));
        dialog.firstDeckToggle.isOn = true;
        dialog.setOneDrawCardToggle.isOn = true;
        Assert.Equal(0, PlayerPrefsX.GetInt("deckSetCardChoosen", 1));
        Assert.Equal(1, PlayerPrefsX.GetInt("cardsToDraw", 3));
    }

    [Fact]
    public void MusicOffStopsItAndMusicOnPlaysIt()
    {
        dialog.musicOffToggle.isOn = true;
        // The flag and the playing state must change together, so the toggle both saves the
        // setting and updates the music.
        Assert.False(PlayerPrefsX.GetBool("musicOn", true) || MusicPlays());
        dialog.musicOnToggle.isOn = true;
        Assert.True(PlayerPrefsX.GetBool("musicOn", false) && MusicPlays());
    }

    [Fact]
    public void VideoUnlocksTheDeckForGood()
    {
        // AdManager's stub reports success at once, so the video path unlocks immediately;
        // reopening then shows the unlock was saved and survives Open.
        dialog.Open();
        dialog.ShowVideoForCardDeck();
        Assert.True(dialog.firstDeckToggle.gameObject.activeSelf && !dialog.deckCardLocked.activeSelf);
        dialog.Close();
        dialog.Open();
        Assert.True(dialog.secondDeckToggle.gameObject.activeSelf && !dialog.deckCardLocked.activeSelf);
    }

    [Fact]
    public void PreviewsShowEachDecksBackAndCards()
    {
        GameConstructor constructor = SingletonPrefab<GameConstructor>.Instance;
        // Each deck's previews hold its back first, then its three cards in order.
        Assert.Equal(constructor.cardSets[0].Prepend(constructor.hide_1), dialog.optionsPreviewDeck_1.Select(image => image.sprite));
        Assert.Equal(constructor.cardSets[1].Prepend(constructor.hide_2), dialog.optionsPreviewDeck_2.Select(image => image.sprite));
    }
}
