/*
 * Moves a dasher in a straight line at constant speed, bouncing off borders and other dashers by
 * reflecting its direction around the contact normal. The launch direction is fixed once in Start;
 * Update then moves it, can leave a trail of path copies and can fade its colour through ColorMap.
 * With selfDestroy set, a coroutine replaces the object with a clone after four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerFloat : MonoBehaviour
{
    
    [Range(0.5f, 1)] public float floatRange = 1;
    [Range(0.01f, 5)] public float speed = 2;

    public GameObject plank;
    public GameObject path;
    public GameObject PlayerFloatt;

    public colorSwitch colorVarient = colorSwitch.gradient;
    public LaunchDirection launchDirection = LaunchDirection.up;
    public Vector3 persoDirection = Vector3.zero;
    private SpriteRenderer squareRend;
    
    public bool selfDestroy = false;
    public bool leavePath = false;
    
    public AudioClip collisionSound;
    public AudioSource audioSource;

    public Color[] ColorMap;

    private Vector3 direction;
    private int colorIndex = 0;
    private float colorT = 0;

    // Start is called before the first frame update
    void Start() {
        if (selfDestroy) {
            // The coroutine is started before anything else runs, so the four-second timer counts
            // from Start.
            StartCoroutine(SelfDestruct());
        }

        squareRend = GetComponent<SpriteRenderer>();
        audioSource = GetComponent<AudioSource>();

        if (colorVarient == colorSwitch.random) {
            squareRend.color = Random.ColorHSV();
        }
        
        if (launchDirection == LaunchDirection.up) {
            // Every preset is normalized so diagonals move at the same speed as straight ones: (1,
            // 1, 0) becomes about (0.707, 0.707, 0).
            direction = new Vector3(0, 1, 0).normalized;
        }
        else if (launchDirection == LaunchDirection.left) {
            direction = new Vector3(-1, 0, 0).normalized;
        }
        else if (launchDirection == LaunchDirection.right) {
            direction = new Vector3(1, 0, 0).normalized;
        }
        else if (launchDirection == LaunchDirection.bottom) {
            direction = new Vector3(0, -1, 0).normalized;
        }
        else if (launchDirection == LaunchDirection.upLeft) {
            direction = new Vector3(-1, 1, 0).normalized;
        }
        else if (launchDirection == LaunchDirection.upRight) {
            direction = new Vector3(1, 1, 0).normalized;
        }
        else if (launchDirection == LaunchDirection.bottomLeft) {
            direction = new Vector3(-1, -1, 0).normalized;
        }
        else if (launchDirection == LaunchDirection.bottomRight) {
            direction = new Vector3(1, -1, 0).normalized;
        }
        else if (launchDirection == LaunchDirection.random) {
            direction = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0).normalized;
        }
        else if (launchDirection == LaunchDirection.personalized) {
            // With persoDirection left at its zero default, direction stays zero and the dasher
            // does not move.
            direction = persoDirection.normalized;
        }
        
        transform.position += direction * speed * Time.deltaTime;
    }

    // Update is called once per frame
    void Update() {
        transform.position += direction * speed * Time.deltaTime;

        if (leavePath) {
            // Each frame spawns a new path copy at z 2 with the dasher's current scale and colour,
            // so the trail grows by one object per frame.
            path.transform.localScale = gameObject.transform.localScale;
            path.GetComponent<SpriteRenderer>().color = squareRend.color;
            Instantiate(path,new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 2f),Quaternion.identity);
        }

        if (colorVarient == colorSwitch.gradient ) {
            // ColorMap must hold at least one colour in gradient mode. colorT approaches 1 at rate
            // floatRange, e.g. floatRange 1 at 60 fps passes 0.9 after about 137 frames, roughly
            // 2.3 s, then the target moves to the next colour and wraps at the end.
            squareRend.color = Color.Lerp(squareRend.color, ColorMap[colorIndex],  floatRange*Time.deltaTime);
            colorT = Mathf.Lerp(colorT, 1f, floatRange*Time.deltaTime);
            if (colorT > 0.9f) {
                colorT = 0;
                colorIndex = (colorIndex + 1);
                if (colorIndex >= ColorMap.Length) {
                    colorIndex = 0;
                }
            }
        }

        if (colorVarient == colorSwitch.constant) {
            squareRend.color = squareRend.color;
        }
    }

    void OnCollisionEnter2D(Collision2D collision) 
    { 
        if(collision.gameObject.CompareTag("Border") || collision.gameObject.CompareTag("Dasher")) { 
            
            // Only the first contact's normal is used; e.g. moving along (1, 0) into a wall with
            // normal (-1, 0) gives (-1, 0).
            Vector2 inNormal = collision.contacts[0].normal; 
            direction = Vector3.Reflect(direction, inNormal);

            if (collisionSound != null) {
                audioSource.clip = collisionSound;
                audioSource.Play();
            }
        }
    }

    IEnumerator SelfDestruct() {
        yield return new WaitForSeconds(4f);
        // The clone copies this object's field values, so with selfDestroy on it repeats the
        // cycle, reappearing every four seconds at a random x between -2.2 and 2.2 and y 2.
        Instantiate(gameObject, new Vector3(Random.Range(-2.2f, 2.2f), 2, 0), Quaternion.identity);
        Destroy(gameObject);
    }

}
