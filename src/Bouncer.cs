using UnityEngine;

public class Bouncer : MonoBehaviour {


    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }


    /// <summary>
    /// Mirrors vertical velocity only; the entering object must have a Rigidbody2D.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {

        collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(collision.gameObject.GetComponent<Rigidbody2D>().velocity.x, collision.gameObject.GetComponent<Rigidbody2D>().velocity.y * (-1));
    }
}
