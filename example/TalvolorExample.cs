// Runs a few calls of each part of the Talvolor library on values of its own and prints what comes
// back; its coroutines run on a PlayButton, as Unity would run them, over the stand-in's frames.
using System;
using UnityEngine;
using Talvolor;

public static class TalvolorExample {

	public static void Run() {
		Console.WriteLine("RotateVertices 90 about Z: " + string.Join(" ", Calculation.RotateVertices(90f, Axis.Z, Vector3.right, Vector3.up)));
		Console.WriteLine("RotateUV 90: " + string.Join(" ", Calculation.RotateUV(90f, Vector2.right)));
		Console.WriteLine("RandomBooleanArray(6, 3): " + string.Join(" ", Calculation.RandomBooleanArray(6, 3)));
		Console.WriteLine("RandomBooleanArray(2, 5): " + string.Join(" ", Calculation.RandomBooleanArray(2, 5)));
		Console.WriteLine("RandomNumberArray(6, 3): " + string.Join(" ", Calculation.RandomNumberArray(6, 3)));
		Console.WriteLine("RandomNumberArray(2, 2): " + string.Join(" ", Calculation.RandomNumberArray(2, 2)));

		Console.WriteLine("IsRounded 3, 3.5: " + 3f.IsRounded() + " " + 3.5f.IsRounded());
		Console.WriteLine("RoundTo 2, 9: " + 3.14159f.RoundTo(2) + " " + 3.14159265f.RoundTo(9));
		// No System.Linq is imported, so this Reverse resolves to an extension method from the
		// imported namespaces, not to LINQ's.
		Console.WriteLine("Reverse: " + string.Join(" ", new int[] { 1, 2, 3 }.Reverse()));

		// Each part is encoded and then decoded again, so the printed line shows the string beside
		// the values read back from it.
		string texturePart = Generic.TexturePartEncode("leaf", new Rect(3.7f, 4f, 8f, 16f), true);
		string id;
		Rect rect;
		bool rotated;
		int xOffset, yOffset, xAdvance;
		Generic.TexturePartDecode(texturePart, out id, out rect, out rotated);
		Console.WriteLine("Texture part:" + texturePart + "-> " + id + " " + rect.x + "," + rect.y + "," + rect.width + "," + rect.height + " " + rotated);
		string glyphPart = Generic.GlyphPartEncode("g", new Rect(1f, 2f, 5f, 9f), false, -1, 2, 6);
		Generic.GlyphPartDecode(glyphPart, out id, out rect, out rotated, out xOffset, out yOffset, out xAdvance);
		// GetXAdvance reads the advance straight from the encoded string; it is printed beside the
		// decoded one.
		Console.WriteLine("Glyph part:" + glyphPart + "-> " + id + " " + rotated + " " + xOffset + " " + yOffset + " " + xAdvance + " " + Generic.GetXAdvance(glyphPart));

		foreach (Positioning pivot in Enum.GetValues(typeof(Positioning))) {
			Mesh plane = Procedural.CreateProceduralPlaneMesh(Orientation.Horizontal, pivot);
			// A pivot for which the library gives no mesh prints as none.
			Console.WriteLine("Horizontal " + pivot + ": " + (plane == null ? "none" : string.Join(" ", plane.vertices)));
		}
		GameObject quad = Procedural.CreateProceduralPlane("Quad", Orientation.Vertical, Positioning.LeftDown);
		Console.WriteLine("Plane " + quad.name + ": " + quad.GetComponent<MeshFilter>().sharedMesh.name + " " + string.Join(" ", quad.GetComponent<MeshFilter>().sharedMesh.vertices) + " shader " + quad.GetComponent<MeshRenderer>().sharedMaterial.shader.name);

		// Both pixels of the original are the same colour while the filter's are white and mid
		// grey, so any difference between the two printed pixels comes from the filter.
		Texture2D original = new Texture2D(2, 1);
		Texture2D filter = new Texture2D(2, 1);
		original.SetPixel(0, 0, new Color(0.8f, 0.4f, 0.2f, 1f));
		original.SetPixel(1, 0, new Color(0.8f, 0.4f, 0.2f, 1f));
		filter.SetPixel(0, 0, new Color(1f, 1f, 1f, 1f));
		filter.SetPixel(1, 0, new Color(0.5f, 0.5f, 0.5f, 1f));
		Texture2D filtered = Procedural.FilteredTexture(original, filter);
		for (int x = 0; x < 2; x++) {
			Color pixel = filtered.GetPixel(x, 0);
			Console.WriteLine("Filtered pixel " + x + ": " + pixel.r + " " + pixel.g + " " + pixel.b + " " + pixel.a);
		}

		PlayButton host = new GameObject("Host").AddComponent<PlayButton>();
		// Without this, the load at the end of frame 1 would drop Host from the engine's objects,
		// and the engine resumes coroutines only for behaviours on objects it still holds.
		UnityEngine.Object.DontDestroyOnLoad(host);
		host.StartCoroutine(Procedural.MoveToPoint(quad.transform, new Vector3(1f, 0f, 0f), Space.World, 0.4f));
		// The two overloads take Space and the duration in opposite order; Run never sets
		// Time.deltaTime, so the loop's four frames of the default 0.1 s add up to 0.4 s, the
		// longer duration.
		host.StartCoroutine(Procedural.MoveToPoint(host.transform, new Vector3(0f, 2f, 0f), 0.3f, Space.Self));
		Application.LoadLevel(1);
		// Started after LoadLevel, so this routine begins while isLoadingLevel is set; the load
		// ends at the close of frame 1.
		host.StartCoroutine(Level.OnLoadLevelComplete(delegate() { Console.WriteLine("OnLoadLevelComplete: called back, the load has ended"); }));
		for (int frame = 1; frame <= 4; frame++) {
			Engine.Frame();
			Console.WriteLine("frame " + frame + ": quad " + quad.transform.position + " host " + host.transform.position);
		}
	}
}
