// Does the engine's part for the options screen: loads and starts its scene, clicks as the
// arguments say, in order, then prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CyneVik.GameConstructor;

/// <summary>
/// Builds the options scene by hand on the engine stubs and drives it from the command line;
/// LoadScene must run before Main's loop because it fills the shared toggles array.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each word is both a command-line click and the name of its toggle's GameObject; the order
    /// forms three pairs (deck, draw count, music), and indices 0 to 5 are wired to the dialog's
    /// toggle fields in the same order below.
    /// </summary>
    private static readonly string[] toggleClicks = { "deck1", "deck2", "draw1", "draw3", "music-on", "music-off" };
    /// <summary>
    /// Parallel to toggleClicks: toggles[i] answers to the click toggleClicks[i], so Main maps a
    /// word to its toggle by index.
    /// </summary>
    private static Toggle[] toggles;

    public static OptionDialog LoadScene()
    {
        Transform root = new GameObject("Scene").transform;
        GameConstructor constructor = Child("GameConstructor", root).AddComponent<GameConstructor>();
        constructor.hide_1 = new Sprite { name = "hide_1" };
        constructor.hide_2 = new Sprite { name = "hide_2" };
        // Each deck holds three sprites named "0_1" to "0_3"; with the deck's back these fill the
        // four preview images of that deck, as the tests check.
        constructor.cardSets = new[] { Deck(), Deck() };
        GameObject music = Child("Music", root);
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicManager>();
        OptionDialog dialog = Child("OptionDialog", root).AddComponent<OptionDialog>();
        dialog.hideGameObjects = new[] { Child("Menu", root) };
        dialog.deckCardLocked = Child("DeckCardLocked", dialog.transform);
        toggles = toggleClicks.Select(click => Child(click, dialog.transform).AddComponent<Toggle>()).ToArray();
        for (int i = 0; i < toggles.Length; i++)
        {
            // Even indices create a group on their own GameObject and odd ones join the previous
            // toggle's group, giving the pairs deck1/deck2, draw1/draw3 and music-on/music-off.
            toggles[i].group = (i % 2 == 0) ? toggles[i].gameObject.AddComponent<ToggleGroup>() : toggles[i - 1].group;
            // The first toggle of each pair starts on; this is set before the dialog's Start runs.
            toggles[i].isOn = i % 2 == 0;
        }
        dialog.firstDeckToggle = toggles[0];
        dialog.secondDeckToggle = toggles[1];
        dialog.setOneDrawCardToggle = toggles[2];
        dialog.setThreeDrawCardToggle = toggles[3];
        dialog.musicOnToggle = toggles[4];
        dialog.musicOffToggle = toggles[5];
        dialog.optionsPreviewDeck_1 = Enumerable.Range(0, 4).Select(i => Child("Preview1", dialog.transform).AddComponent<Image>()).ToArray();
        dialog.optionsPreviewDeck_2 = Enumerable.Range(0, 4).Select(i => Child("Preview2", dialog.transform).AddComponent<Image>()).ToArray();
        // The stub's SetActive runs no callbacks and AddComponent runs no Start, so the scene
        // starts with the dialog hidden and Start is sent by hand next.
        dialog.gameObject.SetActive(false);
        // Music goes first: its Start reads the saved musicOn flag and plays or stops the
        // AudioSource before the dialog starts.
        music.SendMessage("Start");
        dialog.gameObject.SendMessage("Start");
        return dialog;
    }

    private static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    private static Sprite[] Deck()
    {
        return Enumerable.Range(1, 3).Select(rank => new Sprite { name = "0_" + rank }).ToArray();
    }

    public static void Main(string[] args)
    {
        OptionDialog dialog = LoadScene();
        foreach (string click in args)
        {
            int index = Array.IndexOf(toggleClicks, click);
            // "video" targets the locked-deck panel, a toggle word its toggle's GameObject, and
            // any other word null; "open" and "close" need no target and are handled first.
            GameObject target = (click == "video") ? dialog.deckCardLocked : (index < 0) ? null : toggles[index].gameObject;
            // The order of checks matters: a click on a hidden dialog or hidden target is refused,
            // as on screen. For "open draw3", Open runs, then draw3's isOn becomes true, and its
            // group turns draw1 off.
            if (click == "open") dialog.Open();
            else if (click == "close") dialog.Close();
            else if (!target) Console.WriteLine("unknown click " + click + "; known: open close video " + string.Join(" ", toggleClicks));
            else if (!dialog.gameObject.activeSelf || !target.activeSelf) Console.WriteLine(target.name + " is not shown");
            else if (index < 0) dialog.ShowVideoForCardDeck();
            else toggles[index].isOn = true;
        }
        Console.WriteLine("shown: dialog " + dialog.gameObject.activeSelf + ", menu " + dialog.hideGameObjects[0].activeSelf
            + ", locked panel " + dialog.deckCardLocked.activeSelf + ", deck toggles " + toggles[0].gameObject.activeSelf);
        // Lists the words whose toggles are on, matched by index; after "open draw3" with fresh
        // settings this line includes draw3 and not draw1.
        Console.WriteLine("on: " + string.Join(" ", toggleClicks.Where((click, i) => toggles[i].isOn)));
        Console.WriteLine("previews: " + string.Join(" ", dialog.optionsPreviewDeck_1.Concat(dialog.optionsPreviewDeck_2).Select(image => image.sprite.name)));
        // The defaults passed here are the values the code treats as unsaved: first deck, one card
        // drawn, music on, deck locked.
        Console.WriteLine("saved: deckSetCardChoosen " + PlayerPrefs.GetInt("deckSetCardChoosen", 0) + ", cardsToDraw " + PlayerPrefs.GetInt("cardsToDraw", 1)
            + ", musicOn " + PlayerPrefs.GetInt("musicOn", 1) + ", unlockCardDeck " + PlayerPrefs.GetInt("unlockCardDeck", 0));
        // The stub searches every live component, and the Music object holds the only AudioSource
        // in this scene.
        Console.WriteLine("music plays: " + UnityEngine.Object.FindObjectOfType<AudioSource>().isPlaying);
    }
}
