/*
 * xUnit tests of the game's scripts on the scenes the example builds: each test calls Level for a
 * fresh play level, drives frames with held keys through Engine.Frame and delivers physics and
 * mouse messages straight by SendMessage, then checks velocities, positions, flags and level
 * loads. Objects from earlier tests go with the load in Level, but the scripts' static fields
 * remain, so Level resets the active player itself.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts share static state, as they do in Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, on the scenes the example builds, driven by Engine.Frame and SendMessage.
/// </summary>
public class GameTests {

	private static void Level(bool dialogOn) {
		// A load ended by the next frame removes every object not kept, which clears the previous
		// test's scene before the new build.
		Application.LoadLevel(0);
		Engine.Frame();
		ParallelMover.activePlayer = ParallelMover.ActivePlayer.PlayerA;
		Program.BuildScene(1);
		// This frame wakes and starts the new scripts before any test input.
		Engine.Frame();
		// Most tests switch the dialog off, since while it is on the arrows move nobody, as
		// LeftArrowNoArrowAndDialogRules shows.
		Find("Dialog").GetComponent<DialogSystem>().enabled = dialogOn;
	}

	private static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	private static Rigidbody2D Body(string name) {
		return Find(name).GetComponent<Rigidbody2D>();
	}

	private static ParallelMover Mover(string name) {
		return Find(name).GetComponent<ParallelMover>();
	}

	private static bool Marker(string name) {
		return Find(name).transform.GetChild(0).renderer.enabled;
	}

	private static void Trigger(string target, string message, string other) {
		Find(target).SendMessage(message, Find(other).GetComponent<Collider2D>());
	}

	private static void Contact(string target, string message, string other) {
		Find(target).SendMessage(message, new Collision2D(Find(other)));
	}

	[Fact]
	public void RightArrowDrivesOnlyTheActiveCharacter() {
		Level(false);
		List<bool> progress = new List<bool>();
		Mover("PlayerA").OnProgress += progress.Add;
		Engine.Frame(KeyCode.RightArrow);
		Assert.Equal(new Vector2(5f, 0f), Body("PlayerA").velocity);
		Assert.Equal(Vector2.zero, Body("PlayerB").velocity);
		Assert.Equal(new bool[] { true }, progress);
	}

	[Fact]
	public void LeftArrowNoArrowAndDialogRules() {
		Level(true);
		Engine.Frame(KeyCode.RightArrow);
		Assert.Equal(Vector2.zero, Body("PlayerA").velocity);

		Find("Dialog").GetComponent<DialogSystem>().enabled = false;
		List<bool> progress = new List<bool>();
		Mover("PlayerA").OnProgress += progress.Add;
		Engine.Frame(KeyCode.LeftArrow);
		Assert.Equal(new Vector2(-5f, 0f), Body("PlayerA").velocity);
		Assert.Equal(new bool[] { false }, progress);

		Body("PlayerB").velocity = new Vector2(3f, 1f);
		Engine.Frame();
		// With no arrow held both characters lose horizontal speed, the inactive one too, while
		// vertical speed stays: (3, 1) turns into (0, 1).
		Assert.Equal(Vector2.zero, Body("PlayerA").velocity);
		Assert.Equal(new Vector2(0f, 1f), Body("PlayerB").velocity);
	}

	[Fact]
	public void SpaceJumpsOnceUntilGroundedAgain() {
		Level(false);
		Engine.Frame(KeyCode.Space);
		Assert.Equal(new Vector2(0f, 6f), Body("PlayerA").velocity);
		Assert.False(Mover("PlayerA").grounded);
		// An empty frame first, as the stub counts Space as pressed only when it was not held the
		// frame before; not grounded, the player keeps 6 and does not reach 12.
		Engine.Frame();
		Engine.Frame(KeyCode.Space);
		Assert.Equal(new Vector2(0f, 6f), Body("PlayerA").velocity);
		Contact("PlayerA", "OnCollisionEnter2D", "Ground");
		Assert.True(Mover("PlayerA").grounded);
	}

	[Fact]
	public void PlayerBJumpsDownAndOnlyGroundOrPlatformGrounds() {
		Level(false);
		Engine.Frame(KeyCode.Tab);
		Engine.Frame(KeyCode.Space);
		Assert.Equal(new Vector2(0f, -6f), Body("PlayerB").velocity);
		// Pit is tagged Untagged, so touching it does not ground; Platform's tag does.
		Contact("PlayerB", "OnCollisionEnter2D", "Pit");
		Assert.False(Mover("PlayerB").grounded);
		Contact("PlayerB", "OnCollisionEnter2D", "Platform");
		Assert.True(Mover("PlayerB").grounded);
	}

	[Fact]
	public void InactiveCharacterIsCarriedByItsPlatform() {
		Level(false);
		Contact("PlayerB", "OnCollisionStay2D", "Platform");
		Assert.Equal(0f, Body("PlayerB").gravityScale);
		Find("Platform").transform.position += new Vector3(1f, 0.5f, 2f);
		Engine.Frame(KeyCode.RightArrow);
		// The carried character follows the platform's x and y shift of (1, 0.5) but not its z, so
		// (0, -1, 0) becomes (1, -0.5, 0).
		Assert.Equal(new Vector3(1f, -0.5f, 0f), Find("PlayerB").transform.position);
		Contact("PlayerB", "OnCollisionExit2D", "Platform");
		Assert.Equal(-1f, Body("PlayerB").gravityScale);
	}

	[Fact]
	public void OnlyAGroundedInactiveCharacterOnAPlatformIsCarried() {
		Level(false);
		Contact("PlayerA", "OnCollisionStay2D", "Platform");
		Assert.Equal(1f, Body("PlayerA").gravityScale);

		Contact("PlayerB", "OnCollisionStay2D", "Platform");
		// After this contact with Ground, moving the platform no longer moves PlayerB.
		Contact("PlayerB", "OnCollisionStay2D", "Ground");
		Find("Platform").transform.position += Vector3.right;
		Engine.Frame(KeyCode.RightArrow);
		Assert.Equal(new Vector3(0f, -1f, 0f), Find("PlayerB").transform.position);

		Mover("PlayerB").grounded = false;
		Contact("PlayerB", "OnCollisionExit2D", "Platform");
		Contact("PlayerB", "OnCollisionStay2D", "Platform");
		Assert.Equal(-1f, Body("PlayerB").gravityScale);
	}

	[Fact]
	public void TabSwapsTheActiveCharacterAndItsMarker() {
		Level(false);
		Assert.True(Marker("PlayerA") && !Marker("PlayerB"));
		Engine.Frame(KeyCode.Tab);
		Assert.Equal(ParallelMover.ActivePlayer.PlayerB, ParallelMover.activePlayer);
		Assert.True(!Marker("PlayerA") && Marker("PlayerB"));
		Engine.Frame(KeyCode.RightArrow);
		Assert.Equal(new Vector2(5f, 0f), Body("PlayerB").velocity);
		Assert.Equal(Vector2.zero, Body("PlayerA").velocity);
	}

	[Fact]
	public void DialogTypesAndClicksThroughItsSentences() {
		Level(true);
		Assert.False(DialogSystem.gameStarted);
		Assert.True(Find("Dialog").GetComponent<BoxCollider2D>().enabled);
		Engine.Frame();
		Assert.Equal("H", GUI.boxText);
		Engine.Frame();
		Assert.Equal("Hi", GUI.boxText);
		// A click while the sentence is still being typed; two frames later it shows whole.
		Find("Dialog").SendMessage("OnMouseUpAsButton", null);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("Hi.", GUI.boxText);
		Find("Dialog").SendMessage("OnMouseUpAsButton", null);
		Engine.Frame();
		Assert.Equal("G", GUI.boxText);
		// The last two clicks end the dialog: no box is drawn, the game counts as started and the
		// dialog's collider is switched off.
		Find("Dialog").SendMessage("OnMouseUpAsButton", null);
		Find("Dialog").SendMessage("OnMouseUpAsButton", null);
		Engine.Frame();
		Assert.Null(GUI.boxText);
		Assert.True(DialogSystem.gameStarted);
		Assert.False(Find("Dialog").GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void BothZonesReachedLoadTheNextLevel() {
		Level(false);
		Trigger("WinA", "OnTriggerEnter2D", "PlayerA");
		Assert.False(Application.isLoadingLevel);
		Trigger("WinB", "OnTriggerEnter2D", "PlayerB");
		Assert.Equal(2, Application.loadedLevel);
		// The load is only requested; it ends, and Frame returns true, in the following frame.
		Assert.True(Engine.Frame());
	}

	[Fact]
	public void ZoneFlagsRules() {
		Level(false);
		Trigger("WinA", "OnTriggerEnter2D", "PlayerA");
		Trigger("WinA", "OnTriggerExit2D", "PlayerA");
		Trigger("WinB", "OnTriggerEnter2D", "PlayerB");
		Trigger("WinA", "OnTriggerEnter2D", "Ground");
		Assert.False(Application.isLoadingLevel);

		// A second build adds a new set of objects beside the first; Find returns the first object
		// of a name, so the triggers below still go to the zones built first.
		Program.BuildScene(1);
		Engine.Awaken();
		Trigger("WinA", "OnTriggerEnter2D", "PlayerB");
		Assert.False(Application.isLoadingLevel);
		Trigger("WinB", "OnTriggerEnter2D", "PlayerA");
		Assert.True(Application.isLoadingLevel);
	}

	[Fact]
	public void PlayerInThePitRestartsTheLevelWithPlayerA() {
		Level(false);
		Engine.Frame(KeyCode.Tab);
		// A trigger by Ground changes nothing; only a player restarts the level, and that makes
		// PlayerA the active one again.
		Trigger("Pit", "OnTriggerEnter2D", "Ground");
		Assert.False(Application.isLoadingLevel);
		Assert.Equal(ParallelMover.ActivePlayer.PlayerB, ParallelMover.activePlayer);
		Trigger("Pit", "OnTriggerEnter2D", "PlayerB");
		Assert.Equal(ParallelMover.ActivePlayer.PlayerA, ParallelMover.activePlayer);
		Assert.True(Engine.Frame());
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(Find("PlayerA"));
	}

	[Fact]
	public void CreditsSpriteFollowsAndTheEndLoadsLevelOne() {
		Level(false);
		Application.LoadLevel(2);
		Engine.Frame();
		Program.BuildScene(2);
		Find("Credits").transform.position = new Vector3(1f, 16f, 3f);
		Engine.Frame();
		// The sprite sits offsetY 2 above Credits in y, with x and z copied: 16 gives 18.
		Assert.Equal(new Vector3(1f, 18f, 3f), Find("CreditsSprite").transform.position);
		Assert.False(Application.isLoadingLevel);
		Find("Credits").transform.position += new Vector3(0f, 0.5f, 0f);
		// Half a unit further up, the credits end and this frame loads level 1.
		Assert.True(Engine.Frame());
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MusicSurvivesLevelLoads() {
		Program.BuildMusic();
		Level(false);
		Application.LoadLevel(2);
		Engine.Frame();
		// The load removed the play level, yet Music, built before both loads of this test,
		// remains with its AudioSource.
		Assert.Null(Find("PlayerA"));
		Assert.NotNull(Find("Music").GetComponent<AudioSource>());
	}
}
