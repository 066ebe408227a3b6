// A plain stand-in for Unity's engine: meshes, materials and textures hold their data; nothing is
// rendered, so the Recalculate calls, Optimize and Apply have nothing to do.
namespace UnityEngine {

	/// <summary>
	/// Like Unity's, the arrays are copied in and out, so an edit counts only once it is set back.
	/// </summary>
	public class Mesh : Object {

		private Vector3[] vertexArray = new Vector3[0];
		private Vector2[] uvArray = new Vector2[0];
		private int[] triangleArray = new int[0];

		public Vector3[] vertices { get { return (Vector3[])vertexArray.Clone(); } set { vertexArray = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvArray.Clone(); } set { uvArray = (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])triangleArray.Clone(); } set { triangleArray = (int[])value.Clone(); } }

		public void Clear() {
			vertexArray = new Vector3[0];
			uvArray = new Vector2[0];
			triangleArray = new int[0];
		}

		public void RecalculateBounds() {}
		public void RecalculateNormals() {}
		public void Optimize() {}
	}

	public class Shader : Object {

		public static Shader Find(string name) {
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object {

		public Shader shader;
		public Texture mainTexture;

		public Material(Shader shader) {
			this.shader = shader;
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {

		public readonly int width;
		public readonly int height;
		private Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		public void Apply() {}
	}
}
