/*
 * Moves a sprite along a launch direction, bounces it off borders and dashers, and can recolor it,
 * leave path copies, clone itself and time its own removal. Start finds the scene manager, reads
 * its toggles, sets a color and turns launchDirection into a unit vector. Solid objects move by
 * rigidbody velocity, reapplied each physics step; Float objects move by shifting the transform
 * each frame. Collisions reflect the shared direction vector, so both modes follow a bounce. The
 * self-destruct timer starts once, from Start or from Update, and may leave a plank and a clone
 * before removing the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerSolid : MonoBehaviour
{

    public float timeToSelfDestroy = 3f;
public GameObject plank; 
public GameObject path;

   public colorSwitcher colorVarient;

  public  LaunchDirectione launchDirection;
  public Vector3 persoDirection = Vector3.zero;


 public PlayerStat playerStat;
    public bool selfDestroy;
    public bool leavePlankAfterDestroy;
    public bool duplicateBeforeDestroy;
    public bool coroutineCalled;
    public bool leavePath;


    private SpriteRenderer squareRend;

    public Color[] ColorMap;
    private int colorIndex;
    private float colorT;

    public AudioClip collisionSound;


    public float speed = 2f;

    [Range(.5f,1f)]
    public float floatRange = 1f;


    public Rigidbody2D rb;
    public AudioSource audioSource;
    private Vector3 direction;


    public MotionSceneManager logicScript;




public GameObject Original;

    // Start is called before the first frame update
    void Start() {

// Every later method reads logicScript, so this lookup on the object tagged MainCamera must
// succeed before any frame or collision runs.
logicScript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MotionSceneManager>();



        if (playerStat == PlayerStat.Solid) {
            // Only Solid objects fetch the rigidbody here.
            rb = GetComponent<Rigidbody2D>();
        }

leavePlankAfterDestroy = logicScript.leavePlankToggle.isOn;

               duplicateBeforeDestroy = logicScript.leaveDuplicateToggle.isOn;

  // This covers a flag already on at spawn; coroutineCalled then keeps Update from starting a
  // second timer.
  if (logicScript.selfDestroy ) {

        StartCoroutine(SelfDestruct());
           coroutineCalled = true;


        }
        


        squareRend = GetComponent<SpriteRenderer>();

        if (colorVarient == colorSwitcher.constant) {
            squareRend.color = squareRend.color;
        } else if (colorVarient == colorSwitcher.random) {
            squareRend.color = Random.ColorHSV();

        }

        audioSource = GetComponent<AudioSource>();


        if (launchDirection == LaunchDirectione.up) {
            direction = new Vector3(0f,1,0).normalized;
        }
        else if (launchDirection == LaunchDirectione.left) {
            direction = new Vector3(-1f, 0f, 0).normalized;
        }
        else if (launchDirection == LaunchDirectione.right) {
            direction = new Vector3(1f, 0f, 0).normalized;
        }
        else if (launchDirection == LaunchDirectione.bottom) {
            direction = new Vector3(0f, -1f, 0).normalized;
        }
        else if (launchDirection == LaunchDirectione.upLeft) {
            // Diagonals are normalized, so (-1, 1, 0) becomes about (-0.707, 0.707, 0) and every
            // fixed direction moves at the same speed.
            direction = new Vector3(-1f, 1f, 0).normalized;
        }
        else if (launchDirection == LaunchDirectione.upRight) {
            direction = new Vector3(1f, 1f, 0).normalized;
        }
        else if (launchDirection == LaunchDirectione.bottomLeft) {
            direction = new Vector3(-1f, -1f, 0).normalized;
        }
        else if (launchDirection == LaunchDirectione.bottomRight) {
            direction = new Vector3(1f, -1f, 0).normalized;
        }
        else if (launchDirection == LaunchDirectione.random) {
            direction = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0).normalized;

        }
        else if (launchDirection == LaunchDirectione.personalized) {
            // A zero persoDirection normalizes to zero and leaves the object standing still.
            direction = persoDirection.normalized;
        }


        if (playerStat == PlayerStat.Solid) {
            rb.velocity = direction * speed;
        }

        if (playerStat == PlayerStat.Float) {
            transform.position += direction * speed *Time.deltaTime;
        }
        



    }


    private void FixedUpdate() {



        if (playerStat == PlayerStat.Solid) {
            // Reapplying the velocity every physics step keeps the speed constant and picks up a
            // new direction after a bounce or a new speed from SpeedMulti.
            rb.velocity = direction * speed;
        }
    }

    // Update is called once per frame
    private void Update()
    {

        // Starts the timer when the manager's flag turns on after spawn, rereading the toggles at
        // that moment.
        if (!coroutineCalled && logicScript.selfDestroy == true) {
            leavePlankAfterDestroy = logicScript.leavePlankToggle.isOn;
            duplicateBeforeDestroy = logicScript.leaveDuplicateToggle.isOn;
            StartCoroutine(SelfDestruct());
            coroutineCalled = true;
        }
 





        if (playerStat == PlayerStat.Float) {
            transform.position += direction * speed * Time.deltaTime;
        }


        if (leavePath) {
                // Scale and color are set on path before cloning, so each copy matches this
                // object; one copy is left at depth 2 every frame while leavePath is on.
                path.transform.localScale = gameObject.transform.localScale;
                path.GetComponent<SpriteRenderer>().color = squareRend.color;
                Instantiate(path, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 2), Quaternion.identity);
             }









        if (colorVarient == colorSwitcher.gradient) {

            // The color eases toward the current target while colorT tracks progress on its own;
            // with floatRange 1 at 60 frames per second, colorT passes 0.9 after about 137 frames,
            // roughly 2.3 seconds.
            squareRend.color = Color.Lerp(squareRend.color, ColorMap[colorIndex], floatRange * Time.deltaTime );

            colorT = Mathf.Lerp(colorT, 1f, floatRange * Time.deltaTime);
            if (colorT > 0.9f) {

                colorT = 0f;
                colorIndex++;
                // With three colors, index 2 steps to 3 and wraps back to 0.
                colorIndex = colorIndex >= ColorMap.Length ? 0 : colorIndex;

            }


        }




    }









private void OnCollisionEnter2D(Collision2D collision) {

        if (collision.gameObject.CompareTag("Border") || collision.gameObject.CompareTag("Dasher") || collision.gameObject.CompareTag("RedDasher") || collision.gameObject.CompareTag("BlueDasher")) {

            Vector2 inNormal = collision.contacts[0].normal;
            // For example, direction (0.707, 0.707) meeting normal (0, -1) becomes (0.707,
            // -0.707).
            direction = Vector3.Reflect(direction, inNormal);
            if (collisionSound != null) {
                audioSource.clip = collisionSound;
                audioSource.Play();
            }

        } else if (collision.gameObject.CompareTag("Slayer")) {
            Destroy(gameObject);
        }

        if (collision.gameObject.CompareTag("Border") && logicScript.DupliDasherState == MotionSceneManager.DuplicateDasherState.OnBorder ) {
            // The clone runs Start again, so it relaunches from the origin along launchDirection,
            // not the reflected direction.
            Instantiate(gameObject, Vector2.zero, Quaternion.identity);
        }
        if ((collision.gameObject.CompareTag("Dasher") || collision.gameObject.CompareTag("RedDasher") || collision.gameObject.CompareTag("BlueDasher")) && logicScript.DupliDasherState == MotionSceneManager.DuplicateDasherState.OnOtherDashers) {
            Instantiate(gameObject, Vector2.zero, Quaternion.identity);
        }
      
    }



    IEnumerator SelfDestruct() {

        // The seconds field is read as the timer starts; empty or unreadable text keeps the default
        // timeToSelfDestroy, and decimals such as "1.5" count.
        if (float.TryParse(logicScript.selfDestroySeconds.text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) {
            timeToSelfDestroy = seconds;
        }
        yield return new WaitForSeconds(timeToSelfDestroy);
        // These flags hold the values read when the timer started.
        if (leavePlankAfterDestroy) { 
            Instantiate(plank, gameObject.transform.position , Quaternion.identity); }
        if (duplicateBeforeDestroy) { 
            // If the manager's flag is still on, the clone starts its own timer, so removal and
            // cloning can repeat.
            Instantiate(gameObject, Vector3.zero, Quaternion.identity); }
        Destroy(gameObject);
    }






}
public enum PlayerStat {
    Solid, 
    Float
}

public enum LaunchDirection {
    up, left, right, bottom, upLeft, upRight, bottomLeft, bottomRight, random, personalized
}
public enum LaunchDirectione {
    up, left, right, bottom, upLeft, upRight, bottomLeft, bottomRight, random, personalized
}
public enum colorSwitch {
   gradient, constant, random

}
public enum colorSwitcher {
    gradient, constant, random

}
