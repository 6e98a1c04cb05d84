/*
 * Builds a card demo scene in code: a face-down pile place and a face-up deal place, a deck whose
 * card prefab lies at the pile, and a manager whose speeds and spacings are set directly and whose
 * private inspector fields are filled by reflection. The shuffle command is always accepted, while
 * deal is accepted only while the deal button is interactable. Show works each visible card's pile
 * or row slot back out of its position and lists the cards in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The demo scene: a deck that the shuffle button fans into a pile and the deal button lays in
/// two rows.
/// </summary>
public class DemoScene : ExampleScene
{
    public readonly ExampleManagerScript manager;
    public readonly DeckOfCards deck;

    private readonly Transform shufflePos;
    private readonly Transform dealPos;
    private readonly Button dealButton;

    public DemoScene()
    {
        Engine.LoadNewScene();
        shufflePos = Place("Shuffle", -5f, -4f, FaceDown);
        dealPos = Place("Deal", -13.5f, 2f, FaceUp);
        deck = MakeDeck(shufflePos);
        manager = new GameObject("Example manager").AddComponent<ExampleManagerScript>();
        manager.cardMoveSpeed = 40f;
        manager.cardRotateSpeed = 720f;
        manager.waitBetweenCards = 0.02f;
        manager.xShuffle = 0.2f;
        manager.zShuffle = -0.01f;
        manager.xDeal = 1f;
        manager.zDeal = -0.01f;
        dealButton = new GameObject("deal").AddComponent<Button>();
        // Left non-interactable, so the deal command is refused until something sets interactable
        // to true.
        dealButton.interactable = false;
        SetField(manager, "shufflePosTransform", shufflePos);
        SetField(manager, "dealPosTransform", dealPos);
        SetField(manager, "dealButton", dealButton);
        SetField(manager, "theDeck", deck);
        On("shuffle", false, n => true, n => manager.ShuffleButtonClicked());
        On("deal", false, n => dealButton.interactable, n => manager.DealButtonClick());
        // Lets the new components get Awake and Start before the first Show.
        RunFrames();
    }

    public override string Show()
    {
        List<string> lines = new List<string> { "[Demo]", "Buttons: shuffle" + (dealButton.interactable ? ", deal" : "") };
        // The pile fans out along x from the shuffle place; the first row lies at the deal place's
        // height, the second below it.
        List<(string where, int place, string card)> cards = new List<(string, int, string)>();
        foreach (CardScript card in UnityEngine.Object.FindObjectsOfType<CardScript>()) {
            Vector3 at = card.transform.position;
            bool inPile = at.y == shufflePos.position.y;
            // The slot is the x offset divided by the spacing. For example, a pile card at x =
            // -4.6 gives (-4.6 + 5) / 0.2 = 2, and a row card at x = -11.5 gives (-11.5 + 13.5) /
            // 1 = 2. Rounding absorbs float error.
            int place = (int)Math.Round(inPile ? (at.x - shufflePos.position.x) / manager.xShuffle : (at.x - dealPos.position.x) / manager.xDeal);
            // A card at offset 0, lying right on its place, is not listed.
            if (place != 0) {
                // Any height other than the pile's or the deal place's counts as row 2.
                cards.Add((inPile ? "pile" : at.y == dealPos.position.y ? "row 1" : "row 2", place, CardText(card)));
            }
        }
        // The sort puts the pile first, then row 1 and row 2, each ordered by slot.
        lines.AddRange(cards.OrderBy(card => card.where).ThenBy(card => card.place).Select(card => "  " + card.where + ", place " + card.place + ": " + card.card));
        return string.Join("\n", lines);
    }
}
