/*
 * Keeps every border piece of a spinning frame in one shared color and turns the frame at a steady
 * rate. hexaShape picks which pieces get colored: eight for the hexagon, plus extraTop when
 * inHoleHexa is set, or only top, bottom, left and right otherwise. The coloring runs again every
 * frame, so a change to BordersColor shows on the next frame. Any dasher-tagged object that enters
 * the trigger is copied.
 */
using UnityEngine;

public class BordersScript : MonoBehaviour {

    public bool inHoleHexa;
    public Vector3 rotateDirection;

    public GameObject top;
    public GameObject extraTop;
    public GameObject bottom;
    public GameObject topLeft;
    public GameObject topRight;
    public GameObject bottomLeft;
    public GameObject bottomRight;
    public GameObject left;
    public GameObject right;

    public Color BordersColor;

    public GameObject RedBall;
    public GameObject BlueBall;

    public CounterBlocks counterScript;
    public bool hexaShape;

    public GameObject Ball;

    // Start is called before the first frame update
    void Start() {



        // In hexagon mode all eight pieces must be assigned. extraTop is needed only when
        // inHoleHexa is true.
        if (hexaShape == true) {

            top.GetComponent<SpriteRenderer>().color = BordersColor;
            bottom.GetComponent<SpriteRenderer>().color = BordersColor;
            topLeft.GetComponent<SpriteRenderer>().color = BordersColor;
            topRight.GetComponent<SpriteRenderer>().color = BordersColor;
            bottomLeft.GetComponent<SpriteRenderer>().color = BordersColor;
            bottomRight.GetComponent<SpriteRenderer>().color = BordersColor;
            left.GetComponent<SpriteRenderer>().color = BordersColor;
            right.GetComponent<SpriteRenderer>().color = BordersColor;

            if (inHoleHexa == true) {

                extraTop.GetComponent<SpriteRenderer>().color = BordersColor;
            }
        }

        // In rectangle mode the diagonal pieces and extraTop are never touched, so they can stay
        // unassigned.
        if (hexaShape == false) {

            top.GetComponent<SpriteRenderer>().color = BordersColor;
            bottom.GetComponent<SpriteRenderer>().color = BordersColor;

            left.GetComponent<SpriteRenderer>().color = BordersColor;
            right.GetComponent<SpriteRenderer>().color = BordersColor;

        }







    }

    // Update is called once per frame
    void Update() {

        // rotateDirection is in degrees per second, because it is scaled by deltaTime. For
        // example, (0, 0, 30) turns the frame 30 degrees a second around z at any frame rate.
        transform.Rotate(rotateDirection * Time.deltaTime);

        if (hexaShape == true) {

            // Setting the color here every frame lets color changes made while the game runs take
            // effect.
            top.GetComponent<SpriteRenderer>().color = BordersColor;
            bottom.GetComponent<SpriteRenderer>().color = BordersColor;
            topLeft.GetComponent<SpriteRenderer>().color = BordersColor;
            topRight.GetComponent<SpriteRenderer>().color = BordersColor;
            bottomLeft.GetComponent<SpriteRenderer>().color = BordersColor;
            bottomRight.GetComponent<SpriteRenderer>().color = BordersColor;
            left.GetComponent<SpriteRenderer>().color = BordersColor;
            right.GetComponent<SpriteRenderer>().color = BordersColor;

            if (inHoleHexa == true) {

                extraTop.GetComponent<SpriteRenderer>().color = BordersColor;
            }
        }

        if (hexaShape == false) {

            top.GetComponent<SpriteRenderer>().color = BordersColor;
            bottom.GetComponent<SpriteRenderer>().color = BordersColor;

            left.GetComponent<SpriteRenderer>().color = BordersColor;
            right.GetComponent<SpriteRenderer>().color = BordersColor;

        }

    }

    private void OnTriggerEnter2D(Collider2D collision) {
        // The three tag checks are separate. Every copy appears at (0, 1, 0), wherever the object
        // entered.
        if (collision.gameObject.CompareTag("RedDasher")) {

            Instantiate(collision.gameObject, new Vector3(0, 1, 0), Quaternion.identity);

        }
        if (collision.gameObject.CompareTag("BlueDasher")) {

            Instantiate(collision.gameObject, new Vector3(0, 1, 0), Quaternion.identity);

        }

        if (collision.gameObject.CompareTag("Dasher")) {

            Instantiate(collision.gameObject, new Vector3(0, 1, 0), Quaternion.identity);

        }
    }
}
