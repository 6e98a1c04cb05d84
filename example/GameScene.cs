/*
 * Builds the game's scene in code, as a Unity scene file would: a canvas whose five panels
 * PanelSwitcher shows one at a time, the deck, hand, board and discard places, and the manager
 * objects with their inspector fields filled in. Each button becomes a typed command of the same
 * name, accepted only while its object is active in the hierarchy, so switching panels decides
 * which commands work. All panels but the menu are switched off before the first frames run, so
 * behaviours on them wake only when their panel is first shown. Show prints the active panel,
 * visible labels, live buttons and each card by the table place it lies on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene: the menu, game, options, stats and winning panels, the table's places and the
/// game's scripts with their inspector fields set.
/// </summary>
public class GameScene : ExampleScene
{
    public const string CreditsUrl = "http://www.epidemicsound.com";

    public readonly GameManagerScript manager;
    public readonly DeckOfCards deck;
    public readonly ScoreManager score;
    /// <summary>
    /// The labels made through Label, in the order made; Show prints them in this order and skips
    /// hidden or empty ones.
    /// </summary>
    public readonly List<Text> texts = new List<Text>();

    private readonly PanelSwitcher switcher;
    /// <summary>
    /// The objects made by Button plus the three shared "menu" objects; Show lists the active ones
    /// by name.
    /// </summary>
    private readonly List<GameObject> buttons = new List<GameObject>();
    /// <summary>
    /// The table places in display order: index 0 is the deck, then each hand's two face-down
    /// slots, the five board places and the discard. Show sorts cards by this index.
    /// </summary>
    private readonly List<(Transform place, string name)> places = new List<(Transform, string)>();

    public GameScene()
    {
        Engine.LoadNewScene();
        GameObject canvas = new GameObject("Canvas");
        switcher = canvas.AddComponent<PanelSwitcher>();
        GameObject menuPanel = Make("Menu", canvas.transform);
        GameObject gamePanel = Make("Game", canvas.transform);
        GameObject optionsPanel = Make("Options", canvas.transform);
        GameObject statsPanel = Make("Stats", canvas.transform);
        GameObject winningPanel = Make("Winning", canvas.transform);
        switcher.panels = new[] { menuPanel, gamePanel, optionsPanel, statsPanel, winningPanel };

        // Added first, which is what gives the deck index 0 in places.
        Transform deckStart = Place("Deck", -6f, 3f, FaceDown);
        deck = MakeDeck(deckStart);
        places.Add((deckStart, "deck"));
        GameObject managers = new GameObject("Managers");
        manager = managers.AddComponent<GameManagerScript>();
        manager.cardMoveSpeed = 30f;
        manager.cardFlipSpeed = 720f;
        manager.waitBetweenCards = 0.02f;
        manager.deckStartPos = deckStart;
        manager.discardPos = Place("Discard", 6f, 3f, FaceDown);
        manager.theDeck = deck;
        manager.dealLocationsFaceDown = new Transform[10];
        manager.dealLocationsFaceUp = new Transform[10];
        for (int i = 0; i < 10; i++) {
            // Locations N and N+5 lie at hand N's place, side by side.
            float x = -8f + 4f * (i % 5) + i / 5;
            manager.dealLocationsFaceDown[i] = Place("Hand down " + i, x, -3f, FaceDown);
            // The face-up and face-down locations share a position and differ only in rotation.
            manager.dealLocationsFaceUp[i] = Place("Hand up " + i, x, -3f, FaceUp);
        }
        manager.flopTurnRiverLocations = Enumerable.Range(0, 5).Select(i => Place("Board " + i, -4f + 2f * i, 0f, FaceUp)).ToArray();
        // As i runs 0–9 it picks face-down slot (i % 2) * 5 + i / 2, giving 0, 5, 1, 6, 2, 7 and
        // so on, so each hand's two slots sit next to each other. Only face-down slots are listed,
        // but Show matches by position, which ignores rotation, so a card on a face-up slot is
        // found too.
        places.AddRange(Enumerable.Range(0, 10).Select(i => (manager.dealLocationsFaceDown[(i % 2) * 5 + i / 2], "hand " + (i / 2 + 1))));
        places.AddRange(manager.flopTurnRiverLocations.Select(place => (place, "board")));
        places.Add((manager.discardPos, "discard"));

        score = managers.AddComponent<ScoreManager>();
        score.scoreText = Label("Score", gamePanel);
        score.handTypeText = Label("Hand type", gamePanel);
        // These are the thresholds for ScoreManager's win and lose checks, which use >= and <=.
        score.winningScore = 300;
        score.losingScore = -150;
        manager.theScore = score;
        manager.handButtons = new GameObject[5];
        manager.handButtonsText = new Text[5];
        manager.handButtonsHighlight = new Image[5];
        for (int i = 0; i < 5; i++) {
            manager.handButtons[i] = Make("Hand " + (i + 1), gamePanel.transform);
            manager.handButtonsHighlight[i] = manager.handButtons[i].AddComponent<Image>();
            manager.handButtonsText[i] = Label("Hand " + (i + 1), manager.handButtons[i]);
        }
        // The player types 1–5 and the manager gets 0–4. A number outside 1–5, or a hand button
        // that is not active, is refused before the click runs.
        On("select", true, n => n >= 1 && n <= 5 && manager.handButtons[n - 1].activeInHierarchy, n => manager.SelectButtonClick(n - 1));
        manager.dealButton = Button("deal", gamePanel, n => manager.Deal());
        manager.discardButton = Button("discard", gamePanel, n => manager.DiscardButtonClick());
        Button("quit", gamePanel, n => {
            // The manager quits its game first, then the menu panel replaces the game panel.
            manager.QuitGame();
            switcher.SwitchPanel(menuPanel);
        });
        manager.winningPanel = winningPanel;
        manager.loadOptions = optionsPanel;
        manager.baseScoreEasy = 100;
        manager.baseScoreMedium = 150;
        manager.baseScoreHard = 200;
        // This amount is taken from the score when the winning hand was not the selected one.
        manager.baseScoreLose = 50;
        manager.thePanel = switcher;

        WinningScript win = managers.AddComponent<WinningScript>();
        win.messageText = Label("Message", winningPanel);
        win.finalScoreText = Label("Final score", winningPanel);
        manager.theWin = win;
        PlayerStats stats = managers.AddComponent<PlayerStats>();
        stats.statsText = Label("Stats", statsPanel);
        manager.theStats = stats;

        Slider difficultySlider = Make("Difficulty slider", optionsPanel.transform).AddComponent<Slider>();
        DifficultySlider label = optionsPanel.AddComponent<DifficultySlider>();
        label.sliderValue = Label("Difficulty", optionsPanel);
        label.thisSlider = difficultySlider;
        OptionsScript options = optionsPanel.AddComponent<OptionsScript>();
        options.difficultySlider = difficultySlider;
        // The label is updated before the difficulty is saved. The Slider calls its listeners only
        // when the value changes, so choosing the level already set does nothing.
        difficultySlider.onValueChanged.AddListener(value => {
            label.OnSliderUpdate();
            options.SaveOptions();
        });
        // Accepted only while the slider's panel is shown; the typed number becomes the slider
        // value directly.
        On("difficulty", true, n => n >= 1 && n <= 3 && difficultySlider.gameObject.activeInHierarchy, n => difficultySlider.value = n);
        manager.theOptions = options;

        Button("play", menuPanel, n => {
            switcher.SwitchPanel(gamePanel);
            manager.StartNewGame();
        });
        Button("options", menuPanel, n => switcher.SwitchPanel(optionsPanel));
        Button("stats", menuPanel, n => switcher.SwitchPanel(statsPanel));
        // Declared before the call so the click lambda can capture it; by the time any click can
        // run, it holds the ButtonURL.
        ButtonURL link = null;
        link = Button("link", menuPanel, n => link.GoToURL(CreditsUrl)).AddComponent<ButtonURL>();
        // These three objects are made without Button, so the single "menu" command registered
        // below serves all of them.
        foreach (GameObject panel in new[] { optionsPanel, statsPanel, winningPanel }) {
            buttons.Add(Make("menu", panel.transform));
        }
        // The command is clickable when any of the three is on screen.
        On("menu", false, n => buttons.Any(b => b.name == "menu" && b.activeInHierarchy), n => switcher.SwitchPanel(menuPanel));

        managers.AddComponent<GeneralController>();
        // Escape stays down only for the next frame, which the RunFrames after the click runs.
        On("back", false, n => true, n => Input.PressKeyForOneFrame(KeyCode.Escape));
        AdManager ads = managers.AddComponent<AdManager>();
        ads.adMobAppID = "app-id-placeholder";
        ads.androidBannerAdID = "banner-unit-placeholder";
        ads.androidBannerTestID = "test-banner-unit-placeholder";
        ads.isInTest = true;

        // This is done after all components are added, so behaviours on these panels, such as
        // OptionsScript, get Awake only when their panel is activated.
        foreach (GameObject panel in new[] { gamePanel, optionsPanel, statsPanel, winningPanel }) {
            panel.SetActive(false);
        }
        RunFrames();
    }

    private Text Label(string name, GameObject parent)
    {
        // The label is registered in texts, so Show prints it under its object name.
        Text text = Make(name, parent.transform).AddComponent<Text>();
        texts.Add(text);
        return text;
    }

    private GameObject Button(string command, GameObject panel, System.Action<int> click)
    {
        // The command name doubles as the object name, which Show lists among the buttons.
        GameObject button = Make(command, panel.transform);
        buttons.Add(button);
        On(command, false, n => button.activeInHierarchy, click);
        return button;
    }

    public override string Show()
    {
        List<string> lines = new List<string>();
        // Takes the first panel whose own active flag is on; if no panel is on, First throws.
        lines.Add("[" + switcher.panels.First(panel => panel.activeSelf).name + "]");
        foreach (Text text in texts.Where(t => t.gameObject.activeInHierarchy && t.text != "")) {
            // Only the hand labels sit under an Image, and a non-white highlight marks that hand
            // as picked.
            Image highlight = text.transform.parent.GetComponent<Image>();
            lines.Add(text.gameObject.name + ": " + text.text + (highlight != null && highlight.color != Color.white ? " (picked)" : ""));
        }
        // Active buttons are listed in creation order. In the card list below, FindIndex gives -1
        // for a card on no place, so such cards sort ahead of the rest and print as "elsewhere".
        lines.Add("Buttons: " + string.Join(", ", buttons.Where(b => b.activeInHierarchy).Select(b => b.name)));
        // Cards on the deck pile (place 0) are not listed; the others go by place.
        lines.AddRange(Object.FindObjectsOfType<CardScript>()
            .Select(card => (at: places.FindIndex(p => p.place.position == card.transform.position), card))
            .Where(card => card.at != 0)
            .OrderBy(card => card.at)
            .Select(card => "  " + (card.at < 0 ? "elsewhere" : places[card.at].name) + ": " + CardText(card.card)));
        return string.Join("\n", lines);
    }
}
