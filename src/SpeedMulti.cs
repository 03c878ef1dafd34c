/*
 * Multiplies the speed of any tagged dasher entering the trigger by 1.4 for four seconds, then
 * divides it back; overlapping entries give 2 to 2.8 to 3.92, then back to 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedMulti : MonoBehaviour
{
    public PlayerSolid dasherScript;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.CompareTag("Dasher") || collision.gameObject.CompareTag("RedDasher") || collision.gameObject.CompareTag("BlueDasher")) {
            dasherScript = collision.GetComponent<PlayerSolid>();
            StartCoroutine(SpeedMult());
        }
    }


    IEnumerator SpeedMult() {

        // A local copy keeps a later entry, which overwrites dasherScript, from redirecting this
        // restore.
        PlayerSolid target = dasherScript;

        target.speed = target.speed * 1.4f;
        yield return new WaitForSeconds(4f);
        target.speed = target.speed/1.4f;

    }
}
