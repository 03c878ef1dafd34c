/*
 * Drives MotionScene through the same manager methods its buttons, sliders, input fields and
 * clicks call, then checks the resulting world. Every test gets a cleared world with the scene
 * already loaded from the base constructor. Time only advances through EngineHost frames, and the
 * physics checks call PlayPause(true) first because the scene opens with timeScale 0. The numbers
 * in the assertions carry the manager's conversions: slider values become scales and speeds, and
 * selection pointers sit a fixed height above their target.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What a user does in MotionScene, through the manager's buttons, sliders, fields and clicks.</summary>
public class MotionSceneTests : MotionSceneTest {
    [Fact]
    public void OpensPausedAndPlayPauseRunsAndStopsTime() {
        // The scene opens paused: timeScale 0 with the play sprite, and PlayPause switches the
        // scale and the sprite together.
        Assert.Equal(0, Time.timeScale);
        Assert.Same(manager.playIMG, manager.playpause.image.sprite);
        manager.PlayPause(true);
        Assert.Equal(1, Time.timeScale);
        Assert.Same(manager.pauseIMG, manager.playpause.image.sprite);
        manager.PlayPause(false);
        Assert.Equal(0, Time.timeScale);
        Assert.Same(manager.playIMG, manager.playpause.image.sprite);
    }

    [Fact]
    public void EachSideButtonShowsItsSectionAndGoBackShowsTheItemList() {
        // Each tuple pairs a side-button action with the section and properties panels it reveals;
        // GoBack must hide both and bring back the item list.
        var panels = new (Action open, GameObject section, GameObject properties)[] {
            (manager.BordersButton, manager.BordersSection, manager.BordersProperties),
            (manager.DashersButton, manager.DashersSection, manager.DashersProperties),
            (manager.BoostersButton, manager.BoostersSection, manager.BoostersProperties),
        };
        foreach (var (open, section, properties) in panels) {
            open();
            Assert.False(manager.itemsSections.active);
            Assert.True(section.active && properties.active);
            manager.GoBack();
            Assert.True(manager.itemsSections.active);
            Assert.False(section.active || properties.active);
        }
        // Pressing a second side button hides the first section; the assertions record that after
        // GoBack in this sequence the Boosters section is still shown.
        manager.DashersButton();
        manager.BoostersButton();
        manager.GoBack();
        Assert.False(manager.DashersSection.active);
        Assert.True(manager.BoostersSection.active);
    }

    [Fact]
    public void EachBorderButtonReplacesTheBorder() {
        // Each border button must leave exactly one BorderParent named after its shape; only
        // Rectangle sits at y 0.5, the others at y 0.
        var buttons = new (Action press, string border)[] {
            (manager.SquareBorderButon, "Square"), (manager.OctagonInHoleBorderButon, "OctagonInHole"),
            (manager.RectangleBorderButon, "Rectangle"), (manager.OctagonBorderButon, "Octagon"),
        };
        foreach (var (press, border) in buttons) {
            press();
            // A frame runs between pressing and counting so the replacement has taken effect
            // before Single checks for exactly one border.
            EngineHost.RunFrames();
            GameObject current = Assert.Single(GameObject.FindGameObjectsWithTag("BorderParent"));
            Assert.Equal(border, current.name);
            Assert.Equal(border == "Rectangle" ? 0.5f : 0, current.transform.position.y);
        }
    }

    [Fact]
    public void BorderSliderScalesTheBorderByTwiceItsValue() {
        // Slider value 0.75 gives a uniform scale of 0.75 × 2 = 1.5 on every axis, and the label
        // shows 1.5 with one decimal, formatted in the current culture like the expected string.
        manager.sizeBorder.value = 0.75f;
        manager.sizeBorderSlider();
        Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), GameObject.FindGameObjectWithTag("BorderParent").transform.localScale);
        Assert.Equal(1.5f.ToString("0.0"), manager.sizeBorderText.text);
    }

    [Fact]
    public void BorderColourPaintsEverySideOfEachFrame() {
        Button red = ColourButton(new Color(1, 0, 0));
        // Side counts per shape are Octagon 8, OctagonInHole 9 and Square 4; the count covers
        // every Border-tagged object, so each side of the current frame must carry the button's
        // image colour.
        foreach (var (press, sides) in new (Action, int)[] { (manager.OctagonBorderButon, 8), (manager.OctagonInHoleBorderButon, 9), (manager.SquareBorderButon, 4) }) {
            press();
            EngineHost.RunFrames();
            manager.SetBorderColor(red);
            EngineHost.RunFrames();
            Assert.Equal(sides, GameObject.FindGameObjectsWithTag("Border").Count(side => side.GetComponent<SpriteRenderer>().color.Equals(red.image.color)));
        }
    }

    [Fact]
    public void BorderTurnsItsDegreesEachSecondOnlyWhileTimeRuns() {
        Transform border = GameObject.FindGameObjectWithTag("BorderParent").transform;
        // The field holds degrees per second: while paused one second of frames leaves z at 0,
        // then one running second at 90 gives the expected −90, so right rotation turns clockwise.
        manager.borderRotation.text = "90";
        manager.rightRotateBorder(ColourButton(Color.white));
        Run(1);
        Assert.Equal(0, border.eulerAngles.z);
        manager.PlayPause(true);
        Run(1);
        Assert.Equal(-90, border.eulerAngles.z, 2);
        // Left rotation is checked through the stored rotateDirection (0, 0, 90) on the
        // BordersScript; the button passed in is only a plain white one.
        manager.leftRotateBorder(ColourButton(Color.white));
        Assert.Equal(new Vector3(0, 0, 90), border.GetComponent<BordersScript>().rotateDirection);
    }

    [Fact]
    public void SpawnedDashersMoveSolidByVelocityAndFloatByTranslationLeavingATrail() {
        // The solid dasher spawns at the origin and rises to y 2 in one running second, while the
        // float one launched right reaches x 2 with zero Rigidbody velocity, so it moves by
        // translation rather than physics.
        GameObject solid = Spawn(manager.squareSloid);
        Assert.Equal(Vector3.zero, solid.transform.position);
        var floatScript = manager.squareFloat.GetComponent<PlayerSolid>();
        // Direction and trail are set on the prefab's PlayerSolid before spawning, so the new
        // instance starts with them.
        floatScript.launchDirection = LaunchDirectione.right;
        floatScript.leavePath = true;
        GameObject floating = Spawn(manager.squareFloat);
        manager.PlayPause(true);
        Run(1);
        Assert.Equal(2, solid.transform.position.y, 2);
        Assert.Equal(2, floating.transform.position.x, 2);
        Assert.Equal(Vector2.zero, floating.GetComponent<Rigidbody2D>().velocity);
        Assert.NotNull(GameObject.Find("Path"));
    }

    [Fact]
    public void EachLaunchDirectionSetsTheVelocity() {
        var prefab = manager.squareSloid.GetComponent<PlayerSolid>();
        // For personalized, the expected (1.2, 1.6) is (3, 4) divided by its length 5 and
        // multiplied by the speed 2.
        prefab.persoDirection = new Vector3(3, 4, 0);
        // Diagonals split speed 2 equally between the axes: 2 / √2 ≈ 1.414 each, so every expected
        // vector has length 2.
        float diagonal = 2 / MathF.Sqrt(2);
        var velocities = new Dictionary<LaunchDirectione, Vector2> {
            [LaunchDirectione.up] = new Vector2(0, 2), [LaunchDirectione.left] = new Vector2(-2, 0),
            [LaunchDirectione.right] = new Vector2(2, 0), [LaunchDirectione.bottom] = new Vector2(0, -2),
            [LaunchDirectione.upLeft] = new Vector2(-diagonal, diagonal), [LaunchDirectione.upRight] = new Vector2(diagonal, diagonal),
            [LaunchDirectione.bottomLeft] = new Vector2(-diagonal, -diagonal), [LaunchDirectione.bottomRight] = new Vector2(diagonal, -diagonal),
            [LaunchDirectione.personalized] = new Vector2(1.2f, 1.6f),
        };
        foreach (var (direction, expected) in velocities) {
            prefab.launchDirection = direction;
            Vector2 velocity = Spawn(manager.squareSloid).GetComponent<Rigidbody2D>().velocity;
            Assert.Equal(expected.x, velocity.x, 3);
            Assert.Equal(expected.y, velocity.y, 3);
        }
        // A random direction cannot match a fixed vector, so only its length, the speed 2, is
        // checked to three places.
        prefab.launchDirection = LaunchDirectione.random;
        Vector2 random = Spawn(manager.squareSloid).GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(2, MathF.Sqrt(random.x * random.x + random.y * random.y), 3);
    }

    [Fact]
    public void ColourModesEaseKeepOrRandomiseTheColour() {
        var prefab = manager.squareSloid.GetComponent<PlayerSolid>();
        // The first spawn uses the prefab's default colour mode; after one running second it has
        // eased toward red (r 1, g and b below 0.5), constant stays white and random differs from
        // white.
        GameObject gradient = Spawn(manager.squareSloid);
        prefab.colorVarient = colorSwitcher.constant;
        GameObject constant = Spawn(manager.squareSloid);
        prefab.colorVarient = colorSwitcher.random;
        GameObject random = Spawn(manager.squareSloid);
        manager.PlayPause(true);
        Run(1);
        Color eased = gradient.GetComponent<SpriteRenderer>().color;
        Assert.True(eased.r == 1 && eased.g < 0.5f && eased.b < 0.5f);
        Assert.Equal(Color.white, constant.GetComponent<SpriteRenderer>().color);
        Assert.NotEqual(Color.white, random.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void ClickingADasherSelectsItAndThePointerFollowsIt() {
        // German culture writes decimals with a comma; the expected "1.5" and "-0.25" show the
        // position fields are written with a point regardless, and finally restores the culture
        // for later tests.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try {
            GameObject dasher = Spawn(manager.squareSloid);
            dasher.transform.position = new Vector3(1.5f, -0.25f, 0);
            // Borders is opened first so the click must switch to the Dashers panels and hide both
            // the Borders section and the item list.
            manager.BordersButton();
            Click(dasher.transform.position);
            Assert.Same(dasher, manager.selectedDasher);
            Assert.True(manager.DashersSection.active && manager.DashersProperties.active);
            Assert.False(manager.BordersSection.active || manager.itemsSections.active);
            Assert.Equal(("1.5", "-0.25"), (manager.xPos.text, manager.yPos.text));
            manager.PlayPause(true);
            Run(0.5f);
            // After half a running second the pointer sits 0.5 above the dasher's current
            // position, so it follows the dasher instead of staying where it was clicked.
            Assert.Equal(dasher.transform.position + new Vector3(0, 0.5f, 0), manager.highlightDasher.transform.position);
        } finally {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void SelectingOneKindClearsTheOtherAndEmptySpaceKeepsTheSelection() {
        GameObject dasher = Spawn(manager.squareSloid);
        GameObject booster = SpawnBooster();
        booster.transform.position = new Vector3(1, 1, 0);
        // Clicking the dasher at the origin, then the booster at (1, 1), swaps the selection: the
        // dasher is cleared, its pointer destroyed and the Dashers panel hidden.
        Click(Vector3.zero);
        GameObject dasherPointer = manager.highlightDasher;
        Click(new Vector3(1, 1, 0));
        Assert.True(manager.selectedDasher == null && dasherPointer == null);
        Assert.Same(booster, manager.selectedBooster);
        Assert.False(manager.DashersSection.active);
        // The assertions record that this click at the origin clears the booster and its pointer,
        // and that a later click at (0, 1.5) selects the dasher again.
        Click(Vector3.zero);
        Assert.True(manager.selectedBooster == null && manager.highlightBooster == null);
        Click(new Vector3(0, 1.5f, 0));
        Assert.Same(dasher, manager.selectedDasher);
    }

    [Fact]
    public void EditingTheSelectedDasher() {
        GameObject dasher = Spawn(manager.squareSloid);
        Click(Vector3.zero);
        Button red = ColourButton(new Color(1, 0, 0));
        manager.SetDasherColor(red);
        Assert.Equal(red.image.color, dasher.GetComponent<SpriteRenderer>().color);
        // Z is set to 3 so the checks show that setting X and Y also puts z back to 0; the pointer
        // lands 0.5 above the new position, at (1.5, −1.5).
        dasher.transform.position = new Vector3(0, 0, 3);
        manager.xPos.text = "1.5";
        manager.SetDasherPosX();
        manager.yPos.text = "-2";
        manager.SetDasherPosY();
        Assert.Equal(new Vector3(1.5f, -2, 0), dasher.transform.position);
        Assert.Equal(new Vector3(1.5f, -1.5f, 0), manager.highlightDasher.transform.position);
        // Size slider 1 gives scale 1 on every axis, and speed slider 0.6 gives speed 3, a factor
        // of 5.
        manager.sizeDasher.value = 1;
        manager.sizeDasherSlider();
        Assert.Equal(new Vector3(1, 1, 1), dasher.transform.localScale);
        manager.speedDasher.value = 0.6f;
        manager.SetDasherSpeed();
        Assert.Equal(3, dasher.GetComponent<PlayerSolid>().speed, 3);
        GameObject pointer = manager.highlightDasher;
        // A frame runs before the null checks so the destruction of the dasher and its pointer has
        // been carried out.
        manager.deleteDasher();
        EngineHost.RunFrames();
        Assert.True(dasher == null && pointer == null);
    }

    [Fact]
    public void EmptyOrMinusPositionTextCountsAsZero() {
        GameObject dasher = Spawn(manager.squareSloid);
        GameObject booster = SpawnBooster();
        booster.transform.position = new Vector3(1, 1, 0);
        Click(Vector3.zero);
        dasher.transform.position = new Vector3(1, -1, 0);
        // An empty X and a lone minus sign in Y both count as 0, moving the dasher from (1, −1) to
        // the origin; the booster fields are tested with the two texts swapped.
        manager.xPos.text = "";
        manager.SetDasherPosX();
        manager.yPos.text = "-";
        manager.SetDasherPosY();
        Assert.Equal(Vector3.zero, dasher.transform.position);
        Click(booster.transform.position);
        manager.xPosBooster.text = "-";
        manager.SetBoosterPosX();
        manager.yPosBooster.text = "";
        manager.SetBoosterPosY();
        Assert.Equal(Vector3.zero, booster.transform.position);
    }

    [Fact]
    public void EditsWithoutASelectionChangeNothing() {
        // Nothing is selected, so every edit and delete below must be ignored; the expected values
        // are the spawn defaults: origin, dasher scale 0.5 and speed 2, booster scale (0.2, 0.12,
        // 0.12), colour white.
        GameObject dasher = Spawn(manager.squareSloid);
        GameObject booster = SpawnBooster();
        manager.xPos.text = manager.yPos.text = manager.xPosBooster.text = manager.yPosBooster.text = "1";
        manager.sizeDasher.value = manager.speedDasher.value = manager.sizeBooster.value = 1;
        manager.SetDasherColor(ColourButton(new Color(1, 0, 0)));
        manager.SetDasherPosX();
        manager.SetDasherPosY();
        manager.sizeDasherSlider();
        manager.SetDasherSpeed();
        manager.deleteDasher();
        manager.SetBoosterPosX();
        manager.SetBoosterPosY();
        manager.sizeBoosterSlider();
        manager.deleteBooster();
        EngineHost.RunFrames();
        Assert.True(dasher != null && booster != null);
        Assert.Equal((Vector3.zero, Vector3.zero), (dasher.transform.position, booster.transform.position));
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), dasher.transform.localScale);
        Assert.Equal(new Vector3(0.2f, 0.12f, 0.12f), booster.transform.localScale);
        Assert.Equal(2, dasher.GetComponent<PlayerSolid>().speed);
        Assert.Equal(Color.white, dasher.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void HighlightBtnKeepsOneDuplicationButtonHighlighted() {
        // Highlighting a second button returns the first to white and gives the new one
        // highlightBtnColor, so only one stays marked.
        Button none = ColourButton(Color.white);
        Button onBorder = ColourButton(Color.white);
        manager.HighlightBtn(none);
        manager.HighlightBtn(onBorder);
        Assert.Equal(Color.white, none.image.color);
        Assert.Equal(manager.highlightBtnColor, onBorder.image.color);
    }

    [Fact]
    public void DuplicationModeDecidesWhichHitsCopyADasherOrABall() {
        // A square dasher and a ball are each hit by four tags under each of the three modes.
        GameObject[] hitters = { Spawn(manager.squareSloid), Spawn(manager.ballBounce) };
        foreach (string state in new[] { "None", "OnBorder", "OnOtherDashers" }) {
            manager.DuplicationState(state);
            foreach (GameObject hitter in hitters) {
                foreach (string tag in new[] { "Border", "Dasher", "RedDasher", "BlueDasher" }) {
                    var other = new GameObject(tag) { tag = tag };
                    int before = GameObject.FindGameObjectsWithTag("Dasher").Length;
                    hitter.SendMessage("OnCollisionEnter2D", new Collision2D(other, new Vector2(0, 1)));
                    // Expected rule: OnBorder copies only on Border hits, OnOtherDashers on every
                    // tag but Border, None never; each copying hit adds exactly one Dasher-tagged
                    // object.
                    bool copies = state == "OnBorder" ? tag == "Border" : state == "OnOtherDashers" && tag != "Border";
                    Assert.Equal(before + (copies ? 1 : 0), GameObject.FindGameObjectsWithTag("Dasher").Length);
                }
            }
        }
        // An unknown state name leaves the mode at OnOtherDashers, the last value set.
        manager.DuplicationState("Sideways");
        Assert.Equal(MotionSceneManager.DuplicateDasherState.OnOtherDashers, manager.DupliDasherState);
    }

    [Fact]
    public void SelfDestroyRemovesADasherAfterItsSecondsLeavingAPlankAndACopy() {
        // With one second and both toggles on, the dasher survives 0.9 s, is gone by 1.1 s, and
        // leaves a Plank and exactly one Dasher copy whose y lies between 0 and 0.2.
        manager.selfDestroySeconds.text = "1";
        manager.selfDestroyInputChange();
        manager.leavePlankToggle.isOn = true;
        manager.leaveDuplicateToggle.isOn = true;
        GameObject dasher = Spawn(manager.squareSloid);
        manager.PlayPause(true);
        Run(0.9f);
        Assert.True(dasher != null);
        Run(0.2f);
        Assert.True(dasher == null);
        Assert.NotNull(GameObject.Find("Plank"));
        GameObject copy = Assert.Single(GameObject.FindGameObjectsWithTag("Dasher"));
        Assert.InRange(copy.transform.position.y, 0, 0.2f);
    }

    [Fact]
    public void OnlyZeroTurnsSelfDestroyOffAndDashersAliveBeforeStartTheirOwnTimer() {
        GameObject dasher = Spawn(manager.squareSloid);
        manager.PlayPause(true);
        // Only "0" turns self-destroy off; "1" and an empty field both leave it on.
        foreach (var (text, on) in new[] { ("1", true), ("0", false), ("", true) }) {
            manager.selfDestroySeconds.text = text;
            manager.selfDestroyInputChange();
            Assert.Equal(on, manager.selfDestroy);
        }
        // The field is set to 1.5 without calling selfDestroyInputChange, yet that spawn is gone
        // by 1.6 s while the one spawned with empty text survives, so each spawn takes its
        // lifetime from the field's text at that moment.
        GameObject spawnedWithEmptySeconds = Spawn(manager.squareSloid);
        manager.selfDestroySeconds.text = "1.5";
        GameObject spawnedWithDecimalSeconds = Spawn(manager.squareSloid);
        Run(1.6f);
        Assert.True(spawnedWithDecimalSeconds == null);
        Assert.True(spawnedWithEmptySeconds != null);
        // By 3.1 s the dasher alive before self-destroy was switched on and the empty-text spawn
        // are both gone, each on a timer of its own.
        Run(1.5f);
        Assert.True(dasher == null);
        Assert.True(spawnedWithEmptySeconds == null);
    }

    [Fact]
    public void BoostersAreSpawnedSelectedEditedAndDeleted() {
        // The booster spawns at the origin; selecting it fills both fields with "0" and puts its
        // pointer 0.12 × 4 = 0.48 above it.
        GameObject booster = SpawnBooster();
        Assert.Equal(Vector3.zero, booster.transform.position);
        Click(Vector3.zero);
        Assert.Same(booster, manager.selectedBooster);
        Assert.True(manager.BoostersSection.active && manager.BoostersProperties.active);
        Assert.False(manager.itemsSections.active);
        Assert.Equal(("0", "0"), (manager.xPosBooster.text, manager.yPosBooster.text));
        Assert.Equal(new Vector3(0, 0.12f * 4, 0), manager.highlightBooster.transform.position);
        manager.xPosBooster.text = "1";
        manager.SetBoosterPosX();
        manager.yPosBooster.text = "-0.5";
        manager.SetBoosterPosY();
        Assert.Equal(new Vector3(1, -0.5f, 0), booster.transform.position);
        Assert.Equal(new Vector3(1, -0.5f + 0.12f * 4, 0), manager.highlightBooster.transform.position);
        // Size slider 1 doubles the default booster scale from (0.2, 0.12, 0.12) to (0.4, 0.24,
        // 0.24).
        manager.sizeBooster.value = 1;
        manager.sizeBoosterSlider();
        Assert.Equal(new Vector3(0.4f, 0.24f, 0.24f), booster.transform.localScale);
        GameObject pointer = manager.highlightBooster;
        manager.deleteBooster();
        EngineHost.RunFrames();
        Assert.True(booster == null && pointer == null);
    }
}
