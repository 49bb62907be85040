/*
 * Lethal hazard for the standard level: on first contact with "Player" it zeroes the score, hides
 * and disables itself, and calls Finish.Gameov. That call sets the game-over flag and plays the
 * fail clip, so Finish's OnGUI draws the fail screen.
 */
using UnityEngine;

public class BombKillScript : MonoBehaviour {


    private GameObject player;
    private PlayerController playerScript;
    private bool activated;

    private GameObject finish;
    private Finish finScript;
    
    // Use this for initialization
    void Start () {

        player = GameObject.Find("Player");
        playerScript = player.GetComponent<PlayerController>();
        finish = GameObject.Find("Finish");
        finScript = finish.GetComponent<Finish>();
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // The activated flag guards against repeats even before the collider is disabled.
        if (!activated && collision.gameObject.name == "Player")
        {
              playerScript.score = 0;
              activated = true;
              gameObject.renderer.enabled = false;
              gameObject.collider2D.enabled = false;
              finScript.Gameov();

         }

    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
