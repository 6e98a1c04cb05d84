/*
 * Ranks poker hands from card faces and suits. determineHand scores five cards from 0 (high card)
 * to 8 (straight flush). determineBestHand breaks ties between two five-card hands of the same
 * rank, and determineBest5of7 uses both to pick the strongest five of seven cards. Faces run from
 * 2 to 14, where 14 is the ace and also counts low in the 2-3-4-5-ace straight. Each method copies
 * its cards into a local array sorted by face ascending, so all checks read fixed positions in
 * that order.
 */
using UnityEngine;

public class HandCalculations {

    /// <summary>
    /// Maps rank codes 0 to 8 to names; any other value returns the initial string.Empty.
    /// </summary>
    public static string determineHandTypeString(int handType)
    {
        string typeString = string.Empty;
        if (handType == 8) {
            typeString = "Straight Flush";
        } else if (handType == 7) {
            typeString = "4 of a Kind";
        } else if (handType == 6) {
            typeString = "Full House";
        } else if (handType == 5) {
            typeString = "Flush";
        } else if (handType == 4) {
            typeString = "Straight";
        } else if (handType == 3) {
            typeString = "3 of a Kind";
        } else if (handType == 2) {
            typeString = "2 Pair";
        } else if (handType == 1) {
            typeString = "Pair";
        } else if (handType == 0) {
            typeString = "High Card";
        }
        return typeString;
    }

