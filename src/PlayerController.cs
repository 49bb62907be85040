/*
 * Holds the player's score, which the score command sets and Print shows.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    public int score;
}
