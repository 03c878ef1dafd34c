using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Destroys its object after pathCouldown seconds, for example a trail piece.
/// </summary>
public class SelfDestroyer : MonoBehaviour
{
    public bool selfDestroy = true;
    public float pathCouldown = 1.5f;
    // Start is called before the first frame update
    void Start()
    {
        if (selfDestroy) {
            StartCoroutine(SelfDestruct());
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }





    IEnumerator SelfDestruct() {
        yield return new WaitForSeconds(pathCouldown);
        Destroy(gameObject);
    }

    
}
