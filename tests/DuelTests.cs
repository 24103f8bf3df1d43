/*
 * Plays the duel scene through Play and reads each ship's status line from the described screen.
 * One step feeds a touch through Host directly. Other tests call ship methods and the
 * floating-text pool directly and step time with waits. Ship picks the single ShipPrototype whose
 * isAi flag matches.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The duel scene, and the floating texts, FPS label and billboards.
/// </summary>
public class DuelTests
{
    private static ShipPrototype Ship(bool isAi)
    {
        return Object.FindObjectsOfType<ShipPrototype>().Single(ship => ship.isAi == isAi);
    }

    [Fact]
    public void WeaponsSpendEnergyAndTheAiTakesItsTurnAndPassesBack()
    {
        var screen = Play.Scene("duel");
        // HP is armor plus shield: 100 + 50 = 150 here, and 100 + 20 = 120 for the enemy below.
        Assert.Contains("text Player params: \"Player | (HP) 150  | (A) 100 (S)50 | {E} 3 (+3) | {Heat} 0 (-2)\" (white)", screen);

        Play.Do("click 220 120", "touch 310 120");
        screen = Play.Do("click 400 120");
        Assert.Contains("text Enemy params: \"Enemy | (HP) 120  | (A) 100 (S)20 | {E} 10 (+3) | {Heat} 0 (-2)\"", screen);
        Assert.Contains("text TextEffect(Clone): \"No energy!\" (yellow)", Play.Do("click 220 120"));
        Assert.Equal(20, Ship(true).shield);

        screen = Play.Do("click 580 120");
        Assert.Contains("text Player params: \"Player | (HP) 150  | (A) 100 (S)50 | {E} 0 (+3) | {Heat} 0 (-2)\" (gray)", screen);
        Assert.Contains("text Enemy params: \"Enemy | (HP) 125  | (A) 100 (S)25 | {E} 3 (+3) | {Heat} 0 (-2)\" (white)", screen);

        // The AI's turn takes the player's shield from 50 to 25, so HP reads 125, and brings
        // energy back from 0 to 3.
        screen = Play.Do("wait 2.3");
        Assert.Contains("text Player params: \"Player | (HP) 125  | (A) 100 (S)25 | {E} 3 (+3) | {Heat} 0 (-2)\" (white)", screen);
        Assert.Contains("(gray)", screen);

        // The engine reports a touch as the mouse too, by default; the button still fires once.
        foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
        {
            // Each frame sets the mouse and a touch at the same point; energy then falls from 3
            // only to 2.
            Host.SetInput(new Vector3(220, 120), phase == TouchPhase.Began, phase == TouchPhase.Ended, touches: new[] { new Touch { position = new Vector2(220, 120), phase = phase } });
            Host.RunFrame();
        }
        Assert.Contains("Player | (HP) 125  | (A) 100 (S)25 | {E} 2 (+3)", Program.Describe());
    }

    [Fact]
    public void HitTakesProtectionThenShieldThenArmorAndDeathNeedsArmorBelowZero()
    {
        Play.Scene("duel");
        var ship = Ship(true);
        ship.laserProtection = 3;
        ship.shield = 5;
        // Protection 3 cuts the 10 to 7. The shield absorbs 5 and the other 2 take armor from 100
        // to 98.
        ship.Hit(WeaponType.Laser, 10);
        Assert.Equal(0, ship.shield);
        Assert.Equal(98, ship.armor);

        ship.shield = 20;
        ship.Hit(WeaponType.Kinetic, 10);
        Assert.Equal(10, ship.shield);
        Assert.Equal(98, ship.armor);

        var log = new StringWriter();
        var console = System.Console.Out;
        // Console output is captured for the death message and restored afterwards.
        System.Console.SetOut(log);
        try
        {
            // The shield takes 10 of the 108, and the other 98 bring armor to exactly 0, which is
            // not yet death.
            ship.Hit(WeaponType.Missile, 108);
            Assert.Equal(0, ship.armor);
            Assert.DoesNotContain("dead", log.ToString());
            ship.Hit(WeaponType.Missile, 1);
            Assert.Contains("Enemy ship is dead", log.ToString());
        }
        finally
        {
            System.Console.SetOut(console);
        }
    }

    [Fact]
    public void FloatingTextsRiseFadeOverTwoSecondsAndAreReused()
    {
        Play.Scene("duel");
        Play.Do("wait 2.1");
        TextEffects.Show(Vector3.zero, "Hi", Color.red);
        var text = Object.FindObjectsOfType<TextMesh>().Single();
        Play.Do("wait 0.9");
        // By 0.9 s the text has risen 0.4 to 0.5 and is still opaque. Alpha is near half at 1.5 s,
        // and the object is inactive at 2.1 s.
        Assert.InRange(text.transform.position.y, 0.4f, 0.5f);
        Assert.Equal(1, text.color.a);
        Play.Do("wait 0.6");
        Assert.InRange(text.color.a, 0.45f, 0.55f);
        Play.Do("wait 0.6");
        Assert.False(text.gameObject.activeSelf);

        TextEffects.Show(Vector3.zero, "Again", Color.red);
        // The same TextMesh returns with the new text, so finished texts are reused.
        Assert.Equal("Again", text.text);
        Assert.True(text.gameObject.activeSelf);
    }

    [Fact]
    public void FpsLabelCountsFramesAndBillboardsFaceTheCamera()
    {
        Play.Scene("duel");
        Assert.Contains("label \"62\"", Play.Do("wait 1.1"));

        MainCamera.mainCamera.transform.rotation = Quaternion.Euler(0, 0, 30);
        Play.Do("wait 0.1");
        var billboard = Object.FindObjectOfType<LookAtCamera>().transform.rotation;
        Assert.Equal(MainCamera.mainCamera.transform.rotation.ToString(), billboard.ToString());
    }
}