    /// <summary>
    /// Needs five non-null cards and returns the rank code that determineHandTypeString names.
    /// </summary>
    public static int determineHand(CardScript card1, CardScript card2, CardScript card3, CardScript card4, CardScript card5)
    {
        // The value 0, high card, stays as the result when no later check matches.
        int bestHand = 0;
        
        // sort hand
        CardScript[] sortedCards = new CardScript[5];
        sortedCards[0] = card1;
        sortedCards[1] = card2;
        sortedCards[2] = card3;
        sortedCards[3] = card4;
        sortedCards[4] = card5;

        // This gnome sort steps like the one in DeckOfCards.ShuffleDeck. Example: faces 9,3,7 swap
        // at index 0 to give 3,9,7 and the scan restarts at 0. A swap at index 1 then gives 3,7,9,
        // the scan steps back to check index 0, and the order holds.
        for (int index = 0; index < 4; index++) {
            if (sortedCards[index].GetCardFace() > sortedCards[index+1].GetCardFace()) {
                CardScript tempCard = sortedCards[index];
                sortedCards[index] = sortedCards[index+1];
                sortedCards[index+1] = tempCard;

                index--;
                if (index >= 0) {
                    index--;
                }
            }
        }

        // check for Straight (including ace-low)
        if (sortedCards[4].GetCardFace() == sortedCards[3].GetCardFace() + 1 && sortedCards[3].GetCardFace() == sortedCards[2].GetCardFace() + 1 &&
            sortedCards[2].GetCardFace() == sortedCards[1].GetCardFace() + 1 && sortedCards[1].GetCardFace() == sortedCards[0].GetCardFace() + 1) {
            // Example: 10,11,12,13,14, where each face is one above the one before.
            bestHand = 4;
        } else if (sortedCards[4].GetCardFace() == 14 && sortedCards[3].GetCardFace() == 5 && sortedCards[2].GetCardFace() == 4 &&
            sortedCards[1].GetCardFace() == 3 && sortedCards[0].GetCardFace() == 2) {
            // The ace-low straight sorts as 2,3,4,5,14, so it fails the consecutive test above and
            // is matched here by its exact faces.
            bestHand = 4;
        }

        // check for Flush and Straight Flush
        if (sortedCards[0].GetCardSuit() == sortedCards[1].GetCardSuit() && sortedCards[1].GetCardSuit() == sortedCards[2].GetCardSuit() &&
            sortedCards[2].GetCardSuit() == sortedCards[3].GetCardSuit() && sortedCards[3].GetCardSuit() == sortedCards[4].GetCardSuit()) {
            // A straight that is also all one suit becomes 8; a flush without a straight becomes
            // 5.
            if (bestHand == 4) {
                bestHand = 8;
            } else {
                bestHand = 5;
            }
        }

        // check for 4 of a Kind
        if (bestHand == 0) {
            // Each later check runs only while bestHand is still 0. So the first match in the
            // order four of a kind, full house, three of a kind, two pair, pair sets the rank, and
            // a straight or flush already found skips them all. Sorted, four of a kind has the
            // shape XXXXa or aXXXX, the two patterns tested here.
            if (sortedCards[0].GetCardFace() == sortedCards[1].GetCardFace() && sortedCards[1].GetCardFace() == sortedCards[2].GetCardFace() &&
                sortedCards[2].GetCardFace() == sortedCards[3].GetCardFace()) {
                bestHand = 7;
            } else if (sortedCards[1].GetCardFace() == sortedCards[2].GetCardFace() && sortedCards[2].GetCardFace() == sortedCards[3].GetCardFace() &&
                sortedCards[3].GetCardFace() == sortedCards[4].GetCardFace()) {
                bestHand = 7;
            }
        }

        // check for Full House
        if (bestHand == 0) {
            // Sorted, a full house has the shape XXXYY or XXYYY.
            if (sortedCards[0].GetCardFace() == sortedCards[1].GetCardFace() && sortedCards[1].GetCardFace() == sortedCards[2].GetCardFace() &&
                sortedCards[3].GetCardFace() == sortedCards[4].GetCardFace()) {
                bestHand = 6;
            } else if (sortedCards[0].GetCardFace() == sortedCards[1].GetCardFace() && sortedCards[2].GetCardFace() == sortedCards[3].GetCardFace() &&
                sortedCards[3].GetCardFace() == sortedCards[4].GetCardFace()) {
                bestHand = 6;
            }
        }

        // check for 3 of a Kind
        if (bestHand == 0) {
            // Four of a kind and full house are already ruled out here, so any three adjacent
            // equal faces (positions 0-2, 1-3 or 2-4) make three of a kind.
            if (sortedCards[0].GetCardFace() == sortedCards[1].GetCardFace() && sortedCards[1].GetCardFace() == sortedCards[2].GetCardFace()) {
                bestHand = 3;
            } else if (sortedCards[1].GetCardFace() == sortedCards[2].GetCardFace() && sortedCards[2].GetCardFace() == sortedCards[3].GetCardFace()) {
                bestHand = 3;
            } else if (sortedCards[2].GetCardFace() == sortedCards[3].GetCardFace() && sortedCards[3].GetCardFace() == sortedCards[4].GetCardFace()) {
                bestHand = 3;
            }
        }

        // check for 2 Pair
        if (bestHand == 0) {
            // Sorted, two pair has one of three shapes: AABBx, AAxBB or xAABB.
            if (sortedCards[0].GetCardFace() == sortedCards[1].GetCardFace() && sortedCards[2].GetCardFace() == sortedCards[3].GetCardFace()) {
                bestHand = 2;
            } else if (sortedCards[0].GetCardFace() == sortedCards[1].GetCardFace() && sortedCards[3].GetCardFace() == sortedCards[4].GetCardFace()) {
                bestHand = 2;
            } else if (sortedCards[1].GetCardFace() == sortedCards[2].GetCardFace() && sortedCards[3].GetCardFace() == sortedCards[4].GetCardFace()) {
                bestHand = 2;
            }
        }

        // check for Pair
        if (bestHand == 0) {
            // Any two adjacent equal faces make a pair, because every larger match was tested
            // first.
            if (sortedCards[0].GetCardFace() == sortedCards[1].GetCardFace()) {
                bestHand = 1;
            } else if (sortedCards[1].GetCardFace() == sortedCards[2].GetCardFace()) {
                bestHand = 1;
            } else if (sortedCards[2].GetCardFace() == sortedCards[3].GetCardFace()) {
                bestHand = 1;
            } else if (sortedCards[3].GetCardFace() == sortedCards[4].GetCardFace()) {
                bestHand = 1;
            }
        }
        return bestHand;
    }

