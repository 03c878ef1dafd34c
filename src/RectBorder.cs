using UnityEngine;

/// <summary>
/// Applies one colour to the four border sprites once, at startup.
/// </summary>
public class RectBorder : MonoBehaviour
{

    public GameObject top;
    public GameObject bottom;
    public GameObject left;
    public GameObject right;
    public Color BordersColor;
    // Start is called before the first frame update
    void Start()
    {
        // Each border needs a SpriteRenderer, or this line throws.
        top.GetComponent<SpriteRenderer>().color = BordersColor;
        bottom.GetComponent<SpriteRenderer>().color = BordersColor;
        left.GetComponent<SpriteRenderer>().color = BordersColor;
        right.GetComponent<SpriteRenderer>().color = BordersColor;
    }

    // Update is called once per frame
    void Update()

    { 
        
    }
}
