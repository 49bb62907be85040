using UnityEngine;

public class ButtonScript : MonoBehaviour {


    public bool pushed;
	// Use this for initialization
	void Start () {
	
	}

    void OnCollisionEnter2D(Collision2D collider)
    {
        // Any collider presses the button, not only the player, and nothing here ever sets it back
        // to unpushed.
        if (!pushed)
        {
            pushed = true;
            renderer.material.color = Color.green;
            
        }
    }

	
	// Update is called once per frame
	void Update () {
	}
}
