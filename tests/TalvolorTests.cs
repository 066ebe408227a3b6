/*
 * Exercises the Talvolor library with xUnit: the math helpers in Calculation, the encode and
 * decode pairs in Generic, the mesh, material and texture builders in Procedural, and the
 * coroutines Procedural.MoveToPoint and Level.OnLoadLevelComplete. Each coroutine test gets a
 * fresh PlayButton from Host, starts the routine with StartCoroutine, then calls Engine.Frame and
 * checks state after each call. The assertions show a coroutine's first step runs inside
 * StartCoroutine itself, before any Engine.Frame call. Rotated float results go through Near
 * instead of exact equality.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Talvolor;
using Xunit;

/// <summary>
/// The Talvolor library's jobs; its coroutines run on a PlayButton over the stand-in's frames.
/// </summary>
public class TalvolorTests {

	/// <summary>
	/// Compares by distance under 0.0001, since a 90 degree rotation through sine and cosine leaves
	/// tiny errors in components that should be zero or one.
	/// </summary>
	private static void Near(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 0.0001f, expected + " is not " + actual);
	}

	/// <summary>
	/// Each call makes a new GameObject, so tests never share a host or its transform position.
	/// </summary>
	private static PlayButton Host() {
		return new GameObject("Host").AddComponent<PlayButton>();
	}

	[Fact]
	public void RotateVerticesTurnsThePointsInPlace() {
		Vector3[] points = new Vector3[] { Vector3.right };
		// Same shows the method rotates the passed array in place and returns that very array.
		Assert.Same(points, Calculation.RotateVertices(90f, Axis.Z, points));
		Near(Vector3.up, points[0]);
	}

	[Fact]
	public void RotationAxesAndUV() {
		Near(Vector3.forward, Calculation.RotateVertices(90f, Axis.X, Vector3.up)[0]);
		Near(Vector3.right, Calculation.RotateVertices(90f, Axis.Y, Vector3.forward)[0]);
		// A 90 degree turn moves each UV counterclockwise: (1, 0) becomes (0, 1) and (1, 1)
		// becomes (-1, 1).
		Vector2[] uv = Calculation.RotateUV(90f, Vector2.right, Vector2.one);
		Near(Vector2.up, uv[0]);
		Near(new Vector2(-1f, 1f), uv[1]);
	}

	[Fact]
	public void RandomBooleanArrayHasTheTruesSpreadAtRandom() {
		HashSet<string> seen = new HashSet<string>();
		for (int run = 0; run < 300; run++) {
			bool[] array = Calculation.RandomBooleanArray(4, 2);
			Assert.Equal(2, Array.FindAll(array, b => b).Length);
			seen.Add(string.Join(",", array));
		}
		// Two trues among four slots have six arrangements, and 300 runs are expected to produce
		// every one.
		Assert.Equal(6, seen.Count);
		// Asking for more trues than slots gives an all-true array at the requested length of 2.
		Assert.Equal(new bool[] { true, true }, Calculation.RandomBooleanArray(2, 5));
	}

	[Fact]
	public void RandomNumberArrayHoldsEachNumberOnce() {
		int[] numbers = Calculation.RandomNumberArray(6, 3);
		Array.Sort(numbers);
		// Sorting removes the shuffled order from the check; the three values are distinct.
		Assert.Equal(new int[] { 3, 4, 5 }, numbers);
		// When both arguments are 2 the result is the single value -1 rather than a list of
		// numbers.
		Assert.Equal(new int[] { -1 }, Calculation.RandomNumberArray(2, 2));
	}

	[Fact]
	public void NumbersAndArrays() {
		Assert.True(3f.IsRounded());
		Assert.False(3.5f.IsRounded());
		float[] rounded = new float[8];
		// Index 0 stays 0 because the loop starts at 1; RoundTo(n) keeps n decimal places, so 4
		// turns 0.123456789 into 0.1235.
		for (int to = 1; to < 8; to++) rounded[to] = 0.123456789f.RoundTo(to);
		Assert.Equal(new float[] { 0f, 0.1f, 0.12f, 0.123f, 0.1235f, 0.12346f, 0.123457f, 0.1234568f }, rounded);
		// The literal 0.123456789f is the same float as 0.1234568f, so RoundTo(0) leaves the value
		// unrounded rather than rounding to a whole number.
		Assert.Equal(0.1234568f, 0.123456789f.RoundTo(0));
		int[] array = new int[] { 1, 2, 3 };
		// Reverse flips the array in place and returns the same instance.
		Assert.Same(array, array.Reverse());
		Assert.Equal(new int[] { 3, 2, 1 }, array);
	}

	[Fact]
	public void TexturePartRoundTrip() {
		string id;
		Rect rect;
		bool rotated;
		Generic.TexturePartDecode(Generic.TexturePartEncode("leaf", new Rect(3.7f, 4f, 8f, 16f), true), out id, out rect, out rotated);
		Assert.Equal("leaf", id);
		// The x of 3.7 comes back as 3, so the encoding keeps only the whole part of the rect's
		// fields.
		Assert.Equal(new Rect(3f, 4f, 8f, 16f), rect);
		Assert.True(rotated);
	}

	[Fact]
	public void GlyphPartRoundTripAndFieldReaders() {
		string line = Generic.GlyphPartEncode("g", new Rect(1f, 2f, 5f, 9f), false, -1, -2, 6);
		string glyph;
		Rect rect;
		bool rotated;
		int xOffset, yOffset, xAdvance;
		Generic.GlyphPartDecode(line, out glyph, out rect, out rotated, out xOffset, out yOffset, out xAdvance);
		object[] encoded = new object[] { "g", new Rect(1f, 2f, 5f, 9f), false, -1, -2, 6 };
		Assert.Equal(encoded, new object[] { glyph, rect, rotated, xOffset, yOffset, xAdvance });
		// Each Get reader pulls one field straight from the encoded line and agrees with the full
		// decode.
		Assert.Equal(encoded, new object[] { Generic.GetId(line), Generic.GetRect(line), Generic.GetRotated(line), Generic.GetXOffset(line), Generic.GetYOffset(line), Generic.GetXAdvance(line) });
	}

	[Fact]
	public void ProceduralPlaneHasAFlatQuadAndADiffuseMaterial() {
		GameObject plane = Procedural.CreateProceduralPlane("Plane", Orientation.Horizontal, Positioning.LeftDown);
		Mesh mesh = plane.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(Vector3.zero, plane.transform.position);
		Assert.Equal("[Procedural]", mesh.name);
		Assert.Equal(new int[] { 0, 2, 1, 2, 3, 1 }, mesh.triangles);
		Assert.Equal(new Vector3[] { Vector3.zero, Vector3.right, Vector3.forward, Vector3.right + Vector3.forward }, mesh.vertices);
		Assert.Equal("Diffuse", plane.GetComponent<MeshRenderer>().sharedMaterial.shader.name);
	}

	[Fact]
	public void PlaneMeshesForEachPivotAndOrientation() {
		foreach (Positioning pivot in Enum.GetValues(typeof(Positioning))) {
			Mesh horizontal = Procedural.CreateProceduralPlaneMesh(Orientation.Horizontal, pivot);
			Mesh vertical = Procedural.CreateProceduralPlaneMesh(Orientation.Vertical, pivot);
			// These four pivots yield no mesh in either orientation; every other pivot must yield
			// both.
			if (pivot == Positioning.LeftCenter || pivot == Positioning.MiddleCenter || pivot == Positioning.RightCenter || pivot == Positioning.RightDown) {
				Assert.Null(horizontal);
				Assert.Null(vertical);
				continue;
			}
			Vector3[] flat = horizontal.vertices;
			Vector3[] upright = vertical.vertices;
			for (int i = 0; i < 4; i++) {
				Assert.Equal(new Vector3(flat[i].x, 0f, flat[i].z), flat[i]);
				// The vertical mesh is the horizontal one stood up: its y takes the horizontal z,
				// and its z is 0.
				Assert.Equal(new Vector3(upright[i].x, flat[i].z, 0f), upright[i]);
			}
			// Vertices 0 and 3 are opposite corners, so the product of their x and z spans is the
			// quad's area, 1.
			Assert.Equal(1f, Math.Abs((flat[0] - flat[3]).x * (flat[0] - flat[3]).z));
		}
	}

	[Fact]
	public void MaterialsAndMeshCopies() {
		Texture2D texture = new Texture2D(1, 1);
		Material material = Procedural.CreateProceduralMaterial("Unlit", texture);
		Assert.Equal("Unlit", material.shader.name);
		Assert.Same(texture, material.mainTexture);
		// The overload without a shader name falls back to Diffuse.
		Assert.Equal("Diffuse", Procedural.CreateProceduralMaterial(texture).shader.name);

		Mesh source = Procedural.CreateProceduralMesh(new Vector3[] { Vector3.right, Vector3.up, Vector3.one, Vector3.zero }, new Vector2[4]);
		Mesh copy = Procedural.CopyMesh(source);
		copy.vertices = Calculation.RotateVertices(90f, Axis.Z, copy.vertices);
		// The copy has its own vertices, so rotating them leaves the source's first vertex at
		// right.
		Assert.Equal(Vector3.right, source.vertices[0]);
		Near(Vector3.up, copy.vertices[0]);
	}

	[Fact]
	public void FilteredTextureDarkensByTheFiltersGrayscale() {
		Texture2D original = new Texture2D(3, 1);
		Texture2D filter = new Texture2D(3, 1);
		for (int x = 0; x < 3; x++) original.SetPixel(x, 0, new Color(0.8f, 0.4f, 0.2f, 1f));
		filter.SetPixel(0, 0, new Color(1f, 1f, 1f, 1f));
		filter.SetPixel(1, 0, new Color(0f, 0f, 0f, 1f));
		filter.SetPixel(2, 0, new Color(0.5f, 0.5f, 0.5f, 1f));
		Texture2D filtered = Procedural.FilteredTexture(original, filter);
		Assert.Equal(0f, filtered.GetPixel(0, 0).r, 4);
		Assert.Equal(original.GetPixel(1, 0), filtered.GetPixel(1, 0));
		// Results fit scaling each channel by one minus the filter's gray level: white gives 0.8 ×
		// 0 = 0 red, black leaves the pixel as is, mid gray gives 0.2 × 0.5 = 0.1 blue.
		Assert.Equal(0.1f, filtered.GetPixel(2, 0).b, 4);
	}

	[Fact]
	public void MoveToPointBySpeedEndsOnThePoint() {
		PlayButton host = Host();
		host.StartCoroutine(Procedural.MoveToPoint(host.transform, Vector3.right, Space.World, 0.4f));
		Near(new Vector3(0.4f, 0f, 0f), host.transform.position);
		Engine.Frame();
		Near(new Vector3(0.8f, 0f, 0f), host.transform.position);
		Engine.Frame();
		// A third step of 0.4 would overshoot to 1.2, so the move lands exactly on the point.
		Assert.Equal(Vector3.right, host.transform.position);
	}

	[Fact]
	public void MoveToPointOverTimeAndInLocalOrWorldSpace() {
		PlayButton host = Host();
		Transform child = new GameObject("Child").transform;
		child.parent = host.transform;
		host.transform.position = new Vector3(10f, 0f, 0f);
		// Fixes the frame time so the timed overloads take a known number of steps.
		Time.deltaTime = 0.1f;
		host.StartCoroutine(Procedural.MoveToPoint(child, Vector3.up, Space.Self, 1f));
		// In Space.Self the target is relative to the parent at x 10, and a distance of 1 at speed
		// 1 is covered in the first step.
		Assert.Equal(new Vector3(10f, 1f, 0f), child.position);

		host.StartCoroutine(Procedural.MoveToPoint(child, Vector3.up, 0.3f, Space.World));
		// Over 0.3 seconds at 0.1 per frame, the step run at start covers a third of the trip from
		// x 10 to x 0, leaving 20/3; three frames finish it.
		Near(new Vector3(20f / 3f, 1f, 0f), child.position);
		for (int frame = 0; frame < 3; frame++) Engine.Frame();
		Assert.Equal(Vector3.up, child.position);

		host.StartCoroutine(Procedural.MoveToPoint(child, Vector3.zero, 0.3f, Space.Self));
		for (int frame = 0; frame < 3; frame++) Engine.Frame();
		// Local zero is the parent's own position.
		Assert.Equal(host.transform.position, child.position);
	}

	[Fact]
	public void OnLoadLevelCompleteCallsBackOnceAfterTheLoad() {
		PlayButton host = Host();
		// Keeps the host, and with it the coroutine, alive through the level load.
		UnityEngine.Object.DontDestroyOnLoad(host);
		int calls = 0;
		Application.LoadLevel(3);
		host.StartCoroutine(Level.OnLoadLevelComplete(delegate() { calls++; }));
		Engine.Frame();
		// The callback has not run after one frame; by the third it has run exactly once.
		Assert.Equal(0, calls);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(1, calls);
	}
}
