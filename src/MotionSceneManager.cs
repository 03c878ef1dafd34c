/*
 * Runs the scene editor: clicking a dasher or booster selects it, switches the side panel to the
 * matching section, fills the position fields and keeps a pointer marker above the item every
 * frame. UI callbacks then act on the current selection (position, size, speed, colour, delete) or
 * on the single border found by the "BorderParent" tag (shape, size, colour, rotation).
 * selectedDasher and selectedBooster are exclusive: choosing one clears the other and destroys its
 * marker. The scene starts frozen at timeScale 0 until PlayPause is called.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class MotionSceneManager : MonoBehaviour {
    
    /// <summary>
    /// Set from UI buttons through DuplicationState by string name; it is only stored here.
    /// </summary>
    public enum DuplicateDasherState {None, OnBorder, OnOtherDashers}
    
    public Camera myCamera;
    /// <summary>
    /// The top-level menu; it is hidden whenever one of the three section/properties pairs is
    /// shown, and GoBack shows it again.
    /// </summary>
    public GameObject itemsSections;
    public GameObject BordersSection;
    public GameObject DashersSection;
    public GameObject BoostersSection;
    public GameObject BordersProperties;
    public GameObject DashersProperties;
    public GameObject BoostersProperties;
    
    [Header("Borders")]
    public GameObject OctagonBorder;
    public GameObject OctagonInHoleBorder;
    public GameObject RectangleBorder;
    public GameObject SquareBorder;
    public GameObject currentBorder;
    
    [Header("Dashers")]
    public GameObject ballFloat;
    public GameObject ballSloid;
    public GameObject ballPlank;
    public GameObject ballBounce;
    public GameObject squareFloat;
    public GameObject squareSloid;
    public GameObject squarePlank;
    public GameObject squareBounce;
    /// <summary>
    /// The dasher whose values the dasher controls edit; null when nothing is selected or a booster
    /// was picked last.
    /// </summary>
    public GameObject selectedDasher;
    public Collider2D colliderSD;
    /// <summary>
    /// Marker prefab used for both the dasher marker and the booster marker.
    /// </summary>
    public GameObject selectedDasherPointer;
    /// <summary>
    /// The live marker instance for selectedDasher, created on the first selection and moved on
    /// later ones rather than re-created.
    /// </summary>
    public GameObject highlightDasher;
    
    public BordersScript borderScr;
    public InputField borderRotation;
    public Button selectedBorderRotation;
    public Color highlightBtnColor;
    /// <summary>
    /// The duplicate-mode button currently tinted with highlightBtnColor, so the next HighlightBtn
    /// call can reset it to white.
    /// </summary>
    Button DuplicateBtnSelected;
    public Slider sizeBorder;
    public Text sizeBorderText;
    public Slider sizeDasher;
    public Text sizeDasherText;
    public Slider speedDasher;
    public Text speedDasherText;
    public InputField xPos;
    public InputField yPos;
    public InputField xPosBooster;
    public InputField yPosBooster;
    /// <summary>
    /// Only "right" and "left" are acted on by BorderRotation; any other value leaves the border's
    /// rotateDirection as it was.
    /// </summary>
    public string borderRotateDirection = "right";
    
    [Header("Boosters")]
    public GameObject selectedBooster;
    public GameObject highlightBooster;
    public GameObject selectedBoosterPointer;
    public Slider sizeBooster;
    public Text sizeBoosterText;

    public Toggle leavePlankToggle;
    public Toggle leaveDuplicateToggle;
    public InputField selfDestroySeconds;
    /// <summary>
    /// Set by selfDestroyInputChange; this class only writes it.
    /// </summary>
    public bool selfDestroy = false;
    public bool gamePaused = false;
    public Sprite playIMG;
    public Sprite pauseIMG;
    public Button playpause;
    
    
    public DuplicateDasherState DupliDasherState = DuplicateDasherState.None;
    
    // Start is called before the first frame update
    void Start()
    {
        // Freezes physics and time-based movement from the first frame, so items can be placed
        // before anything moves, and shows the play icon to match.
        Time.timeScale = 0;
        gamePaused = true;
        playpause.image.sprite = playIMG;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0)) {
            
            // A raycast with a zero direction only returns a collider that overlaps the clicked
            // world point, which makes it a point pick rather than a ray cast.
            RaycastHit2D clickInfo = Physics2D.Raycast(myCamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (clickInfo.collider != null) {
                if (clickInfo.collider.CompareTag("Dasher")) {
                    // Dropping the booster selection first keeps at most one item selected and at
                    // most one marker in the scene.
                    if (selectedBooster != null) {
                        selectedBooster = null;
                        Destroy(highlightBooster);
                        highlightBooster = null;
                    }

                    if (BordersSection.active) {
                        BordersSection.SetActive(false);
                        BordersProperties.SetActive(false);
                        DashersSection.SetActive(true);
                        DashersProperties.SetActive(true);
                    }
                    else if (BoostersSection.active) {
                        BoostersSection.SetActive(false);
                        BoostersProperties.SetActive(false);
                        DashersSection.SetActive(true);
                        DashersProperties.SetActive(true);
                    }
                    // Whatever panel was open before, the dashers section and properties end up
                    // shown and the top menu hidden.
                    itemsSections.SetActive(false);
                    DashersSection.SetActive(true);
                    DashersProperties.SetActive(true);
                    selectedDasher = clickInfo.collider.gameObject;
                    // Invariant culture writes a dot decimal separator, matching the invariant
                    // parsing in SetDasherPosX and SetDasherPosY.
                    yPos.text = selectedDasher.transform.position.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    xPos.text = selectedDasher.transform.position.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // The marker sits one localScale.y above the dasher's centre, so it clears
                    // larger dashers; z 5 is used on creation only.
                    if (highlightDasher == null) {
                        highlightDasher = Instantiate(selectedDasherPointer, new Vector3(selectedDasher.transform.position.x, selectedDasher.transform.position.y + selectedDasher.transform.localScale.y, 5), Quaternion.identity);
                    }
                    else {
                        highlightDasher.transform.position = new Vector3(selectedDasher.transform.position.x, selectedDasher.transform.position.y + selectedDasher.transform.localScale.y, selectedDasher.transform.position.z);
                    }
                }

                // Checked separately from the dasher branch; a collider carries one tag, so at
                // most one branch runs per click.
                if (clickInfo.collider.CompareTag("Booster")) {
                    if (selectedDasher != null) {
                        selectedDasher = null;
                        Destroy(highlightDasher);
                        highlightDasher = null;
                    }

                    if (BordersSection.active) {
                        BordersSection.SetActive(false);
                        BordersProperties.SetActive(false);
                        BoostersSection.SetActive(true);
                        BoostersProperties.SetActive(true);
                    }
                    else if (DashersSection.active) {
                        DashersSection.SetActive(false);
                        DashersProperties.SetActive(false);
                        BoostersSection.SetActive(true);
                        BoostersSection.SetActive(true);
                    }
                    itemsSections.SetActive(false);
                    BoostersSection.SetActive(true);
                    BoostersProperties.SetActive(true);
                    selectedBooster = clickInfo.transform.gameObject;
                    yPosBooster.text = selectedBooster.transform.position.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    xPosBooster.text = selectedBooster.transform.position.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    if (highlightBooster == null) {
                        // Booster marker offsets differ between creation and later moves; from the
                        // next frame the per-frame update below places it at localScale.y times 4
                        // above the booster.
                        highlightBooster = Instantiate(selectedDasherPointer, new Vector3(selectedBooster.transform.position.x, selectedBooster.transform.position.y + selectedBooster.transform.localScale.x, 5), Quaternion.identity);
                    }
                    else {
                        highlightBooster.transform.position = new Vector3(selectedBooster.transform.position.x, selectedBooster.transform.position.y + (selectedBooster.transform.localScale.y * 4), selectedBooster.transform.position.z);
                    }
                }
            }
        }

        // Keeps the marker following a dasher that moves on its own while time runs.
        if (highlightDasher != null && selectedDasher != null) {
            highlightDasher.transform.position = new Vector3(selectedDasher.transform.position.x, selectedDasher.transform.position.y + selectedDasher.transform.localScale.y, selectedDasher.transform.position.z);
        }

        // Same following for the booster marker; e.g. a booster y scale of 0.12 puts the marker
        // 0.48 above its centre.
        if (highlightBooster != null && selectedBooster != null) {
            highlightBooster.transform.position = new Vector3(selectedBooster.transform.position.x, selectedBooster.transform.position.y + (selectedBooster.transform.localScale.y) * 4, selectedBooster.transform.position.z);
        }
    }

    /// <summary>
    /// Flips between running (timeScale 1, pause icon shown) and frozen (timeScale 0, play icon
    /// shown), deciding only from gamePaused.
    /// </summary>
    public void PlayPause(bool gamePause) {
        gamePause = gamePaused;
        if (gamePaused) {
           Time.timeScale = 1;
           gamePaused = false;
           playpause.image.sprite = pauseIMG;
        } else {
           Time.timeScale = 0;
           gamePaused = true;
           playpause.image.sprite = playIMG;
        }
    }

    /// <summary>
    /// Menu entry points: each hides the top menu and opens one section with its properties panel.
    /// </summary>
    public void BordersButton() {
        itemsSections.SetActive(false);
        BordersSection.SetActive(true);
        BordersProperties.SetActive(true);
    }

    public void DashersButton() {
        itemsSections.SetActive(false);
        DashersSection.SetActive(true);
        DashersProperties.SetActive(true);
    }
    
    public void BoostersButton() {
        itemsSections.SetActive(false);
        BoostersSection.SetActive(true);
        BoostersProperties.SetActive(true);
    }

    /// <summary>
    /// Replaces the border tagged "BorderParent" with a fresh octagon at the origin, then looks the
    /// tag up again to refresh currentBorder; the other three shape buttons follow the same steps.
    /// </summary>
    public void OctagonBorderButon() {
        currentBorder = GameObject.FindGameObjectWithTag("BorderParent");
        Destroy(currentBorder);
        Instantiate(OctagonBorder, Vector3.zero, Quaternion.identity);
        currentBorder = GameObject.FindGameObjectWithTag("BorderParent");
    }
    
    public void OctagonInHoleBorderButon() {
        currentBorder = GameObject.FindGameObjectWithTag("BorderParent");
        Destroy(currentBorder);
        Instantiate(OctagonInHoleBorder, Vector3.zero, Quaternion.identity);
        currentBorder = GameObject.FindGameObjectWithTag("BorderParent");
    }
    
    public void SquareBorderButon() {
        currentBorder = GameObject.FindGameObjectWithTag("BorderParent");
        Destroy(currentBorder);
        Instantiate(SquareBorder, Vector3.zero, Quaternion.identity);
        currentBorder = GameObject.FindGameObjectWithTag("BorderParent");
    }
    
    public void RectangleBorderButon() {
        currentBorder = GameObject.FindGameObjectWithTag("BorderParent");
        Destroy(currentBorder);
        // The rectangle border alone is placed 0.5 above the origin.
        Instantiate(RectangleBorder, new Vector3(0, 0.5f, 0), Quaternion.identity);
        currentBorder = GameObject.FindGameObjectWithTag("BorderParent");
    }

    public void sizeBorderSlider() {
        // The slider value is doubled for both label and scale, e.g. 0.75 gives "1.5" and a
        // uniform scale of 1.5; a border tagged "BorderParent" must exist or the scale line fails.
        float newSliderValue = sizeBorder.value * 2;
        sizeBorderText.text = newSliderValue.ToString("0.0");
        currentBorder = GameObject.FindGameObjectWithTag("BorderParent");
        currentBorder.transform.localScale = new Vector3(1, 1, 1) * newSliderValue;
    }

    /// <summary>
    /// Copies the clicked button's colour into the border's BordersScript component.
    /// </summary>
    public void SetBorderColor(Button currentBtn) {
        currentBorder = GameObject.FindGameObjectWithTag("BorderParent");
        borderScr = currentBorder.GetComponent<BordersScript>();
        borderScr.BordersColor = currentBtn.image.color;
    }
    
    /// <summary>
    /// New dashers always appear at the origin and are not selected automatically.
    /// </summary>
    public void spawnDasher(GameObject Dasher) {
        Instantiate(Dasher, Vector3.zero, Quaternion.identity);
    }

    public void SetDasherColor(Button currentBtn) {
        if (selectedDasher != null) {
            selectedDasher.GetComponent<SpriteRenderer>().color = currentBtn.image.color;
        }
    }

    /// <summary>
    /// Applies the X field to the selected dasher; z is forced to 0 and the marker follows at one
    /// localScale.y above.
    /// </summary>
    public void SetDasherPosX() {
        if (selectedDasher != null) {
            float newX;
            // Empty text or a lone minus sign, both normal while typing, count as 0 rather than
            // reaching the parser.
            if (xPos.text == "" || xPos.text == "-") {
                newX = 0;
            }
            else {
                // Other text must be an invariant-culture number such as "1.5"; anything else
                // makes float.Parse throw.
                newX = float.Parse(xPos.text, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            selectedDasher.transform.position = new Vector3(newX, selectedDasher.transform.position.y, 0f);
            if (highlightDasher != null) {
                highlightDasher.transform.position = new Vector3(newX, selectedDasher.transform.position.y + selectedDasher.transform.localScale.y, 0);
            }

            // Toggling the collider off and on makes the 2D physics engine drop and re-create it,
            // so contacts are computed from the position that was just written directly.
            colliderSD = selectedDasher.GetComponent<Collider2D>();
            if (colliderSD != null) {
                colliderSD.enabled = false;
                colliderSD.enabled = true;
            }
        }
    }
    
    public void SetDasherPosY() {
        if (selectedDasher != null) {
            float newY;
            if (yPos.text == "" || yPos.text == "-") {
                newY = 0;
            }
            else {
                newY = float.Parse(yPos.text, System.Globalization.CultureInfo.InvariantCulture);
            }
            // Same input rules as SetDasherPosX, applied to y.
            selectedDasher.transform.position = new Vector3(selectedDasher.transform.position.x, newY, 0);
            if (highlightDasher != null) {
                highlightDasher.transform.position = new Vector3(selectedDasher.transform.position.x, newY + selectedDasher.transform.localScale.y, 0);
            }

            colliderSD = selectedDasher.GetComponent<Collider2D>();
            if (colliderSD != null) {
                colliderSD.enabled = false;
                colliderSD.enabled = true;
            }
        }
    }

    /// <summary>
    /// Slider value is doubled and applied on a 0.5 base, e.g. value 1 gives "2.0" and a scale of
    /// 1.
    /// </summary>
    public void sizeDasherSlider() {
        float newSliderValue = sizeDasher.value * 2;
        sizeDasherText.text = newSliderValue.ToString("0.0");
        if (selectedDasher != null) {
            selectedDasher.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f) * newSliderValue;
        }
    }
    
    /// <summary>
    /// Slider value times 5, e.g. 0.4 gives speed 2.0; the selected dasher must carry a PlayerSolid
    /// component.
    /// </summary>
    public void SetDasherSpeed() {
        float newSliderValue = speedDasher.value * 5;
        speedDasherText.text = newSliderValue.ToString("0.0");
        if (selectedDasher != null) {
            selectedDasher.GetComponent<PlayerSolid>().speed = newSliderValue;
        }
    }

    /// <summary>
    /// Keeps exactly one duplicate-mode button tinted: the previous one goes back to white before
    /// the new one is highlighted.
    /// </summary>
    public void HighlightBtn(Button selectedBtn) {
        if (DuplicateBtnSelected != null) {
            DuplicateBtnSelected.image.color = Color.white;
        }
        selectedBtn.image.color = highlightBtnColor;
        DuplicateBtnSelected = selectedBtn;
    }
    
    /// <summary>
    /// Maps a button's string argument to the enum; an unknown string leaves DupliDasherState
    /// unchanged.
    /// </summary>
    public void DuplicationState(string dupliState) {
        switch (dupliState) {
            case "None":
                DupliDasherState = DuplicateDasherState.None;
                break;
            case "OnBorder":
                DupliDasherState = DuplicateDasherState.OnBorder;
                break;
            case "OnOtherDashers":
                DupliDasherState = DuplicateDasherState.OnOtherDashers;
                break;
        }
    }

    /// <summary>
    /// Closes the first open section in the order borders, dashers, boosters and shows the top
    /// menu; with none open nothing changes.
    /// </summary>
    public void GoBack() {
        if (BordersSection.active) {
            BordersSection.SetActive(false);
            BordersProperties.SetActive(false);
            itemsSections.SetActive(true);
        }
        else if (DashersSection.active) {
            DashersSection.SetActive(false);
            DashersProperties.SetActive(false);
            itemsSections.SetActive(true);
        }
        else if (BoostersSection.active) {
            BoostersSection.SetActive(false);
            BoostersProperties.SetActive(false);
            itemsSections.SetActive(true);
        }
    }

    /// <summary>
    /// Destroys both the dasher and its marker and clears both references, so Update stops moving
    /// the marker.
    /// </summary>
    public void deleteDasher() {
        if (selectedDasher != null) {
            Destroy(selectedDasher);
            selectedDasher = null;
            Destroy(highlightDasher);
            highlightDasher = null;
        }
    }

    #region BordersRotations
    
    /// <summary>
    /// Turns the rotation field into a z-axis vector on the border: "right" negates it, e.g. "30"
    /// gives (0, 0, -30), and "left" keeps (0, 0, 30).
    /// </summary>
    public void BorderRotation() {
        currentBorder = GameObject.FindGameObjectWithTag("BorderParent");
        borderScr = currentBorder.GetComponent<BordersScript>();
        // Empty, half-typed (such as "-") or unreadable text in the rotation field counts as 0.
        int.TryParse(borderRotation.text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int inputValue);
        
        if (borderRotateDirection == "right") {
            borderScr.rotateDirection = new Vector3(0, 0, -inputValue);
            
        }
        else if (borderRotateDirection == "left") {
            borderScr.rotateDirection = new Vector3(0, 0, inputValue);
        }
       
    }
    /// <summary>
    /// Tints the chosen direction button, resets the previous one to white, then re-applies the
    /// current rotation value in the new direction.
    /// </summary>
    public void leftRotateBorder(Button brt) {
        if (selectedBorderRotation != null) {
            selectedBorderRotation.image.color = Color.white;
        }

        brt.image.color = highlightBtnColor;
        selectedBorderRotation = brt;
        borderRotateDirection = "left";
        BorderRotation();
    }

    public void rightRotateBorder(Button brt) {
        if (selectedBorderRotation != null) {
            selectedBorderRotation.image.color = Color.white;
        }
        brt.image.color = highlightBtnColor;
        selectedBorderRotation = brt;
        borderRotateDirection = "right";
        BorderRotation();
    }
    #endregion
    
    /// <summary>
    /// Like spawnDasher, places the booster at the origin without selecting it.
    /// </summary>
    public void spawnBooster(GameObject booster) {
        Instantiate(booster, Vector2.zero, Quaternion.identity);
    }

    public void SetBoosterPosX() {
        if (selectedBooster != null) {
            float newX;
            if (xPosBooster.text == "" || xPosBooster.text == "-") {
                newX = 0;
            }
            else {
                newX = float.Parse(xPosBooster.text, System.Globalization.CultureInfo.InvariantCulture);
            }
            // Booster moves keep the booster's own z, and the marker follows at localScale.y times
            // 4 above it; empty or "-" counts as 0.
            selectedBooster.transform.position = new Vector3(newX, selectedBooster.transform.position.y, selectedBooster.transform.position.z);
            if (highlightBooster != null) {
                highlightBooster.transform.position = new Vector3(newX, selectedBooster.transform.position.y + (selectedBooster.transform.localScale.y * 4), selectedBooster.transform.position.z);
            }

            colliderSD = selectedBooster.GetComponent<Collider2D>();
            if (colliderSD != null) {
                colliderSD.enabled = false;
                colliderSD.enabled = true;
            }
        }
    }
    
    public void SetBoosterPosY() {
        if (selectedBooster != null) {
            float newY;
            if (yPosBooster.text == "" || yPosBooster.text == "-") {
                newY = 0;
            }
            else {
                newY = float.Parse(yPosBooster.text, System.Globalization.CultureInfo.InvariantCulture);
            }
            selectedBooster.transform.position = new Vector3(selectedBooster.transform.position.x, newY, selectedBooster.transform.position.z);
            if (highlightBooster != null) {
                highlightBooster.transform.position = new Vector3(selectedBooster.transform.position.x, newY + (selectedBooster.transform.localScale.y * 4), selectedBooster.transform.position.z);
            }

            colliderSD = selectedBooster.GetComponent<Collider2D>();
            if (colliderSD != null) {
                colliderSD.enabled = false;
                colliderSD.enabled = true;
            }
        }
    }

    /// <summary>
    /// Doubled slider value on a non-uniform base, e.g. value 0.5 gives factor 1 and scale (0.2,
    /// 0.12, 0.12).
    /// </summary>
    public void sizeBoosterSlider() {
        float newSliderValue = sizeBooster.value * 2;
        sizeBoosterText.text = newSliderValue.ToString("0.0");
        if (selectedBooster != null) {
            selectedBooster.transform.localScale = new Vector3(0.2f, 0.12f, 0.12f) * newSliderValue;
        }
    }
    
    /// <summary>
    /// Mirrors deleteDasher for the booster and its marker.
    /// </summary>
    public void deleteBooster() {
        if (selectedBooster != null) {
            Destroy(selectedBooster);
            selectedBooster = null;
            Destroy(highlightBooster);
            highlightBooster = null;
        }
    }

    /// <summary>
    /// Only the exact text "0" turns self-destroy off; empty text, "00" or "5" all turn it on.
    /// </summary>
    public void selfDestroyInputChange() {
        if (selfDestroySeconds.text == "0") {
            selfDestroy = false;
        }
        else {
            selfDestroy = true;
        }
    }

    public void leavePlankToggleChange() {
        
    }
}