    /// <summary>
    /// All seven cards must be non-null, since every five-card subset is ranked through
    /// GetCardFace.
    /// </summary>
    public static void determineBest5of7(CardScript card1, CardScript card2, CardScript card3, CardScript card4, CardScript card5, CardScript card6, CardScript card7,
        out CardScript best1, out CardScript best2, out CardScript best3, out CardScript best4, out CardScript best5)
    {
        int index1;
        int index2;
        int index3;
        int index4;
        int index5;

        // Starting at -1 makes the first combination the saved best, even when it is only high
        // card.
        int bestHand = -1;
        bool theBest;

        CardScript[] bestHandSave = new CardScript[5];
        CardScript[] allCards = new CardScript[7];

        allCards[0] = card1;
        allCards[1] = card2;
        allCards[2] = card3;
        allCards[3] = card4;
        allCards[4] = card5;
        allCards[5] = card6;
        allCards[6] = card7;

        // The five indices strictly increase, with upper bounds 3 to 7, so each of the C(7,5) = 21
        // ways to choose five of the seven cards is visited exactly once.
        for (index1 = 0; index1 < 3; index1++) {
            for (index2 = index1+1; index2 < 4; index2++) {
                for (index3 = index2+1; index3 < 5; index3++) {
                    for (index4 = index3+1; index4 < 6; index4++) {
                        for (index5 = index4+1; index5 < 7; index5++) {
                            int handTypeNum = determineHand(allCards[index1], allCards[index2], allCards[index3], allCards[index4], allCards[index5]);
                            // A strictly higher rank replaces the saved hand. An equal rank
                            // replaces it only if determineBestHand says it is strictly better, so
                            // among exact ties the earliest combination is kept.
                            if (handTypeNum > bestHand) {
                                //new best
                                bestHand = handTypeNum;
                                bestHandSave[0] = allCards[index1];
                                bestHandSave[1] = allCards[index2];
                                bestHandSave[2] = allCards[index3];
                                bestHandSave[3] = allCards[index4];
                                bestHandSave[4] = allCards[index5];
                            }
                            else if (handTypeNum == bestHand) {
                                //did this hand win?
                                theBest = determineBestHand(bestHand, allCards[index1], allCards[index2], allCards[index3], allCards[index4], allCards[index5],
                                    bestHandSave[0], bestHandSave[1], bestHandSave[2], bestHandSave[3], bestHandSave[4]);
                                if (theBest == true) {
                                    //yep we win
                                    bestHandSave[0] = allCards[index1];
                                    bestHandSave[1] = allCards[index2];
                                    bestHandSave[2] = allCards[index3];
                                    bestHandSave[3] = allCards[index4];
                                    bestHandSave[4] = allCards[index5];
                                }
                            }
                        }
                    }
                }
            }
        }

        // The five chosen cards come out in their input order, not sorted. The rank is not
        // returned, so a caller that needs it calls determineHand on them.
        best1 = bestHandSave[0];
        best2 = bestHandSave[1];
        best3 = bestHandSave[2];
        best4 = bestHandSave[3];
        best5 = bestHandSave[4];
    }

