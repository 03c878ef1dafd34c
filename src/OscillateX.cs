/*
 * Moves an object back and forth between xMin and xMax, along x or along y depending on
 * axeMovement, reversing when a bound is reached or passed.
 */
using UnityEngine;

public class OscillateX : MonoBehaviour {

    [Range(-5, 5)] public float xMin = -1;
    [Range(-5, 5)] public float xMax = 1;
    [Range(0, 5)] public float speed = 1;

    /// <summary>
    /// Both flags start true, so motion begins rightward or upward whatever the start position.
    /// </summary>
    bool movingRight = true;
    bool movingUp = true;

    public enum MovAxe {verticaly, horizontally}

    public MovAxe axeMovement;

    void FixedUpdate()
    {
        if (axeMovement == MovAxe.horizontally) {
            if (movingRight) {
                // Inside FixedUpdate Time.deltaTime returns the fixed step, e.g. speed 1 at 0.02 s
                // moves 0.02 per step; the object can pass a bound by up to one step before
                // turning.
                transform.position += Vector3.right * speed * Time.deltaTime;
                if (transform.position.x >= xMax) {
                    movingRight = false;
                }
            }
            else {
                transform.position += Vector3.left * speed * Time.deltaTime;
                if (transform.position.x <= xMin) {
                    movingRight = true;
                }
            }
        }
        else if (axeMovement == MovAxe.verticaly) {
            if (movingUp) {
                transform.position += Vector3.up * speed * Time.deltaTime;
                // The vertical mode reuses xMin and xMax as its y bounds.
                if (transform.position.y >= xMax) {
                    movingUp = false;
                }
            }
            else {
                transform.position += Vector3.down * speed * Time.deltaTime;
                if (transform.position.y <= xMin) {
                    movingUp = true;
                }
            }
        }
    }
}
