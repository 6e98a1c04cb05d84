/*
 * Drives GameScene and DemoScene through text commands with Click, then checks the text Show
 * returns along with scores, card positions and stats read from the scene. PlayKnownHand deals and
 * then rewrites the first 18 deck positions, so the result of a hand is fixed before the picks
 * run. Difficulty and the won/played counts outlive a scene, and one test swaps Console.Out, so
 * the assembly runs its tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, through the scenes that the start builds and the commands that it takes.
/// </summary>
public class JobTests
{
    /// <summary>
    /// A scene's Click returns null when it takes a command. Since the demo answers a too-early
    /// deal with non-null, any refusal here fails the test.
    /// </summary>
    private static void Click(ExampleScene scene, params string[] lines)
    {
        foreach (string line in lines) {
            Assert.Null(scene.Click(line));
        }
    }

    /// <summary>Deals and lays a known table: hand 3 (aces) beats hand 1 (kings) and hand 2 (threes);
    /// hands 4 and 5 hold nothing. Picks hand 1, then hand `pick` from the flip to the river.</summary>
    private static void PlayKnownHand(GameScene scene, int pick)
    {
        // Faces run 2 to 14 with 14 the ace, and suits run 0 to 3 as clubs, diamonds, hearts,
        // spades, so (14, 3) shows as "A Spades". The pairs sit five positions apart: kings at 0
        // and 5, threes at 1 and 6, aces at 2 and 7. The winning line checked below takes 7D, 9H
        // and JS from positions 12, 13 and 15.
        Click(scene, "deal");
        (int face, int suit)[] table = { (13, 3), (3, 1), (14, 3), (5, 1), (12, 1), (13, 2), (3, 2), (14, 2), (6, 2), (10, 2),
            (8, 0), (2, 0), (7, 1), (9, 2), (8, 1), (11, 3), (8, 2), (4, 0) };
        for (int i = 0; i < table.Length; i++) {
            scene.deck.ReturnCardScript(i).SetCardFace(table[i].face);
            scene.deck.ReturnCardScript(i).SetCardSuit(table[i].suit);
        }
        // On Easy, pick 3 (the aces) scores 90 and pick 2 (a losing hand) scores -50, as the first
        // test shows.
        Click(scene, "select 1", "discard", "select " + pick, "discard", "select " + pick, "discard", "select " + pick, "discard");
    }

    private static GameScene NewGameAtEasy()
    {
        GameScene scene = new GameScene();
        // Difficulty 1 is labelled Easy.
        Click(scene, "options", "difficulty 1", "menu", "play");
        return scene;
    }

    [Fact]
    public void AHandGoesToTheBestRankedHandAndScoresThePickedHandsPointsOrTheLosingPoints()
    {
        GameScene scene = NewGameAtEasy();
        PlayKnownHand(scene, 3);
        string screen = scene.Show();
        Assert.Equal(90, scene.score.GetHandScore());
        Assert.Contains("Hand type: Pair", screen);
        Assert.Equal(new[] { "A Spades", "A Hearts", "7 Diamonds", "9 Hearts", "J Spades" },
            Regex.Matches(screen, @": (\w+ \w+) \[winner\]").Select(match => match.Groups[1].Value));

        PlayKnownHand(scene, 2);
        // The score carries over between hands: 90 from the win plus -50 from the loss.
        Assert.Equal(90 - 50, scene.score.GetHandScore());
        Assert.Contains("Buttons: deal, quit", scene.Show());
    }

    [Fact]
    public void AWinningScoreOpensTheWinningPanelAndCountsAWonGameALosingScoreALostOne()
    {
        GameScene scene = NewGameAtEasy();
        Text stats = scene.texts.First(text => text.gameObject.name == "Stats");
        // The counts are read first and checked relative to these values, because stats persist
        // from earlier games.
        Match before = Regex.Match(stats.text, @"Easy: won (\d+) of (\d+)");
        // Lowered so that one winning hand of 90 ends the game; -50 below does the same for a
        // loss.
        scene.score.winningScore = 90;
        PlayKnownHand(scene, 3);
        Assert.StartsWith("[Winning]\nMessage: You win!\nFinal score: 90", scene.Show());
        // A win adds one to both the won count and the played count.
        Assert.Contains("Easy: won " + (int.Parse(before.Groups[1].Value) + 1) + " of " + (int.Parse(before.Groups[2].Value) + 1), stats.text);

        scene = NewGameAtEasy();
        scene.score.losingScore = -50;
        PlayKnownHand(scene, 2);
        Assert.StartsWith("[Winning]\nMessage: You lose!\nFinal score: -50", scene.Show());
    }

    [Fact]
    public void QuittingMidGameResetsTheScoreAndGathersTheCards()
    {
        GameScene scene = NewGameAtEasy();
        Click(scene, "deal", "select 1", "discard", "select 1", "discard", "select 1", "discard", "select 1", "discard");
        Assert.NotEqual(0, scene.score.GetHandScore());
        // Quits mid-hand, after a single discard.
        Click(scene, "deal", "select 1", "discard", "quit");
        Assert.Equal(0, scene.score.GetHandScore());
        // Every one of the 52 cards is back at the deck's start position.
        Assert.All(Enumerable.Range(0, 52), i => Assert.True(scene.deck.ReturnCardScript(i).transform.position == scene.manager.deckStartPos.position));
        Assert.Equal("[Menu]\nButtons: play, options, stats, link", scene.Show());
    }

    [Fact]
    public void TheChosenDifficultyIsLabelledSetsTheBaseScoreAndIsLoadedAgain()
    {
        GameScene scene = new GameScene();
        Click(scene, "options");
        // Hard is chosen last, so it is the level the game plays and the one a new scene loads.
        foreach ((int difficulty, string label) in new[] { (2, "Medium"), (1, "Easy"), (3, "Hard") }) {
            Click(scene, "difficulty " + difficulty);
            Assert.Contains("Difficulty: " + label, scene.Show());
        }
        Click(scene, "menu", "play", "deal");
        Assert.Contains("Hand 1: +" + scene.manager.baseScoreHard, scene.Show());

        GameScene again = new GameScene();
        Click(again, "options");
        Assert.Contains("Difficulty: Hard", again.Show());
        Assert.Equal(3, again.manager.theOptions.GetGameDiff());
    }

    [Fact]
    public void TheDemoFansTheShuffledDeckThenDealsItInTwoRows()
    {
        DemoScene demo = new DemoScene();
        // Deal is refused before the deck has been shuffled.
        Assert.NotNull(demo.Click("deal"));
        Click(demo, "shuffle");
        string screen = demo.Show();
        // After the shuffle, places 1 to 52 of the pile all show backs, in order.
        Assert.Equal(Enumerable.Range(1, 52), Regex.Matches(screen, @"pile, place (\d+): back").Select(match => int.Parse(match.Groups[1].Value)));

        Click(demo, "deal");
        screen = demo.Show();
        // Dealing turns all 52 cards face up, 26 in each row, and leaves no pile.
        Assert.Equal(26, Regex.Matches(screen, @"row 1, place \d+: \w+ \w+").Count);
        Assert.Equal(26, Regex.Matches(screen, @"row 2, place \d+: \w+ \w+").Count);
        Assert.DoesNotContain("back", screen);
        Assert.DoesNotContain("pile", screen);
    }

    [Fact]
    public void TwoDecksHoldEveryCardTwiceAndAShuffleKeepsThem()
    {
        DeckOfCards deck = new GameScene().deck;
        deck.MakeDecks(2);
        var cards = Enumerable.Range(0, 104).Select(i => (face: deck.GetCardFace(i), suit: deck.GetCardSuit(i))).ToList();
        // Past the last of the 104 cards, the face comes back as -1.
        Assert.Equal(-1, deck.GetCardFace(104));
        // Faces 2 to 14 crossed with suits 0 to 3, each listed twice, in the order sorted tuples
        // take.
        var everyCardTwice = Enumerable.Range(2, 13).SelectMany(face => Enumerable.Range(0, 4).SelectMany(suit => new[] { (face, suit), (face, suit) }));
        Assert.Equal(everyCardTwice, cards.OrderBy(card => card));

        deck.ShuffleDeck();
        var shuffled = Enumerable.Range(0, 104).Select(i => (face: deck.GetCardFace(i), suit: deck.GetCardSuit(i))).ToList();
        Assert.NotEqual(cards, shuffled);
        Assert.Equal(everyCardTwice, shuffled.OrderBy(card => card));
    }

    [Fact]
    public void ACardShowsItsFaceInTheSuitsColourAndMovesAndTurnsToItsTarget()
    {
        DeckOfCards deck = new GameScene().deck;
        deck.MakeDecks(1);
        CardScript card = deck.ReturnCardScript(0);
        Text top = card.transform.Find("Front").Find("TopFace").GetComponent<Text>();
        Assert.Equal(new[] { "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" },
            Enumerable.Range(2, 13).Select(face => { card.SetCardFace(face); return top.text; }));
        // Suits 0 and 3 show black, and suits 1 and 2 show red.
        Assert.Equal(new[] { Color.black, Color.red, Color.red, Color.black },
            Enumerable.Range(0, 4).Select(suit => { card.SetCardSuit(suit); return top.color; }));

        Vector3 target = new Vector3(4f, -2f, 1f);
        Quaternion faceUp = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        deck.PositionCard(0, target, faceUp, 30f, 720f);
        // After the frames run, both the position and the rotation match the target exactly.
        ExampleScene.RunFrames();
        Assert.True(card.transform.position == target);
        Assert.True(card.transform.rotation == faceUp);
    }

    [Fact]
    public void TheBackKeyQuitsTheLinkOpensItsAddressAndTheBannerLoadsTheTestUnit()
    {
        // The ad banner and Application.OpenURL report to the console, so the output is captured
        // here. The finally block restores the console and unhooks the quit handler for later
        // tests.
        TextWriter screen = Console.Out;
        StringWriter output = new StringWriter();
        bool quit = false;
        Action onQuit = () => quit = true;
        Console.SetOut(output);
        Application.quitting += onQuit;
        try {
            GameScene scene = new GameScene();
            // The back key makes the application quit, which sets quit.
            Click(scene, "link", "back");
        } finally {
            Application.quitting -= onQuit;
            Console.SetOut(screen);
        }
        Assert.Contains("Ad banner: loaded unit test-banner-unit-placeholder", output.ToString());
        Assert.Contains("Application.OpenURL: " + GameScene.CreditsUrl, output.ToString());
        Assert.True(quit);
    }
}
