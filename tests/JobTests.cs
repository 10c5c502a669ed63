/*
 * Each test rebuilds the scene with Program.Build and feeds step strings to Program.Step. It then
 * checks three things: objects found by name in Engine.objects, GUI lines in Engine.gui, and
 * console text captured in printed. The helpers turn GUI lines into flags and numbers, so the
 * asserts depend on the game's exact label text, casing and rectangles. Expected values follow
 * from the running total of step times since the last Build.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job of the game, each through a new scene of the example, fed steps as the
/// start command's input would be.
/// </summary>
public class JobTests {

	/// <summary>
	/// xUnit makes a new JobTests for each test, so this writer holds only that test's sound, open
	/// and other console lines.
	/// </summary>
	readonly StringWriter printed = new StringWriter();

	public JobTests() {
		Console.SetOut(printed);
	}

	/// <summary>
	/// First throws when no object has the name. With duplicates such as several Explosion(Clone),
	/// it returns the earliest one.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

	/// <summary>
	/// Each string is one Program.Step call. Here it starts with a time and may add inputs such as
	/// E, MouseX=5 or click=.
	/// </summary>
	static void Run(params string[] steps) {
		foreach (string step in steps) Program.Step(step);
	}

	/// <summary>
	/// This is a prefix match and is case-sensitive, so "Box engine: Running" and "Box Engine: Off"
	/// must keep the game's own capitals.
	/// </summary>
	static bool Shows(string line) => Engine.gui.Any(l => l.StartsWith(line));

	/// <summary>
	/// Takes the first word after the prefix and strips a trailing M. For example, "Box Altitude =
	/// 0.5M" gives "0.5M", which becomes 0.5.
	/// </summary>
	static float Number(string start) => float.Parse(Engine.gui.First(l => l.StartsWith(start)).Substring(start.Length).Split(' ')[0].TrimEnd('M'));

	static void Near(Vector3 expected, Vector3 actual, float within) {
		Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + " but was " + actual);
	}

	[Fact]
	public void ControlsMenuHidesAndShowsOnH() {
		Program.Build(false);
		Run("0.1");
		Assert.True(Shows("Box Controls"));
		Assert.True(Shows("Label Hide this menu - H"));
		Run("0.1 H");
		Assert.False(Shows("Box Controls"));
		Run("0.1 H");
		Assert.True(Shows("Box Controls"));
	}

	[Fact]
	public void CameraKeysLeaveOneCameraEnabled() {
		Program.Build(false);
		Camera[] cams = { Find("ChaseCam").camera, Find("PilotCam").camera, Find("BottomCam").camera };
		// Each pair is a key and the index in cams of the only camera left enabled. Alpha3, for
		// example, expects false, false, true.
		foreach ((string key, int on) in new[] { ("Alpha2", 1), ("Alpha3", 2), ("Alpha1", 0) }) {
			Run("0.1 " + key);
			Assert.Equal(new[] { on == 0, on == 1, on == 2 }, cams.Select(c => c.enabled));
		}
		Transform target = Find("PilotTarget").transform;
		target.localPosition = new Vector3(10, 5, 20);
		// One step after the target moves, the pilot camera's forward must equal the unit vector
		// toward it.
		Run("0.1");
		Vector3 look = target.position - cams[1].transform.position;
		Near(look / look.magnitude, cams[1].transform.forward, 0.001f);
	}

	[Fact]
	public void ChaseCameraOrbitsZoomsAndKeepsItsLimits() {
		Program.Build(false);
		Transform cam = Find("ChaseCam").transform, heli = Find("Heli").transform;
		// Puts the camera's offset into camera space, where minus z is how far ahead the
		// helicopter lies. The offset (0, 2, -10) checked below gives 10.
		Func<float> distance = () => -(Quaternion.Inverse(cam.rotation) * (cam.position - heli.position)).z;
		Run("0.1 MouseX=5");
		Near(new Vector3(0, 125, 0), cam.eulerAngles, 0.01f);
		Near(heli.position + cam.rotation * new Vector3(0, 2, -10), cam.position, 0.001f);
		// Past -10 the pitch stops and the mouse zooms in instead: on the fifth frame here.
		Run("0.1 MouseY=1");
		// eulerAngles reports a pitch of -10 as 350, and the zoom has brought the distance from 10
		// to 8.
		Assert.Equal(350, cam.eulerAngles.x, 2);
		Assert.Equal(8, distance(), 3);
		Run("0.1 MouseY=-100");
		Assert.Equal(80, cam.eulerAngles.x, 2);
		// Scroll is clamped both ways: the distance stops at 2.5 going in and at 20 going out.
		Run("0.1 Scroll=100");
		Assert.Equal(2.5f, distance(), 3);
		Run("0.1 Scroll=-100");
		Assert.Equal(20, distance(), 3);
	}

	[Fact]
	public void LightFlashesAfterIntervalThenFlashTime() {
		Program.Build(false);
		GameObject flash = Find("FlashLight");
		// Every check also requires the lens flare to match the light.
		Func<bool> lit = () => {
			Assert.Equal(flash.light.enabled, flash.GetComponent<LensFlare>().enabled);
			return flash.light.enabled;
		};
		// By running total, the light is lit at 1, dark at 1.02 and 1.5, and lit again at 1.52.
		Run("1");
		Assert.True(lit());
		Run("0.02");
		Assert.False(lit());
		Run("0.48");
		Assert.False(lit());
		Run("0.02");
		Assert.True(lit());

		Program.Build(false);
		flash = Find("FlashLight");
		flash.GetComponent<lightFX_flash>().invert = true;
		// With invert set, the light is dark at a total of 1.6 and lit at 2.02.
		Run("1.02", "0.58");
		Assert.False(lit());
		Run("0.42");
		Assert.True(lit());
	}

	[Fact]
	public void EngineWarmsUpRunsAndCoolsDownOnTheGround() {
		Program.Build(false);
		Run("0.1 E");
		Assert.True(Shows("Box Engine: Warmup"));
		Run("2");
		Assert.True(Number("Box RPM: ") > 0);
		// Still on the ground at 2.1: RPM rises, but the altitude stays at 0.5M.
		Assert.True(Shows("Box Altitude = 0.5M"));
		Assert.True(Shows("DrawTexture hb_fg (15, 753, 20, -738)"));
		Run("28");
		Assert.True(Shows("Box engine: Running"));
		// By 30.1 the warmup is over at 1250 RPM. Q then starts a cooldown whose RPM lies between
		// 1 and 1249.
		Assert.Equal(1250, Number("Box RPM: "));
		Run("0.1 Q", "2");
		Assert.True(Shows("Box engine: Cooldown"));
		Assert.InRange(Number("Box RPM: "), 1, 1249);
		Run("28");
		Assert.True(Shows("Box Engine: Off"));

		// Q in the warmup ends the warmup, and E in the cooldown ends the cooldown.
		Program.Build(false);
		// Q at 5.1 cuts the warmup short, and the engine is still cooling at 31.1. E then restarts
		// the warmup.
		Run("0.1 E", "5", "0.1 Q", "26");
		Assert.True(Shows("Box engine: Cooldown"));
		Run("0.1 E", "26");
		Assert.True(Shows("Box Engine: Warmup"));
	}

	[Fact]
	public void AIHelicopterFliesItsPathAndLands() {
		Program.Build(false);
		GameObject ai = Find("AIHeli");
		// At totals of 4.04, 8.06 and 12.08 the helicopter reaches each point in turn, the last 10
		// above the landing point. It lands by 21.18.
		Run("4.04");
		Near(Find("MovePoint1").transform.position, ai.transform.position, 0.3f);
		Run("4.02");
		Near(Find("MovePoint2").transform.position, ai.transform.position, 0.3f);
		Assert.Equal(270, ai.transform.eulerAngles.y, 1);
		Run("4.02");
		Near(Find("LandPoint").transform.position + new Vector3(0, 10, 0), ai.transform.position, 0.3f);
		Run("9.1");
		Near(Find("LandPoint").transform.position, ai.transform.position, 0.01f);
		Run("30");
		// Thirty seconds after landing the pitch is 0, and the rotor no longer turns over the next
		// second.
		Assert.Equal(0, ai.audio.pitch);
		Quaternion rotor = Find("AIRotor").transform.rotation;
		Run("1");
		Assert.Equal(rotor, Find("AIRotor").transform.rotation);

		// A path that ends on a move point ends there.
		Program.Build(false);
		ai = Find("AIHeli");
		// With a two-point path the flight stops at MovePoint2, and no console line may contain
		// "exception".
		ai.GetComponent<AI_move>().pathPoints = new[] { Find("MovePoint1"), Find("MovePoint2") };
		Run("9", "1");
		Near(Find("MovePoint2").transform.position, ai.transform.position, 0.01f);
		Assert.DoesNotContain("exception", printed.ToString());
	}

	[Fact]
	public void TweenSamplesSlideTurnAndOpenTheLink() {
		Program.Build(false);
		Transform platform = Find("Platform").transform, pad = Find("Pad").transform;
		// The platform reaches 42 by 1.14 and the pad faces down at 1.44. The platform is back at
		// 40 by 2.14, and the pad faces forward at 2.44.
		Run("1.14");
		Near(new Vector3(42, 0.5f, -20), platform.position, 0.01f);
		Run("0.3");
		Near(Vector3.down, pad.forward, 0.01f);
		Run("0.7");
		Near(new Vector3(40, 0.5f, -20), platform.position, 0.01f);
		Run("0.3");
		Near(Vector3.forward, pad.forward, 0.01f);
		Run("0.1 click=http://itween.pixelplacement.com");
		Assert.Contains("open http://itween.pixelplacement.com", printed.ToString());
	}

	[Fact]
	public void FlightNeedsTheEngineAndFollowsTheControls() {
		Program.Build(false);
		Transform heli = Find("Heli").transform;
		// With the engine off, W, A and Z change neither position nor heading.
		Run("0.5 W A Z");
		Near(new Vector3(0, 0.5f, 0), heli.position, 0.001f);
		Near(Vector3.forward, heli.forward, 0.001f);
		Run("0.1 E", "31", "1 LeftShift");
		Assert.Equal(20, Number("Box Collective: "));
		Run("1");
		Assert.InRange(heli.position.y, 6, 7);
		Assert.Equal(heli.position.y, Number("Box Altitude = "), 1);
		// Q in flight leaves the engine running instead of starting the cooldown.
		Run("0.1 Q");
		Assert.True(Shows("Box engine: Running"));
		Run("1 Z");
		Assert.Equal(340, heli.eulerAngles.y, 1);
		Vector3 before = heli.position;
		Run("1 W");
		Assert.Equal(10, heli.eulerAngles.x, 1);
		// At heading 340, forward is about (-0.34, 0, 0.94), so W must raise z and lower x.
		Assert.True(heli.position.z > before.z + 1 && heli.position.x < before.x, "moved " + before + " to " + heli.position);
		// Rolled right, it drifts to its right and turns right.
		before = heli.position;
		float yaw = heli.eulerAngles.y;
		Run("1 D");
		Assert.Equal(350, heli.eulerAngles.z, 0);
		Assert.True((Quaternion.Inverse(heli.rotation) * (heli.position - before)).x > 0.1f);
		Assert.True(heli.eulerAngles.y > yaw);
		before = heli.position;
		// LeftControl takes the collective to -30, and the helicopter sinks more than 1 in the
		// next half second.
		Run("2.5 LeftControl", "0.5");
		Assert.Equal(-30, Number("Box Collective: "));
		Assert.True(heli.position.y < before.y - 1);
	}

	[Fact]
	public void HeliControlsSpoolsTheRotorAndLiftsAgainstGravity() {
		// This is the only build with true. Here the helicopter rests at 0.4 high, and half a
		// second of W pitches it to 15.
		Program.Build(true);
		GameObject heli = Find("Heli");
		Transform rotor = Find("Rotor").transform;
		Run("0.1 E", "5");
		Assert.InRange(heli.audio.pitch, 0.01f, 1);
		Assert.Equal(0.4f, heli.transform.position.y, 2);
		Quaternion turned = rotor.rotation;
		Run("0.1");
		Assert.NotEqual(turned, rotor.rotation);
		Run("1 LeftShift", "1");
		Assert.True(heli.transform.position.y > 1, "at " + heli.transform.position);
		Run("0.5 W");
		Assert.Equal(15, heli.transform.eulerAngles.x, 1);
		float pitch = heli.audio.pitch;
		Run("0.1 Q", "5");
		Assert.True(heli.audio.pitch < pitch);
		// The spool-up's longer pitch tween ended with Q.
		Run("35");
		Assert.Equal(0, heli.audio.pitch);
	}

	[Fact]
	public void BoundaryPutsTheHelicopterBackAtItsStart() {
		Program.Build(false);
		Transform heli = Find("Heli").transform;
		Find("Boundary").transform.position = new Vector3(0, 50, 30);
		Run("0.1 E", "31", "1 LeftShift", "1 W");
		Vector3 last;
		// Steps in 0.02 frames until z drops by more than 1 in one frame, which is the jump back,
		// or until Time.time reaches 60.
		do {
			last = heli.position;
			Run("0.02");
		} while (heli.position.z > last.z - 1 && Time.time < 60);
		Assert.True(last.z > 25, "turned back at " + last);
		Near(new Vector3(0, 0.5f, 0), heli.position, 1);
		Near(Vector3.forward, heli.forward, 0.001f);
		Assert.Contains("sound teleport from Boundary", printed.ToString());
	}

	/// <summary>
	/// Reads the second word of the line drawn at that rectangle, so a line such as "Label 26 (774,
	/// 70, 200, 20)" gives 26.
	/// </summary>
	static float Ammo() => float.Parse(Engine.gui.First(l => l.EndsWith("(774, 70, 200, 20)")).Split(' ')[1]);

	/// <summary>
	/// Counts occurrences by the length lost in removing them: three copies of a 5-character part
	/// shorten the text by 15, giving 3.
	/// </summary>
	static int Count(string text, string part) => (text.Length - text.Replace(part, "").Length) / part.Length;

	[Fact]
	public void WeaponsCycleAndFireAtTheirRates() {
		Program.Build(false);
		Run("1 Mouse0");
		Assert.True(Shows("Label Hydra Missiles"));
		Assert.InRange(Ammo(), 25, 27);
		// Each Hydra shot prints one sound line, so shots fired equal 32 minus the ammo left.
		Assert.Equal(32 - Ammo(), Count(printed.ToString(), "sound hydra from Hydra(Clone)"));

		Run("0.1 F");
		Assert.True(Shows("Label HellFire Missiles"));
		Assert.Equal(8, Ammo());
		Run("2.1 Mouse0");
		Assert.Equal(6, Ammo());
		string shots = printed.ToString();
		// The left missile's sound must come first. The range starting at 0 also requires that it
		// was printed at all.
		Assert.InRange(shots.IndexOf("sound hellfire from HellfireL4"), 0, shots.IndexOf("sound hellfire from HellfireR4"));
		Assert.Null(Find("HellfireR4").transform.parent);
		Assert.NotNull(Find("HellfireR4").rigidbody);

		Run("0.1 F");
		Assert.True(Shows("Label M230 Cannon"));
		Assert.Equal(1200, Ammo());
		Run("1 Mouse0");
		Assert.InRange(Ammo(), 1190, 1192);
		Assert.Equal(1200 - Ammo(), Count(printed.ToString(), "sound m230 from CannonFirePoint"));
		Assert.True(Find("CannonFirePoint").GetComponent<ParticleEmitter>().emit);
		Run("0.1 F");
		Assert.True(Shows("Label Hydra Missiles"));
	}

	[Fact]
	public void TabCyclesTheTargetsInRange() {
		Program.Build(false);
		Run("0.1 Tab");
		// The first Tab picks the tank at 63.2M, and the second picks the truck.
		Assert.True(Shows("Label Tank "));
		Assert.True(Shows("Label 63.2M "));
		Assert.True(Shows("DrawTexture targetBox"));
		Run("0.1 Tab");
		Assert.True(Shows("Label Truck "));
		// The bunker is out of range.
		Run("0.1 Tab");
		Assert.True(Shows("Label Tank "));
		// Off screen while the chase camera is off.
		Run("0.1 Alpha3");
		Assert.False(Shows("DrawTexture targetBox"));
		Run("0.1 Alpha1");
		Assert.True(Shows("Label Tank "));
		Run("0.1 Tab R");
		Assert.False(Shows("DrawTexture targetBox"));
		Run("0.1 Tab");
		Assert.True(Shows("Label Tank "));
		// Once moved 3000 away, the tank stops being the target within one 0.02 frame.
		Find("Tank").transform.position = new Vector3(-20, 1, 3000);
		Run("0.02");
		Assert.Null(Find("Targeting").GetComponent<EnemyTarget>().GetTarget());
	}

	[Fact]
	public void HellfireFliesStraightThenHomesOnItsTarget() {
		Program.Build(false);
		Run("0.1 Tab", "0.1 F", "0.02 Mouse0");
		Transform missile = Find("HellfireL4").transform;
		// For half a second the missile flies straight at x -2. By 0.1 later it has turned toward
		// the tank, and 2 after that it is gone.
		Run("0.48");
		Assert.Equal(-2, missile.position.x, 2);
		Near(Vector3.forward, missile.forward, 0.001f);
		Run("0.1");
		Assert.True(missile.forward.x < -0.01f);
		Run("2");
		Assert.DoesNotContain(missile.gameObject, Engine.objects);
		Near(Find("Tank").transform.position, Find("Explosion(Clone)").transform.position, 4);

		// With no target it flies straight on at 30 a second.
		Program.Build(false);
		Run("0.1 F", "0.02 Mouse0", "1");
		missile = Find("HellfireL4").transform;
		Near(Vector3.forward, missile.forward, 0.001f);
		Assert.InRange(missile.position.z, 28, 29.5f);
	}

	[Fact]
	public void RoundExplodesWhereItTouches() {
		Program.Build(false);
		// Two F presses reach the cannon. A second after firing, the round is gone and its
		// explosion sits at height 0.1.
		Run("0.1 F", "0.1 F", "0.02 Mouse0");
		GameObject round = Find("CannonRound(Clone)");
		Run("1");
		Assert.DoesNotContain(round, Engine.objects);
		GameObject explosion = Find("Explosion(Clone)");
		Assert.Equal(0.1f, explosion.transform.position.y, 3);
		Assert.True(explosion.audio.loop);
		Assert.Equal("explosion", explosion.audio.clip.name);
		Assert.Equal((150, 500), (explosion.audio.minDistance, explosion.audio.maxDistance));
		ParticleEmitter particle = explosion.GetComponent<ParticleEmitter>();
		Assert.Equal((5, 6), (particle.minSize, particle.maxSize));
		Assert.Contains("sound explosion from Explosion(Clone) (loop)", printed.ToString());
	}
}
