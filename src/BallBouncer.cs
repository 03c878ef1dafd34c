/*
 * Controls a bouncing 2D sprite that takes its settings from the MotionSceneManager on the main
 * camera. Start copies the manager's toggles, can start a self-destruct timer, and can give the
 * sprite a random color. Each frame the sprite can leave a copy of the path object behind it and
 * fade its color through ColorMap. Collisions play a sound, spawn a copy of the ball at the origin
 * when the manager's duplication state allows it, and destroy the ball when it hits an object
 * tagged Slayer.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class BallBouncer : MonoBehaviour {


    public enum colorSwitche { gradient, constant, random };
    public colorSwitche colorType;

    public AudioClip collisionSound;
    public AudioSource audioSource;//Assign in Inspector

    private SpriteRenderer squareRend;

    public Color[] ColorMap;
    private int colorIndex;
    private float colorT;

    [Range(0.5f, 1f)]
    public float floatRange = 1f;

    public bool isSlayer;

    public GameObject path;
    public GameObject plank;
    public GameObject ball;

    public bool leavePath;
    public bool selfDestroy;
    public float timeToSelfDestroy = 3;

    public bool leavePlankAfterDestroy;
    public bool duplicateBeforeDestroy;

    public bool coroutineCalled;
    public MotionSceneManager logicScript;
    // Start is called before the first frame update
    void Start() {


        // Both collision handling and the self-destruct settings read logicScript, so the main
        // camera must carry a MotionSceneManager.
        logicScript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MotionSceneManager>();


        leavePlankAfterDestroy = logicScript.leavePlankToggle.isOn;
        duplicateBeforeDestroy = logicScript.leaveDuplicateToggle.isOn;

        // coroutineCalled is set to true only when the timer really starts.
        if (logicScript.selfDestroy) {

            // Empty or unreadable text keeps the default timeToSelfDestroy; decimals such as "1.5" count.
            if (float.TryParse(logicScript.selfDestroySeconds.text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) {
                timeToSelfDestroy = seconds;
            }
            StartCoroutine(SelfDestruct());
            coroutineCalled = true;
        }



        // Update reads squareRend every frame, so the object needs a SpriteRenderer.
        squareRend = GetComponent<SpriteRenderer>();

        if (colorType == colorSwitche.random) {
            squareRend.color = Random.ColorHSV();

        }

    }

    private void Update() {

        if (leavePath) {

            // The shared path object has its scale and color set before each copy, so every copy
            // matches the ball at that moment. Each copy sits at z 2, not at the ball's own z.
            path.transform.localScale = gameObject.transform.localScale;
            path.GetComponent<SpriteRenderer>().color = squareRend.color;
            Instantiate(path, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 2), Quaternion.identity);
        }
        if (colorType == colorSwitche.gradient) {

            // colorT is a separate clock that shares the same rate. For example, with floatRange 1
            // and deltaTime 0.02, colorT after n frames is 1 - 0.98^n. It passes 0.9 after 114
            // frames, about 2.3 seconds, and then the target moves to the next color. ColorMap
            // needs at least one entry.
            squareRend.color = Color.Lerp(squareRend.color, ColorMap[colorIndex], floatRange * Time.deltaTime);
            colorT = Mathf.Lerp(colorT, 1f, floatRange * Time.deltaTime);
            if (colorT > .9f) {

                colorT = 0;
                colorIndex++;
                colorIndex = (colorIndex >= ColorMap.Length) ? 0 : colorIndex;
            }


        }

    }


    void OnCollisionEnter2D(Collision2D collision) {
        // Slayer balls make no sound. Other balls play the clip only when hitting borders or
        // dashers, and only if a clip is assigned.
        if (!isSlayer) {
            if (collision.gameObject.CompareTag("Border") || collision.gameObject.CompareTag("Dasher") || collision.gameObject.CompareTag("RedDasher") || collision.gameObject.CompareTag("BlueDasher")) {
                if (collisionSound != null) {
                    audioSource.clip = collisionSound;
                    audioSource.Play();
                }
            }
        }
        if (collision.gameObject.CompareTag("Border")) {
            if (logicScript.DupliDasherState == MotionSceneManager.DuplicateDasherState.OnBorder) {
                // The copy runs its own Start, so it reads the manager again and may start its own
                // timer.
                Instantiate(gameObject, Vector2.zero, Quaternion.identity);

            }
        }
        if (collision.gameObject.CompareTag("Dasher") || collision.gameObject.CompareTag("RedDasher") || collision.gameObject.CompareTag("BlueDasher")) {
            if (logicScript.DupliDasherState == MotionSceneManager.DuplicateDasherState.OnOtherDashers) {
                Instantiate(gameObject, Vector2.zero, Quaternion.identity);
            }
        }
        // This check runs last, so a duplicate made earlier in the same collision still appears.
        if (collision.gameObject.CompareTag("Slayer")) {
            Destroy(gameObject);
        }

    }




    IEnumerator SelfDestruct() {

        // WaitForSeconds uses scaled time, so setting Time.timeScale to 0 also stops this
        // countdown.
        yield return new WaitForSeconds(timeToSelfDestroy);

        if (leavePlankAfterDestroy == true) {

            Instantiate(plank, gameObject.transform.position, Quaternion.identity);
        }

        if (duplicateBeforeDestroy == true) {

            // The copy is made before Destroy, while the object still exists to be cloned.
            Instantiate(gameObject, Vector3.zero, Quaternion.identity);

        }

        Destroy(gameObject);

    }
}
