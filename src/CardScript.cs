/*
 * Shows a playing card and animates it. The face and suit setters store the values and update its
 * text colours and suit sprites. The move and rotate calls only store a target and speed and set a
 * flag. Update then steps the card toward that target each frame and clears the flag once a step
 * no longer changes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardScript : MonoBehaviour {
    [SerializeField] private GameObject cardFront;
    [SerializeField] private GameObject cardBack;
    [SerializeField] private AudioSource cardMove;
    [SerializeField] private SpriteRenderer frontOfCardColor;
    [SerializeField] private SpriteRenderer rightSuit;
    [SerializeField] private SpriteRenderer leftSuit;
    [SerializeField] private Text topFace;
    [SerializeField] private Text bottomFace;
    [SerializeField] private Sprite[] suitSprites;

    private int cardFace;
    private int cardSuit;
    /// <summary>
    /// Stored and returned only; nothing in this class reads it.
    /// </summary>
    private float cardPos;
    private bool isMoving;
    private bool isRotating;
    private float cardMoveSpeed;
    private float cardRotateSpeed;
    private Vector3 finalPosition;
    private Quaternion finalRotation;

    private void Update() {
        if(isMoving) {
            // The step is capped at speed times frame time, so the movement speed does not depend
            // on the frame rate.
            Vector3 moveTowards = Vector3.MoveTowards(transform.position, finalPosition,
                                                      cardMoveSpeed * Time.deltaTime);
            // Stops once a step leaves the position unchanged, which is the frame after the target
            // is reached.
            if(transform.position == moveTowards) {
                isMoving = false;
            } else {
                transform.position = moveTowards;
            }
        }

        if(isRotating) {
            // Steps each Euler angle in a straight line toward the target's angles, rather than
            // interpolating quaternions.
            Vector3 moveTowards = Vector3.MoveTowards(transform.rotation.eulerAngles, finalRotation.eulerAngles,
                                                      cardRotateSpeed * Time.deltaTime);
            if(transform.rotation.eulerAngles == moveTowards) {
                isRotating = false;
            } else {
                transform.rotation = Quaternion.Euler(moveTowards);
            }
        }
    }

    public void HighlightFront(Color newColor) {
        frontOfCardColor.color = newColor;
    }

    public void MoveCardToVector3(Vector3 finalPos, float speed) {
        cardMoveSpeed = speed;
        if(transform.position != finalPos) {
            finalPosition = finalPos;
            isMoving = true;
        }

        // The sound plays even when the card is already at the target and no movement starts.
        cardMove.Play();
    }

    public void RotateCardToQuaternion(Quaternion finalRot, float speed) {
        cardRotateSpeed = speed;
        if(transform.rotation != finalRot) {
            finalRotation = finalRot;
            isRotating = true;
        }

        cardMove.Play();
    }

    public int GetCardFace() {
        return cardFace;
    }

    public void SetCardFace(int x) {
        cardFace = x;

        // Values 2 to 10 show as numerals, and 11, 12 and 13 show as J, Q and K. Any other value,
        // such as 1 or 14, shows as A.
        if(x >= 2 && x <= 10) {
            topFace.text = x.ToString();
            bottomFace.text = x.ToString();
            return;
        }

        if(x == 11) {
            topFace.text = "J";
            bottomFace.text = "J";
        } else if(x == 12) {
            topFace.text = "Q";
            bottomFace.text = "Q";
        } else if(x == 13) {
            topFace.text = "K";
            bottomFace.text = "K";
        } else {
            topFace.text = "A";
            bottomFace.text = "A";
        }
    }

    public int GetCardSuit() {
        return cardSuit;
    }

    public void SetCardSuit(int x) {
        cardSuit = x;

        // The value indexes suitSprites, so it must lie within that array's bounds.
        rightSuit.sprite = suitSprites[x];
        leftSuit.sprite = suitSprites[x];

        // Suits 0 and 3 get black text and every other suit gets red.
        if(x == 0 || x == 3) {
            topFace.color = Color.black;
            bottomFace.color = Color.black;
        } else {
            topFace.color = Color.red;
            bottomFace.color = Color.red;
        }
    }

    public float GetCardPos() {
        return cardPos;
    }

    public void SetCardPos(float x) {
        cardPos = x;
    }

    public void DestroyCard() {
        Destroy(gameObject);
    }
}
