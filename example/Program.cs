// Does Unity's part for the game's scripts: builds each scene in code, with blank placeholders for
// the art, reads one line of standard input a frame of 0.1 s, delivers the words of the line as
// held keys or as the messages Unity's physics, mouse and animations send, runs the frame and
// prints it. "talvolor" as the argument runs the Talvolor library's example instead.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Filled by the OnProgress handlers that BuildPlayer attaches, one " PlayerA+" or " PlayerB-"
	/// per report; Main empties it before each frame and Describe prints it, so only that frame's
	/// reports show.
	/// </summary>
	private static string progress = "";

	/// <summary>
	/// Deliver sends click with no argument, enter and exit with the other object's Collider2D, and
	/// hit, stay and leave with a Collision2D built from the other object.
	/// </summary>
	private static Dictionary<string, string> messages = new Dictionary<string, string> {
		{ "click", "OnMouseUpAsButton" },
		{ "enter", "OnTriggerEnter2D" }, { "exit", "OnTriggerExit2D" },
		{ "hit", "OnCollisionEnter2D" }, { "stay", "OnCollisionStay2D" }, { "leave", "OnCollisionExit2D" }
	};

	public static void Main(string[] args) {
		if (args.Length > 0 && args[0] == "talvolor") {
			TalvolorExample.Run();
			return;
		}
		Time.deltaTime = 0.1f;
		BuildMusic();
		BuildScene(1);
		// Every scene object is built before this call, so each behaviour gets its Awake and
		// OnEnable before frame 1.
		Engine.Awaken();
		string line;
		for (int frame = 1; (line = Console.ReadLine()) != null; frame++) {
			List<KeyCode> held = new List<KeyCode>();
			// Empty entries are dropped, so runs of spaces are harmless and a blank line still
			// runs a frame with no key held.
			foreach (string word in line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
				if (!Deliver(word, held)) Console.WriteLine("frame " + frame + ": unknown " + word);
			}
			progress = "";
			// True when a level load ended in this frame, by which time the engine has dropped
			// every object not kept; the new level is built and woken here, so Describe reads the
			// new scene.
			if (Engine.Frame(held.ToArray())) {
				string kept = "";
				foreach (GameObject gameObject in Engine.objects) kept += " " + gameObject.name;
				Console.WriteLine("level " + Application.loadedLevel + " loaded; kept:" + kept);
				BuildScene(Application.loadedLevel);
				Engine.Awaken();
			}
			Console.WriteLine("frame " + frame + ": " + Describe());
		}
	}

	/// <summary>
	/// A key name is held this frame; VERB:OBJ[:OTHER] sends OBJ the message, with OTHER's collider or
	/// a contact with OTHER; move:OBJ:DX:DY shifts OBJ.
	/// </summary>
	private static bool Deliver(string word, List<KeyCode> held) {
		string[] part = word.Split(':');
		// Only a lone word that is exactly a KeyCode name is a key, so "Space" is held while
		// "space" is unknown.
		if (part.Length == 1 && Enum.IsDefined(typeof(KeyCode), word)) {
			held.Add((KeyCode)Enum.Parse(typeof(KeyCode), word));
			return true;
		}
		// With no second part, or no object of that name, the word is unknown; a bare "click" ends
		// here.
		GameObject target = (part.Length > 1) ? GameObject.Find(part[1]) : null;
		float dx, dy;
		if (target == null) return false;
		// For example move:Platform:1:0 puts Platform one unit right; a bad number or part count
		// falls through, and since move is no key of messages the word is then unknown.
		if (part[0] == "move" && part.Length == 4 && float.TryParse(part[2], out dx) && float.TryParse(part[3], out dy)) {
			target.transform.position += new Vector3(dx, dy, 0f);
			return true;
		}
		if (!messages.ContainsKey(part[0])) return false;
		// A click needs exactly VERB:OBJ; the other verbs need a third part naming an object with
		// a Collider2D, else nothing is sent.
		if (part[0] == "click" && part.Length == 2) {
			target.SendMessage(messages[part[0]], null);
			return true;
		}
		GameObject other = (part.Length == 3) ? GameObject.Find(part[2]) : null;
		Collider2D collider = (other != null) ? other.GetComponent<Collider2D>() : null;
		if (collider == null) return false;
		if (part[0] == "enter" || part[0] == "exit") {
			target.SendMessage(messages[part[0]], collider);
		} else {
			target.SendMessage(messages[part[0]], new Collision2D(other));
		}
		return true;
	}

	private static string Describe() {
		GameObject credits = GameObject.Find("Credits");
		if (credits != null) {
			return "credits " + credits.transform.position + " sprite " + GameObject.Find("CreditsSprite").transform.position;
		}
		string text = ParallelMover.activePlayer + " active";
		foreach (string name in new string[] { "PlayerA", "PlayerB" }) {
			GameObject player = GameObject.Find(name);
			if (player == null) continue;
			ParallelMover mover = player.GetComponent<ParallelMover>();
			text += " | " + name + " " + player.transform.position + " v" + mover.rigidbody2D.velocity
				+ " gravity " + mover.rigidbody2D.gravityScale + (mover.grounded ? " grounded" : " airborne")
				+ (player.transform.GetChild(0).renderer.enabled ? " marker" : "");
		}
		// GUI.boxText is reset to null each frame before OnGUI runs, so the dialog shows only when
		// a box was drawn in this frame.
		return text + " | progress:" + progress + (GUI.boxText != null ? " | dialog \"" + GUI.boxText + "\"" : "");
	}

	/// <summary>
	/// Every object made here gets a BoxCollider2D, so any of them can be the OTHER of an enter,
	/// exit or contact word.
	/// </summary>
	private static GameObject Make(string name, string tag, float x, float y) {
		GameObject gameObject = new GameObject(name);
		gameObject.tag = tag;
		gameObject.transform.position = new Vector3(x, y, 0f);
		gameObject.AddComponent<BoxCollider2D>();
		return gameObject;
	}

	public static void BuildMusic() {
		GameObject music = new GameObject("Music");
		music.AddComponent<Audiopreserve>().source = music.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Level 2 is the credits; any other level is the play level.
	/// </summary>
	public static void BuildScene(int level) {
		if (level == 2) {
			CreditsScroller scroller = Make("Credits", "Untagged", 0f, 0f).AddComponent<CreditsScroller>();
			scroller.creditsSprite = Make("CreditsSprite", "Untagged", 0f, 0f);
			scroller.offsetY = 2f;
			return;
		}
		// PlayerA starts at y 1 with gravity 1 and PlayerB at y -1 with gravity -1, either side of
		// Ground at the origin; Platform is at x 4, the pit at 6, both win zones at 10.
		BuildPlayer("PlayerA", ParallelMover.ActivePlayer.PlayerA, 1f);
		BuildPlayer("PlayerB", ParallelMover.ActivePlayer.PlayerB, -1f);
		Make("Ground", "Ground", 0f, 0f);
		Make("Platform", "Platform", 4f, 0f);
		foreach (ParallelMover.ActivePlayer id in new ParallelMover.ActivePlayer[] { ParallelMover.ActivePlayer.PlayerA, ParallelMover.ActivePlayer.PlayerB }) {
			WinLevel win = Make(id == ParallelMover.ActivePlayer.PlayerA ? "WinA" : "WinB", "Untagged", 10f, 0f).AddComponent<WinLevel>();
			win.winID = id;
			win.nextlevel = 2;
		}
		Make("Pit", "Untagged", 6f, 0f).AddComponent<GameOver>().level = 1;
		new GameObject("Switcher").AddComponent<PlayerSwitcher>();
		DialogSystem dialog = Make("Dialog", "Untagged", 0f, 5f).AddComponent<DialogSystem>();
		dialog.sentences = new string[] { "Hi.", "Go!" };
		dialog.style = new GUIStyle();
		dialog.typingArea = new Rect(200f, 100f, 150f, 150f);
	}

	private static void BuildPlayer(string name, ParallelMover.ActivePlayer id, float y) {
		GameObject player = Make(name, "Player", 0f, y);
		// PlayerB's world is flipped: it falls up and its marker sits below it.
		player.AddComponent<Rigidbody2D>().gravityScale = y;
		ParallelMover mover = player.AddComponent<ParallelMover>();
		mover.playerID = id;
		mover.horizontalForce = 5f;
		// Through the stub's AddForce, one 0.02 s step on mass 1, this gives a jump speed of 300 ×
		// 0.02 = 6, the value the tests expect.
		mover.verticalForce = 300f;
		mover.OnProgress += delegate(bool positive) { progress += " " + name + (positive ? "+" : "-"); };
		GameObject marker = new GameObject(name + "Marker");
		marker.AddComponent<Renderer>().enabled = false;
		marker.transform.parent = player.transform;
		// The offset takes the player's sign, so PlayerA's marker is at world y 1 + 1 = 2 and
		// PlayerB's at -2; its renderer starts disabled.
		marker.transform.localPosition = new Vector3(0f, y, 0f);
	}
}
