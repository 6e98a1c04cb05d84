/*
 * Drives a demo with two buttons. The shuffle button builds the decks once, shuffles them and
 * moves every card one at a time into an offset pile. The deal button lays the cards out in two
 * rows. Both coroutines are started and stopped by name, so each click stops the other layout
 * before its own begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExampleManagerScript : MonoBehaviour {

    public float cardMoveSpeed;
    public float cardRotateSpeed;
    public float waitBetweenCards;
    public int numOfDecks = 1;

    public float xShuffle;
    public float yShuffle;
    public float zShuffle;

    public float xDeal;
    public float yDeal;
    public float zDeal;

    private bool firstTime = true;

    [SerializeField]
    private Transform shufflePosTransform;

    [SerializeField]
    private Transform dealPosTransform;

    [SerializeField]
    private Button dealButton;

    [SerializeField]
    private DeckOfCards theDeck;
    
    public void ShuffleButtonClicked()
    {
        // Decks are built only on the first click, so later shuffles reuse the same card objects.
        if (firstTime) {
            firstTime = false;
            theDeck.MakeDecks(numOfDecks);
        }

        // ready to deal after shuffle
        if (!dealButton.interactable) {
            dealButton.interactable = true;
        }

        theDeck.ShuffleDeck();
        StopCoroutine("CoDeal");
        StartCoroutine("CoShuffle");
    }

    IEnumerator CoShuffle()
    {
        // Each card is offset by one shuffle step before it is placed, so even the first card sits
        // one step away from shufflePosTransform.
        Vector3 tempPos = shufflePosTransform.position;
        for (int i = 0; i < 52*numOfDecks; i++) {
            tempPos.x += xShuffle;
            tempPos.y += yShuffle;
            tempPos.z += zShuffle;
            theDeck.PositionCard(i, tempPos, shufflePosTransform.rotation, cardMoveSpeed, cardRotateSpeed);
            yield return new WaitForSeconds(waitBetweenCards);
        }
    }

    public void DealButtonClick()
    {
        dealButton.interactable = false;
        StopCoroutine("CoShuffle");
        StartCoroutine("CoDeal");
    }

    IEnumerator CoDeal()
    {
        Vector3 tempPos = dealPosTransform.position;
        // Cards are placed from the last index down. When i reaches half the count minus one (25
        // for one deck), y resets to 0 and x to -13.5, so the remaining cards start a second row
        // while z keeps accumulating.
        for (int i = 52*numOfDecks-1; i >= 0; i--) {
            if (i == ((52 * numOfDecks) / 2) - 1) {
                tempPos.y = 0;
                tempPos.x = -13.5f;
            }
            tempPos.x += xDeal;
            tempPos.y += yDeal;
            tempPos.z += zDeal;
            theDeck.PositionCard(i, tempPos, dealPosTransform.rotation, cardMoveSpeed, cardRotateSpeed);
            yield return new WaitForSeconds(waitBetweenCards);
        }
    }
}
