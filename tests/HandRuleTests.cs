/*
 * Checks HandCalculations against hands built from one unshuffled deck. The deck is made once and
 * shared by every case in the class. Hand turns face-suit text into that deck's own CardScript
 * objects by position, so the same card text always yields the same object. The theories check
 * three things: the type number determineHand gives, the five cards determineBest5of7 keeps, and
 * whether determineBestHand lets one hand of a type beat another of that type.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>
/// The hand ranking that the river rests on. Cards are written face then suit: "10H", "AS".
/// </summary>
public class HandRuleTests
{
    /// <summary>
    /// Static, so one GameScene and one single deck of 52 cards serve every case below.
    /// </summary>
    private static readonly DeckOfCards deck = MakeDeck();

    private static DeckOfCards MakeDeck()
    {
        DeckOfCards made = new GameScene().deck;
        made.MakeDecks(1);
        return made;
    }

    // Unshuffled, the deck lies face by face from 2, each in the suits clubs, diamonds, hearts, spades.
    private static CardScript[] Hand(string cards)
    {
        // The position is the face index times four plus the suit index. For example, "10H"
        // becomes "TH"; T is at 8 and H at 2, so it is card 34.
        string faces = "23456789TJQKA";
        return cards.Replace("10", "T").Split(' ')
            .Select(card => deck.ReturnCardScript(faces.IndexOf(card[0]) * 4 + "CDHS".IndexOf(card[1]))).ToArray();
    }

    /// <summary>
    /// The data fix the type numbers: 0 high card, 1 pair, 2 two pair, 3 three of a kind, 4
    /// straight, 5 flush, 6 full house, 7 four of a kind, 8 straight flush. Cards may come in any
    /// order, and A-2-3-4-5 counts as a straight.
    /// </summary>
    [Theory]
    [InlineData("KC 2D 9H 5S JC", 0)]
    [InlineData("KC 2D 9H 2S JC", 1)]
    [InlineData("9C 2D KH 2S 9S", 2)]
    [InlineData("2C KD 2H JS 2S", 3)]
    [InlineData("4S 2D AH 5S 3C", 4)]
    [InlineData("QS 10D KH 9S JC", 4)]
    [InlineData("KC 2C 9C 5C JC", 5)]
    [InlineData("KC 2D KH 2S 2C", 6)]
    [InlineData("2D 2C KC 2H 2S", 7)]
    [InlineData("QC 10C KC 9C JC", 8)]
    public void DetermineHandNamesEachType(string cards, int type)
    {
        CardScript[] hand = Hand(cards);
        Assert.Equal(type, HandCalculations.determineHand(hand[0], hand[1], hand[2], hand[3], hand[4]));
    }

    /// <summary>
    /// A flush (5) beats three kings (3), and the 2-6 straight beats the lone ace high card.
    /// </summary>
    [Theory]
    [InlineData("2C 3D 4H 5S 6C AD 9H", "2C 3D 4H 5S 6C")]
    [InlineData("KS 2H KD 5H 9H JH KH", "2H 5H 9H JH KH")]
    [InlineData("AS 2C AD 3D 9H JS KC", "AS AD 9H JS KC")]
    public void DetermineBest5of7PicksTheStrongestFive(string seven, string best)
    {
        CardScript[] c = Hand(seven);
        HandCalculations.determineBest5of7(c[0], c[1], c[2], c[3], c[4], c[5], c[6], out CardScript b1, out CardScript b2, out CardScript b3, out CardScript b4, out CardScript b5);
        // Both sides are sorted by face, so the order in which the out parameters come back does
        // not matter.
        Assert.Equal(Hand(best).OrderBy(card => card.GetCardFace()), new[] { b1, b2, b3, b4, b5 }.OrderBy(card => card.GetCardFace()));
    }

    /// <summary>
    /// True means check beats current, and equal hands give false. The ace counts low in A-2-3-4-5,
    /// so that straight loses to 2-6 and to 10-A. A full house goes by its three first (333-22
    /// beats 222-AA), and two pair goes by the top pair (QQ-JJ loses to KK-22).
    /// </summary>
    [Theory]
    [InlineData(0, "AS JD 9H 5C 3D", "AC JH 9S 5D 2C", true)]
    [InlineData(0, "AS JD 9H 5C 3D", "AS JD 9H 5C 3D", false)]
    [InlineData(5, "KH JH 9H 5H 3H", "AC 4C 3C 2C 6C", false)]
    [InlineData(1, "KS KD 9H 5C 3D", "KC KH 9S 5D 2C", true)]
    [InlineData(1, "QS QD AH 5C 3D", "2C 2H 3S 5D 4C", true)]
    [InlineData(1, "3S 3D AH KC 2D", "4C 4H QS 5D 2C", false)]
    [InlineData(2, "KS KD 3H 3C 9D", "KC KH 3S 3D 8C", true)]
    [InlineData(2, "QS QD JH JC AD", "KC KH 2S 2D 3C", false)]
    [InlineData(2, "KS KD 4H 4C 2D", "KC KH 3S 3D AC", true)]
    [InlineData(3, "7S 7D 7H AC 2D", "7S 7D 7H KC QD", true)]
    [InlineData(3, "7S 7D 7H 8C 3D", "7S 7D 7H 8C 2D", true)]
    [InlineData(6, "3S 3D 3H 2C 2D", "2S 2H 2C AC AD", true)]
    [InlineData(6, "KS KD KH 3C 3D", "KS KD KH 2C 2D", true)]
    [InlineData(7, "5S 5D 5H 5C KD", "5S 5D 5H 5C QD", true)]
    [InlineData(7, "5S 5D 5H 5C 2D", "5S 5D 5H 5C 3D", false)]
    [InlineData(4, "AS 2D 3H 4S 5C", "3C 4D 5H 6S 7C", false)]
    [InlineData(4, "3C 4D 5H 6S 7C", "AS 2D 3H 4S 5C", true)]
    [InlineData(4, "AS 2D 3H 4S 5C", "2C 3D 4H 5S 6C", false)]
    [InlineData(4, "2C 3D 4H 5S 6C", "AS 2D 3H 4S 5C", true)]
    [InlineData(4, "10C JD QH KS AC", "AS 2D 3H 4S 5C", true)]
    [InlineData(4, "AS 2D 3H 4S 5C", "10C JD QH KS AC", false)]
    [InlineData(4, "9C 10D JH QS KC", "8C 9D 10H JS QC", true)]
    [InlineData(8, "AS 2S 3S 4S 5S", "2H 3H 4H 5H 6H", false)]
    [InlineData(8, "2H 3H 4H 5H 6H", "AS 2S 3S 4S 5S", true)]
    public void DetermineBestHandBreaksTiesWithinAType(int type, string check, string current, bool checkWins)
    {
        CardScript[] c = Hand(check);
        CardScript[] b = Hand(current);
        Assert.Equal(checkWins, HandCalculations.determineBestHand(type, c[0], c[1], c[2], c[3], c[4], b[0], b[1], b[2], b[3], b[4]));
    }
}
