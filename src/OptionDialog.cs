/*
 * Drives an options panel whose toggles mirror three settings saved in PlayerPrefsX: chosen deck,
 * cards drawn per turn and music on or off. Start fills the deck preview images and adds listeners
 * that save a setting whenever its toggle changes. Open reads the saved values back into the
 * toggles and shows this panel in place of hideGameObjects, and Close reverses that swap. The deck
 * choice stays locked until a rewarded video sets a flag that is saved between sessions.
 */
using UnityEngine;
using UnityEngine.UI;
using CyneVik.GameConstructor;

public class OptionDialog : MonoBehaviour
{
    public GameObject[] hideGameObjects;

    [Space(5)]
    public GameObject deckCardLocked;
    public Toggle firstDeckToggle;
    public Toggle secondDeckToggle;

    [Space(5)]
    public Toggle setOneDrawCardToggle;
    public Toggle setThreeDrawCardToggle;

    [Space(5)]
    public Toggle musicOnToggle;
    public Toggle musicOffToggle;

    [Space(5)]
    public Image[] optionsPreviewDeck_1;
    public Image[] optionsPreviewDeck_2;

    void Start()
    {
        UpdatePreviewOptionsCardDeck();
        // Only one toggle of each pair has a listener, and turning it off saves the other option's
        // value, so 0 means the first deck and 1 the second.
        firstDeckToggle.onValueChanged.AddListener((isOn) => {
            PlayerPrefsX.SetInt("deckSetCardChoosen", (isOn) ? 0 : 1);
        });
        setOneDrawCardToggle.onValueChanged.AddListener((isOn) => {
            PlayerPrefsX.SetInt("cardsToDraw", (isOn) ? 1 : 3);
        });
        // Besides saving, this listener has MusicManager apply the new state at once.
        musicOnToggle.onValueChanged.AddListener((isOn) => {
            PlayerPrefsX.SetBool("musicOn", isOn);
            SingletonPrefab<MusicManager>.Instance.UpdateMusicStatus();
        });
    }

    public void Open()
    {
        gameObject.SetActive(true);
        foreach (GameObject go in hideGameObjects) go.SetActive(false);
        bool unlockDeckCard = PlayerPrefsX.GetBool("unlockCardDeck", false);
        // Both deck toggles stay hidden, with the locked placeholder shown instead, until the
        // unlock flag has been saved.
        firstDeckToggle.gameObject.SetActive(unlockDeckCard);
        secondDeckToggle.gameObject.SetActive(unlockDeckCard);
        deckCardLocked.SetActive(!unlockDeckCard);
        // Setting isOn raises onValueChanged when the value changes, so these lines may save again
        // the values just read. The defaults are deck 0, one card and music on.
        bool deck1 = PlayerPrefsX.GetInt("deckSetCardChoosen", 0) == 0;
        firstDeckToggle.isOn = deck1;
        secondDeckToggle.isOn = !deck1;
        bool drawCard1 = PlayerPrefsX.GetInt("cardsToDraw", 1) == 1;
        setOneDrawCardToggle.isOn = drawCard1;
        setThreeDrawCardToggle.isOn = !drawCard1;
        bool musicOn = PlayerPrefsX.GetBool("musicOn", true);
        musicOnToggle.isOn = musicOn;
        musicOffToggle.isOn = !musicOn;
    }

    public void Close()
    {
        foreach (GameObject go in hideGameObjects) go.SetActive(true);
        gameObject.SetActive(false);
    }

    public void ShowVideoForCardDeck()
    {
        // The same method is passed as both callbacks, so whichever one AdManager invokes unlocks
        // the deck.
        AdManager.Instance.ShowVideoRewarded(UnlockedCardDeck, UnlockedCardDeck);
    }

    private void UpdatePreviewOptionsCardDeck()
    {
        optionsPreviewDeck_1[0].sprite = SingletonPrefab<GameConstructor>.Instance.hide_1;
        optionsPreviewDeck_1[1].sprite = GameConstructor.GetSprite(SingletonPrefab<GameConstructor>.Instance.cardSets[0], "0_1");
        optionsPreviewDeck_1[2].sprite = GameConstructor.GetSprite(SingletonPrefab<GameConstructor>.Instance.cardSets[0], "0_2");
        optionsPreviewDeck_1[3].sprite = GameConstructor.GetSprite(SingletonPrefab<GameConstructor>.Instance.cardSets[0], "0_3");
        optionsPreviewDeck_2[0].sprite = SingletonPrefab<GameConstructor>.Instance.hide_2;
        optionsPreviewDeck_2[1].sprite = GameConstructor.GetSprite(SingletonPrefab<GameConstructor>.Instance.cardSets[1], "0_1");
        optionsPreviewDeck_2[2].sprite = GameConstructor.GetSprite(SingletonPrefab<GameConstructor>.Instance.cardSets[1], "0_2");
        optionsPreviewDeck_2[3].sprite = GameConstructor.GetSprite(SingletonPrefab<GameConstructor>.Instance.cardSets[1], "0_3");
    }

    private void UnlockedCardDeck()
    {
        PlayerPrefsX.SetBool("unlockCardDeck", true);
        firstDeckToggle.gameObject.SetActive(true);
        secondDeckToggle.gameObject.SetActive(true);
        deckCardLocked.SetActive(false);
    }

}
