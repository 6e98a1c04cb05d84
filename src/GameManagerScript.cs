/*
 * Runs a game in which the player picks one of five hand buttons while cards are revealed step by
 * step. StartNewGame chooses a base score by difficulty, and Deal reshuffles and deals ten cards
 * face down. Each discard click then advances a four-step sequence: flip the ten cards, the flop,
 * the turn, and the river, after which DetermineWinner runs. Each step lowers the points offered
 * on unchosen buttons, while a chosen button keeps the value it was picked at. Cards are addressed
 * by deck position: 0 to 9 are dealt, 10, 14 and 16 go to the discard spot, 11 to 13 are the flop,
 * 15 the turn and 17 the river. GameIsOver either ends the game through the winning panel or shows
 * the deal button for another hand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManagerScript : MonoBehaviour {

    public float cardMoveSpeed;
    public float cardFlipSpeed;
    public float waitBetweenCards;

    public Transform deckStartPos;
    public Transform discardPos;
    public DeckOfCards theDeck;
    public ScoreManager theScore;
    public PlayerStats theStats;
    public PanelSwitcher thePanel;
    public WinningScript theWin;
    public OptionsScript theOptions;

    public Transform[] dealLocationsFaceDown;
    public Transform[] dealLocationsFaceUp;
    public Transform[] flopTurnRiverLocations;

    public Text[] handButtonsText;
    public Image[] handButtonsHighlight;
    public GameObject[] handButtons;

    public GameObject dealButton;
    public GameObject discardButton;
    public GameObject winningPanel;
    public GameObject loadOptions;              
    
    public int baseScoreEasy;
    
    public int baseScoreMedium;
    
    public int baseScoreHard;
    
    public int baseScoreLose;

    private bool gameInProgress = false;
    /// <summary>
    /// At most one entry is true at a time: SelectButtonClick clears all the others, and Deal
    /// clears every entry.
    /// </summary>
    private bool[] handSelected = new bool[5];
    /// <summary>
    /// Runs from 0 to 4; it is advanced only by DiscardButtonClick and reset to 0 by Deal.
    /// </summary>
    private int discardStep = 0;
    private int winnerNum;
    private string currentPointsText;
    private int currentPointsNum;
    /// <summary>
    /// Set by StartNewGame and read by SetHandButtonText, so StartNewGame must run before Deal.
    /// </summary>
    private int baseScore;

    // Start is called before the first frame update
    void Start()
    {
        //MAKES SURE OPTIONS ARE READY TO GO AT FIRST UPDATE
        loadOptions.SetActive(true);
        loadOptions.SetActive(false);
    }

    public void QuitGame()
    {
        gameInProgress = false;
        // The deal, flop, turn and river stop here, so an abandoned hand is never scored.
        StopAllCoroutines();
        theScore.StartNewGame();
        // Only positions 0 to 51, one deck's worth, are moved back to the start, using the same
        // large speeds as StartNewHand.
        for (int i = 0; i < 52; i++) {
            theDeck.PositionCard(i, deckStartPos.position, deckStartPos.rotation, 1000.0f, 10000.0f);
        }
    }

    public bool GetGameInProgress()
    {
        return gameInProgress;
    }

    public void StartNewGame()
    {
        gameInProgress = true;
        
        //choose what base score to use based on the difficulty selected in the options.
        if(theOptions.GetGameDiff() == 3)
        {
            baseScore = baseScoreHard;
        }
        else if(theOptions.GetGameDiff() == 2)
        {
            baseScore = baseScoreMedium;
        }
        else
        {
            baseScore = baseScoreEasy;
        }

        theScore.StartNewGame();
        StartNewHand();
    }

    public void StartNewHand()
    {
        // reset deck
        theDeck.RemoveHighlights();
        theDeck.ShuffleDeck();
        // After the shuffle, all cards are gathered back at deckStartPos so each hand is dealt
        // from a single pile.
        for (int i = 0; i < 52; i++) {
            theDeck.PositionCard(i, deckStartPos.position, deckStartPos.rotation, 1000.0f, 10000.0f);
        }

        dealButton.SetActive(true);
        discardButton.SetActive(false);
        for (int i = 0; i < 5; i++) {
            handButtons[i].SetActive(false);
        }
    }

    public void Deal()
    {
        theScore.SetActiveHandType(0, false);

        // shuffle cards
        StartNewHand();

        // hide deal button
        dealButton.SetActive(false);

        // DealHands yields before moving any card, so the reset of discardStep, texts and
        // selection below runs before the first card moves.
        StartCoroutine("DealHands");

        discardStep = 0;
        SetHandButtonText(discardStep);
        for (int i = 0; i < 5; i++) {
            handSelected[i] = false;
            handButtonsHighlight[i].color = Color.white;
        }
    }

    IEnumerator DealHands()
    {
        // deal our hand
        for (int i = 0; i < 10; i++) {
            // One card moves every five waits, with position i going to face-down spot i.
            yield return new WaitForSeconds(waitBetweenCards * 5.0f);
            theDeck.PositionCard(i, dealLocationsFaceDown[i].position, dealLocationsFaceDown[i].rotation, cardMoveSpeed, cardFlipSpeed);
        }

        // wait then turn on hand buttons
        yield return new WaitForSeconds(waitBetweenCards * 25.0f);
        // The hand buttons appear only after a further wait of 25 times waitBetweenCards once the
        // tenth card is sent.
        TurnOnHandButtons();

        yield return new WaitForSeconds(waitBetweenCards * 5.0f);
    }

    private void TurnOnHandButtons()
    {
        for (int i = 0; i < 5; i++) {
            handButtons[i].SetActive(true);
        }
    }

    public void SelectButtonClick(int buttonNumber)
    {
        // remove previous selection
        for (int i = 0; i < 5; i++) {
            // All other buttons are cleared here; the clicked one is set just below.
            if (buttonNumber != i) {
                handSelected[i] = false;
                handButtonsHighlight[i].color = Color.white;
            }
        }

        // set new selection
        handButtonsHighlight[buttonNumber].color = Color.red;
        handSelected[buttonNumber] = true;

        currentPointsText = handButtonsText[buttonNumber].text;
        // Convert.ToInt32 accepts the leading plus sign, so "+90" gives 90. The text is read at
        // click time, so it carries the value offered at the current step.
        currentPointsNum = System.Convert.ToInt32(currentPointsText);
        // The discard button comes back only after a selection, so every step needs a hand picked.
        discardButton.SetActive(true);
    }

    /// <summary>
    /// Step 0 offers baseScore on every button. Steps 1, 2 and 3 offer baseScore minus 10, 25 and
    /// 50 on unselected buttons, while the selected one keeps currentPointsText. Example with
    /// baseScore 100: picking button 2 at step 0 locks "+100"; after one discard the other buttons
    /// show "+90", and after two they show "+75".
    /// </summary>
    private void SetHandButtonText(int stepNum)
    {
        if (stepNum == 0) {
            currentPointsText = "+" + baseScore;
            currentPointsNum = baseScore;
            for (int i = 0; i < 5; i++) {
                handButtonsText[i].text = currentPointsText;
            }
        } else if (stepNum == 1) {
            for (int i = 0; i < 5; i++) {
                if (handSelected[i]) {
                    handButtonsText[i].text = currentPointsText;
                }
                else {
                    handButtonsText[i].text = "+" + (baseScore - 10);
                }
            }
        } else if (stepNum == 2) {
            for (int i = 0; i < 5; i++) {
                if (handSelected[i]) {
                    handButtonsText[i].text = currentPointsText;
                } else {
                    handButtonsText[i].text = "+" + (baseScore - 25);
                }
            }
        } else if (stepNum == 3) {
            for (int i = 0; i < 5; i++) {
                if (handSelected[i]) {
                    handButtonsText[i].text = currentPointsText;
                } else {
                    handButtonsText[i].text = "+" + (baseScore - 50);
                }
            }
        }
    }

    public void DiscardButtonClick()
    {
        // The button is hidden on every click; only SelectButtonClick shows it again.
        discardButton.SetActive(false);
        // Texts are updated before the cards move, so the new offers show as the step starts. The
        // step from 3 to 4 leaves the texts alone and starts the river, and at step 4 a click only
        // hides the button.
        if (discardStep == 0) {
            discardStep = 1;
            SetHandButtonText(discardStep);
            FlipCards();
        } else if (discardStep == 1) {
            discardStep = 2;
            SetHandButtonText(discardStep);
            DealFlop();
        } else if (discardStep == 2) {
            discardStep = 3;
            SetHandButtonText(discardStep);
            DealTurn();
        } else if (discardStep == 3) {
            discardStep = 4;
            DealRiver();
        }
    }

    private void FlipCards()
    {
        TurnOnHandButtons();
        for (int i = 0; i < 10; i++) {
            theDeck.PositionCard(i, dealLocationsFaceUp[i].position, dealLocationsFaceUp[i].rotation, cardMoveSpeed, cardFlipSpeed);
        }
    }

    private void DealFlop()
    {
        TurnOnHandButtons();
        StartCoroutine("DealFlopCoRo");
    }

    IEnumerator DealFlopCoRo()
    {
        yield return new WaitForSeconds(waitBetweenCards * 5.0f);
        // Position 10 goes to the discard spot before positions 11 to 13 go to the three flop
        // spots.
        theDeck.PositionCard(10, discardPos.position, discardPos.rotation, cardMoveSpeed, cardFlipSpeed);
        yield return new WaitForSeconds(waitBetweenCards * 5.0f);
        theDeck.PositionCard(11, flopTurnRiverLocations[0].position, flopTurnRiverLocations[0].rotation, cardMoveSpeed, cardFlipSpeed);
        yield return new WaitForSeconds(waitBetweenCards * 5.0f);
        theDeck.PositionCard(12, flopTurnRiverLocations[1].position, flopTurnRiverLocations[1].rotation, cardMoveSpeed, cardFlipSpeed);
        yield return new WaitForSeconds(waitBetweenCards * 5.0f);
        theDeck.PositionCard(13, flopTurnRiverLocations[2].position, flopTurnRiverLocations[2].rotation, cardMoveSpeed, cardFlipSpeed);
        yield return new WaitForSeconds(waitBetweenCards * 5.0f);
    }

    private void DealTurn()
    {
        TurnOnHandButtons();
        StartCoroutine("DealTurnCoRo");
    }

    IEnumerator DealTurnCoRo()
    {
        yield return new WaitForSeconds(waitBetweenCards * 5.0f);
        // Position 14 is discarded before the turn card at position 15 is placed.
        theDeck.PositionCard(14, discardPos.position, discardPos.rotation, cardMoveSpeed, cardFlipSpeed);
        yield return new WaitForSeconds(waitBetweenCards * 5.0f);
        theDeck.PositionCard(15, flopTurnRiverLocations[3].position, flopTurnRiverLocations[3].rotation, cardMoveSpeed, cardFlipSpeed);
        yield return new WaitForSeconds(waitBetweenCards * 5.0f);
    }

    private void DealRiver()
    {
        StartCoroutine("DealRiverCoRo");
    }

    IEnumerator DealRiverCoRo()
    {
        yield return new WaitForSeconds(waitBetweenCards * 5.0f);
        theDeck.PositionCard(16, discardPos.position, discardPos.rotation, cardMoveSpeed, cardFlipSpeed);
        yield return new WaitForSeconds(waitBetweenCards * 5.0f);
        theDeck.PositionCard(17, flopTurnRiverLocations[4].position, flopTurnRiverLocations[4].rotation, cardMoveSpeed, cardFlipSpeed);
        // DetermineWinner runs only after a wait of 50 times waitBetweenCards from the river card.
        yield return new WaitForSeconds(waitBetweenCards * 50.0f);

        DetermineWinner();

        yield return new WaitForSeconds(waitBetweenCards * 5.0f);
    }

    public void GameIsOver()
    {
        // A win is checked before a loss, so if both hold the game ends as a win; if neither
        // holds, the deal button returns for another hand.
        if (theScore.didPlayerWin())
        {
            GameIsOverTrue(true);
        } else if (theScore.didPlayerLose())
        {
            GameIsOverTrue(false);
        } else
        {
            dealButton.SetActive(true);
        }
    }

    private void GameIsOverTrue(bool didWin)
    {
        //switches panel
        theWin.OpenWinningPanel(theScore.GetHandScore(), didWin);
        gameInProgress = false;
        theStats.updateStats(theOptions, didWin);
        thePanel.SwitchPanel(winningPanel);
        theScore.SetActiveHandType(0, false);
    }
}
