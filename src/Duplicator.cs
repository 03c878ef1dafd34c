/*
 * When a dasher-tagged object enters this trigger, a copy of it is spawned at a spot fixed by its
 * tag: red at (1, 1, 0), blue at (-1, 1, 0) and plain dashers at (0, 1, 0).
 */
using UnityEngine;

public class Duplicator : MonoBehaviour {

    public GameObject blue;
    public GameObject red;
    public CounterBlocks counterScript;
    public bool RaceFinish;
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.CompareTag("RedDasher")) {

            Instantiate(collision.gameObject, new Vector3(1, 1, 0), Quaternion.identity);
        }

        if (collision.gameObject.CompareTag("BlueDasher")) {

            Instantiate(collision.gameObject, new Vector3(-1, 1, 0), Quaternion.identity);

        }

        if (collision.gameObject.CompareTag("Dasher")) {

            Instantiate(collision.gameObject, new Vector3(0, 1, 0), Quaternion.identity);


        }
    }
}
