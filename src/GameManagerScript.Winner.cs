/*
 * Picks the winning hand among five. Each hand's best five of seven comes from its two cards plus
 * the five board cards, and hands are ranked by hand type, with the tie-break used only on equal
 * types. It then highlights the winner's five cards and shows its type. The player gains
 * currentPointsNum if that hand was selected and loses baseScoreLose otherwise, and then the game
 * ends.
 */
using UnityEngine;

public partial class GameManagerScript {

    private void DetermineWinner()
    {
        // Hand N holds deck cards N and N+5; the board is 11, 12, 13 (flop), 15 (turn) and 17
        // (river).
        CardScript[][] bestCards = new CardScript[5][];
        int[] handType = new int[5];
        // Starts at hand 0, so the first pass compares hand 0 with itself.
        winnerNum = 0;
        for (int i = 0; i < 5; i++) {
            CardScript best1, best2, best3, best4, best5;
            HandCalculations.determineBest5of7(theDeck.ReturnCardScript(i), theDeck.ReturnCardScript(i + 5), theDeck.ReturnCardScript(11),
                theDeck.ReturnCardScript(12), theDeck.ReturnCardScript(13), theDeck.ReturnCardScript(15), theDeck.ReturnCardScript(17),
                out best1, out best2, out best3, out best4, out best5);
            bestCards[i] = new CardScript[] { best1, best2, best3, best4, best5 };
            handType[i] = HandCalculations.determineHand(best1, best2, best3, best4, best5);

            // A higher type wins; an equal type needs the tie-break, so an exact tie keeps the
            // earlier hand.
            CardScript[] winner = bestCards[winnerNum];
            // For example, with types 3, 5, 5 for hands 0–2, hand 1 takes over at i = 1, and hand
            // 2 takes over only if the tie-break favours it.
            if (handType[i] > handType[winnerNum]) {
                winnerNum = i;
            } else if (handType[i] == handType[winnerNum] && HandCalculations.determineBestHand(handType[i], best1, best2, best3, best4, best5,
                winner[0], winner[1], winner[2], winner[3], winner[4])) {
                winnerNum = i;
            }
        }

        for (int i = 0; i < 5; i++) {
            bestCards[winnerNum][i].HighlightFront(Color.yellow);
        }
        theScore.SetActiveHandType(handType[winnerNum], true);

        if (handSelected[winnerNum]) {
            theScore.AddToScore(currentPointsNum);
        } else {
            // With the game scene's baseScoreLose of 50, this adds -50.
            theScore.AddToScore(-baseScoreLose);
        }
        GameIsOver();
    }
}
