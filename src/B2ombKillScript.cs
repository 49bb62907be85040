/*
 * One-shot hazard: the first contact from the object named "Player" zeroes that player's score,
 * hides and disables this object, then calls Gameov on the FinishCristmas component of the
 * "Finish2" object that Start looks up.
 */
using UnityEngine;

public class B2ombKillScript : MonoBehaviour {

    private GameObject player;
    private PlayerController playerScript;
    private bool activated;

	private GameObject finish;
	private FinishCristmas finScript;
    
    // Use this for initialization
    void Start () {

        player = GameObject.Find("Player");
        playerScript = player.GetComponent<PlayerController>();
		
		finish = GameObject.Find("Finish2");
		finScript = finish.GetComponent<FinishCristmas>();        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // The activated flag stops any later collision from repeating the reset and the Gameov
        // call.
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
