using UnityEngine;

public class GameStoper : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Only plain dashers freeze the game; red and blue ones pass through.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.CompareTag("Dasher")) {
            Time.timeScale = 0;
        }
    }

}