    /// <summary>
    /// Returns true only when the check hand strictly beats the current best. Both hands must
    /// already have rank handType; an exact tie, or a handType with no case below, returns false.
    /// Sorting and rearranging touch only the local arrays, not the caller's cards.
    /// </summary>
    public static bool determineBestHand(int handType, CardScript check1, CardScript check2, CardScript check3, CardScript check4, CardScript check5,
        CardScript curBest1, CardScript curBest2, CardScript curBest3, CardScript curBest4, CardScript curBest5)
    {
        bool theBest = false;

        // sort passed hands
        CardScript[] checkCards = new CardScript[5];
        CardScript[] currentCards = new CardScript[5];

        checkCards[0] = check1;
        checkCards[1] = check2;
        checkCards[2] = check3;
        checkCards[3] = check4;
        checkCards[4] = check5;
        currentCards[0] = curBest1;
        currentCards[1] = curBest2;
        currentCards[2] = curBest3;
        currentCards[3] = curBest4;
        currentCards[4] = curBest5;

        // Both hands are sorted ascending by face with the same gnome sort as determineHand, so
        // each case below can compare fixed positions.
        for (int index = 0; index < 4; index++) {
            if (checkCards[index].GetCardFace() > checkCards[index + 1].GetCardFace()) {
                CardScript tempCard = checkCards[index];
                checkCards[index] = checkCards[index + 1];
                checkCards[index + 1] = tempCard;

                index--;
                if (index >= 0) {
                    index--;
                }
            }
        }

        for (int index = 0; index < 4; index++) {
            if (currentCards[index].GetCardFace() > currentCards[index + 1].GetCardFace()) {
                CardScript tempCard = currentCards[index];
                currentCards[index] = currentCards[index + 1];
                currentCards[index + 1] = tempCard;

                index--;
                if (index >= 0) {
                    index--;
                }
            }
        }

        // Each case relies on the sorted shapes that its rank produces in determineHand.
        switch (handType) {
            case 8:
                // The wheel sorts with the ace last (A,2,3,4,5 read as 2,3,4,5,14) but is the lowest
                // straight, 5-high: every other straight beats it and it beats none. Other straights
                // compare by their top card, where a fourth card of 5 (the wheel, or the 6-high
                // straight, which beats only the wheel) wins nothing.
                if (checkCards[4].GetCardFace() != 14 && currentCards[4].GetCardFace() == 14 && currentCards[3].GetCardFace() == 5) {
                    theBest = true;
                } else if (checkCards[4].GetCardFace() == 14 && currentCards[4].GetCardFace() == 14 && checkCards[3].GetCardFace() > currentCards[3].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[4].GetCardFace() > currentCards[4].GetCardFace() && checkCards[3].GetCardFace() != 5) {
                    theBest = true;
                }
                break;
            case 7:
                // Index 2 lies inside the four in both sorted shapes, XXXXa and aXXXX, so it gives
                // the four-of-a-kind face. When those are equal, the kicker sits at index 4 or
                // index 0, and those two are checked in turn.
                if (checkCards[2].GetCardFace() > currentCards[2].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[2].GetCardFace() == currentCards[2].GetCardFace()) {
                    if (checkCards[4].GetCardFace() > currentCards[4].GetCardFace()) {
                        theBest = true;
                    } else if (checkCards[0].GetCardFace() > currentCards[0].GetCardFace()) {
                        theBest = true;
                    }
                }
                break;
            case 6:
                // Index 2 lies inside the three in both XXXYY and XXYYY, so it decides first; on a
                // tie, index 3 and then index 1 are compared.
                if (checkCards[2].GetCardFace() > currentCards[2].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[2].GetCardFace() == currentCards[2].GetCardFace()) {
                    if (checkCards[3].GetCardFace() > currentCards[3].GetCardFace()) {
                        theBest = true;
                    } else if (checkCards[1].GetCardFace() > currentCards[1].GetCardFace()) {
                        theBest = true;
                    }
                }
                break;
            case 5:
            case 0:
                // Faces are compared from index 4 down to 0, and the first difference decides.
                // Example: 2,5,8,10,13 beats 3,4,8,10,13, because indices 4, 3 and 2 tie and then
                // 5 > 4 at index 1. Five equal faces return false.
                if (checkCards[4].GetCardFace() > currentCards[4].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[4].GetCardFace() == currentCards[4].GetCardFace() && checkCards[3].GetCardFace() > currentCards[3].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[4].GetCardFace() == currentCards[4].GetCardFace() && checkCards[3].GetCardFace() == currentCards[3].GetCardFace() &&
                    checkCards[2].GetCardFace() > currentCards[2].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[4].GetCardFace() == currentCards[4].GetCardFace() && checkCards[3].GetCardFace() == currentCards[3].GetCardFace() &&
                    checkCards[2].GetCardFace() == currentCards[2].GetCardFace() && checkCards[1].GetCardFace() > currentCards[1].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[4].GetCardFace() == currentCards[4].GetCardFace() && checkCards[3].GetCardFace() == currentCards[3].GetCardFace() &&
                    checkCards[2].GetCardFace() == currentCards[2].GetCardFace() && checkCards[1].GetCardFace() == currentCards[1].GetCardFace() && checkCards[0].GetCardFace() > currentCards[0].GetCardFace()) {
                    theBest = true;
                }
                break;
            case 4:
                // Straights are compared exactly as in the straight-flush case above.
                if (checkCards[4].GetCardFace() != 14 && currentCards[4].GetCardFace() == 14 && currentCards[3].GetCardFace() == 5) {
                    theBest = true;
                } else if (checkCards[4].GetCardFace() == 14 && currentCards[4].GetCardFace() == 14 && checkCards[3].GetCardFace() > currentCards[3].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[4].GetCardFace() > currentCards[4].GetCardFace() && checkCards[3].GetCardFace() != 5) {
                    theBest = true;
                }
                break;
            case 3:
                // Index 2 lies inside the three in each sorted shape, XXXab, aXXXb and abXXX, so
                // it decides first; on a tie, indices 4, 3, 1 and 0 are compared in that order.
                if (checkCards[2].GetCardFace() > currentCards[2].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[2].GetCardFace() == currentCards[2].GetCardFace()) {
                    if (checkCards[4].GetCardFace() > currentCards[4].GetCardFace()) {
                        theBest = true;
                    } else if (checkCards[4].GetCardFace() == currentCards[4].GetCardFace() && checkCards[3].GetCardFace() > currentCards[3].GetCardFace()) {
                        theBest = true;
                    } else if (checkCards[4].GetCardFace() == currentCards[4].GetCardFace() && checkCards[3].GetCardFace() == currentCards[3].GetCardFace() &&
                         checkCards[1].GetCardFace() > currentCards[1].GetCardFace()) {
                        theBest = true;
                    } else if (checkCards[4].GetCardFace() == currentCards[4].GetCardFace() && checkCards[3].GetCardFace() == currentCards[3].GetCardFace() &&
                         checkCards[1].GetCardFace() == currentCards[1].GetCardFace() && checkCards[0].GetCardFace() > currentCards[0].GetCardFace()) {
                        theBest = true;
                    }
                }
                break;
            case 2:
                // Each hand is rearranged so the kicker sits at index 0, the low pair at 1-2 and
                // the high pair at 3-4. For AABBx a three-way rotation moves x to index 0; for
                // AAxBB a swap of 0 and 2 does it; xAABB already fits. Example: 3,3,7,7,13 becomes
                // 13,3,3,7,7.
                if (checkCards[4].GetCardFace() != checkCards[3].GetCardFace()) {
                    CardScript tempCard = checkCards[4];
                    checkCards[4] = checkCards[2];
                    checkCards[2] = checkCards[0];
                    checkCards[0] = tempCard;
                } else if (checkCards[2].GetCardFace() != checkCards[1].GetCardFace()) {
                    CardScript tempCard = checkCards[2];
                    checkCards[2] = checkCards[0];
                    checkCards[0] = tempCard;
                }

                if (currentCards[4].GetCardFace() != currentCards[3].GetCardFace()) {
                    CardScript tempCard = currentCards[4];
                    currentCards[4] = currentCards[2];
                    currentCards[2] = currentCards[0];
                    currentCards[0] = tempCard;
                } else if (currentCards[2].GetCardFace() != currentCards[1].GetCardFace()) {
                    CardScript tempCard = currentCards[2];
                    currentCards[2] = currentCards[0];
                    currentCards[0] = tempCard;
                }

                // The high pair decides first, then the low pair, then the kicker.
                if (checkCards[4].GetCardFace() > currentCards[4].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[4].GetCardFace() == currentCards[4].GetCardFace()) {
                    if (checkCards[2].GetCardFace() > currentCards[2].GetCardFace()) {
                        theBest = true;
                    } else if (checkCards[2].GetCardFace() == currentCards[2].GetCardFace() && checkCards[0].GetCardFace() > currentCards[0].GetCardFace()) {
                        theBest = true;
                    }
                }
                break;
            case 1:
                CardScript swapCard;
                // Each hand is rearranged so the pair sits at 3-4 and the other three faces stay
                // ascending at 0-2, wherever sorting left the pair. Example: 4,9,9,11,13, with the
                // pair at 1-2, goes through both swaps to become 4,11,13,9,9; a pair already at
                // 3-4 is left as it is.
                if (checkCards[3].GetCardFace() == checkCards[2].GetCardFace()) {
                    swapCard = checkCards[4];
                    checkCards[4] = checkCards[2];
                    checkCards[2] = swapCard;
                } else if (checkCards[2].GetCardFace() == checkCards[1].GetCardFace()) {
                    swapCard = checkCards[4];
                    checkCards[4] = checkCards[2];
                    checkCards[2] = swapCard;

                    swapCard = checkCards[3];
                    checkCards[3] = checkCards[1];
                    checkCards[1] = swapCard;
                } else if (checkCards[1].GetCardFace() == checkCards[0].GetCardFace()) {
                    // For PPabc, the five-way rotation gives a,b,c,P,P.
                    swapCard = checkCards[4];
                    checkCards[4] = checkCards[1];
                    checkCards[1] = checkCards[3];
                    checkCards[3] = checkCards[0];
                    checkCards[0] = checkCards[2];
                    checkCards[2] = swapCard;
                }

                if (currentCards[3].GetCardFace() == currentCards[2].GetCardFace()) {
                    swapCard = currentCards[4];
                    currentCards[4] = currentCards[2];
                    currentCards[2] = swapCard;
                } else if (currentCards[2].GetCardFace() == currentCards[1].GetCardFace()) {
                    swapCard = currentCards[4];
                    currentCards[4] = currentCards[2];
                    currentCards[2] = swapCard;

                    swapCard = currentCards[3];
                    currentCards[3] = currentCards[1];
                    currentCards[1] = swapCard;
                } else if (currentCards[1].GetCardFace() == currentCards[0].GetCardFace()) {
                    swapCard = currentCards[4];
                    currentCards[4] = currentCards[1];
                    currentCards[1] = currentCards[3];
                    currentCards[3] = currentCards[0];
                    currentCards[0] = currentCards[2];
                    currentCards[2] = swapCard;
                }


                // The pair face at index 3 decides first, then the remaining faces from index 2
                // down to 0.
                if (checkCards[3].GetCardFace() > currentCards[3].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[3].GetCardFace() == currentCards[3].GetCardFace() && checkCards[2].GetCardFace() > currentCards[2].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[3].GetCardFace() == currentCards[3].GetCardFace() && checkCards[2].GetCardFace() == currentCards[2].GetCardFace() &&
                    checkCards[1].GetCardFace() > currentCards[1].GetCardFace()) {
                    theBest = true;
                } else if (checkCards[3].GetCardFace() == currentCards[3].GetCardFace() && checkCards[2].GetCardFace() == currentCards[2].GetCardFace() &&
                    checkCards[1].GetCardFace() == currentCards[1].GetCardFace() && checkCards[0].GetCardFace() > currentCards[0].GetCardFace()) {
                    theBest = true;
                }
                break;
        }
        return theBest;
    }
}
