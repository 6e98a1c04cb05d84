using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the two scenes share: the clicks that the player may type, the frame loop that follows a
/// click, and the card prefab, built as a Unity prefab would be.
/// </summary>
public abstract class ExampleScene
{
    protected static readonly Quaternion FaceUp = Quaternion.Euler(new Vector3(0f, 0f, 0f));
    protected static readonly Quaternion FaceDown = Quaternion.Euler(new Vector3(0f, 180f, 0f));

    private readonly Dictionary<string, (bool takesNumber, Func<int, bool> shown, Action<int> click)> commands =
        new Dictionary<string, (bool, Func<int, bool>, Action<int>)>();

    public abstract string Show();

    /// <summary>Does what the click or key does and runs the frames until all is still; returns
    /// why nothing happened, or null.</summary>
    public string Click(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int number = 0;
        if (words.Length == 0 || !commands.TryGetValue(words[0], out var command) || words.Length != (command.takesNumber ? 2 : 1) ||
            (command.takesNumber && !int.TryParse(words[1], out number))) {
            return "Unknown command: " + line;
        }
        if (!command.shown(number)) {
            return "Not clickable now: " + line;
        }
        command.click(number);
        RunFrames();
        return null;
    }

    protected void On(string command, bool takesNumber, Func<int, bool> shown, Action<int> click)
    {
        commands[command] = (takesNumber, shown, click);
    }

    public static void RunFrames()
    {
        do {
            Engine.RunFrame();
        } while (Engine.Busy);
    }

    /// <summary>Sets a private [SerializeField] field, as Unity's scene loader does.</summary>
    protected static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static GameObject Make(string name, Transform parent)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent);
        return made;
    }

    protected static Transform Place(string name, float x, float y, Quaternion rotation)
    {
        Transform place = new GameObject(name).transform;
        place.position = new Vector3(x, y, 0f);
        place.rotation = rotation;
        return place;
    }

    /// <summary>A deck whose card prefab lies at the pile, kept out of the scene under an
    /// inactive holder.</summary>
    protected static DeckOfCards MakeDeck(Transform pile)
    {
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        GameObject card = Make("Card", holder.transform);
        card.transform.position = pile.position;
        card.transform.rotation = pile.rotation;
        GameObject front = Make("Front", card.transform);
        CardScript script = card.AddComponent<CardScript>();
        SetField(script, "cardFront", front);
        SetField(script, "cardBack", Make("Back", card.transform));
        SetField(script, "cardMove", card.AddComponent<AudioSource>());
        SetField(script, "frontOfCardColor", front.AddComponent<SpriteRenderer>());
        SetField(script, "rightSuit", Make("RightSuit", front.transform).AddComponent<SpriteRenderer>());
        SetField(script, "leftSuit", Make("LeftSuit", front.transform).AddComponent<SpriteRenderer>());
        SetField(script, "topFace", Make("TopFace", front.transform).AddComponent<Text>());
        SetField(script, "bottomFace", Make("BottomFace", front.transform).AddComponent<Text>());
        SetField(script, "suitSprites", new[] { "Clubs", "Diamonds", "Hearts", "Spades" }.Select(suit => new Sprite { name = suit }).ToArray());

        DeckOfCards deck = new GameObject("Deck").AddComponent<DeckOfCards>();
        SetField(deck, "cardPrefab", card);
        return deck;
    }

    /// <summary>The card's face and suit as its front shows them, else "back"; " [winner]" where
    /// it is highlighted.</summary>
    protected static string CardText(CardScript card)
    {
        Transform front = card.transform.Find("Front");
        float turn = card.transform.rotation.eulerAngles.y;
        string shown = turn > 90f && turn < 270f ? "back"
            : front.Find("TopFace").GetComponent<Text>().text + " " + front.Find("RightSuit").GetComponent<SpriteRenderer>().sprite.name;
        return front.GetComponent<SpriteRenderer>().color != Color.white ? shown + " [winner]" : shown;
    }
}
