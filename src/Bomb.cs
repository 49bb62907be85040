/*
 * Bomb pickup: the first collision from "Player" plays popClip through this object's AudioSource,
 * takes one point off the player's score, then hides the bomb and turns its collider off.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

    private GameObject player;
    private PlayerController playerScript;
    private bool activated;
    public AudioClip popClip;


	// Use this for initialization
	void Start () {

        player = GameObject.Find("Player");
        playerScript = player.GetComponent<PlayerController>();
	
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!activated && collision.gameObject.name == "Player")
        {

            audio.PlayOneShot(popClip);

            // The score stops at zero, so a player with 0 points loses nothing.
            if (playerScript.score > 0)
            {
                playerScript.score--;
            }

            activated = true;
            gameObject.renderer.enabled = false;
            gameObject.collider2D.enabled = false;
        }

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
