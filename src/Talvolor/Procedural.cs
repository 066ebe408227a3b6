/*
 * Builds procedural Unity assets: a one-unit quad mesh with one of five pivot layouts, materials
 * from a named shader, a texture masked by a grayscale filter, and two coroutines that move a
 * transform to a point. CreateProceduralPlane puts the plane mesh and a Diffuse material on a new
 * GameObject at the origin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Talvolor
{
	public class Procedural
	{
		
		public static Mesh CopyMesh (Mesh origin)
		{	
			// Instantiate returns a separate Mesh, so edits to it leave origin unchanged.
			return Object.Instantiate(origin) as Mesh;
		}


		public static GameObject CreateProceduralPlane (string name, Orientation orientation, Positioning pivot)
		{
			GameObject go = new GameObject(name);
			go.transform.position = Vector3.zero;
			go.transform.localScale = Vector3.one;
			
			go.AddComponent<MeshFilter>().sharedMesh = CreateProceduralPlaneMesh(orientation, pivot);
			go.AddComponent<MeshRenderer>().sharedMaterial = CreateProceduralMaterial();
			return go;
		}
		
		public static Mesh CreateProceduralPlaneMesh (Orientation orientation, Positioning pivot)
		{

			Mesh m = null;
			// The quad spans one unit along X and one along nrm, which is Z for Horizontal and Y
			// otherwise.
			Vector3 nrm = (orientation == Orientation.Horizontal) ? Vector3.forward : Vector3.up;
				
			// A pivot value without a case leaves m null, and null is returned.
			switch(pivot) {

				case Positioning.LeftUp:
					m = CreateProceduralMesh(
						new Vector3[] { nrm , Vector3.zero, Vector3.right + nrm, Vector3.right},
						new Vector2[] { Vector2.up, Vector2.zero, Vector2.one, Vector2.right}
						);
					break;
				case Positioning.MiddleUp:
					// Only this case extends toward negative nrm; X runs from -0.5 to 0.5.
					m = CreateProceduralMesh(
						new Vector3[] { Vector3.left*0.5f , Vector3.left*0.5f + nrm*-1, Vector3.right*0.5f, Vector3.right*0.5f + nrm*-1},
						new Vector2[] { Vector2.up, Vector2.zero, Vector2.one, Vector2.right}
						);
					break;
				case Positioning.RightUp:
					m = CreateProceduralMesh(
						new Vector3[] { Vector3.right + nrm , nrm, Vector3.right, Vector3.zero},
						new Vector2[] { Vector2.one, Vector2.up, Vector2.right, Vector2.zero}
						);
					break;
				case Positioning.LeftDown:
					m = CreateProceduralMesh(
						new Vector3[] { Vector3.zero, Vector3.right, nrm, Vector3.right + nrm},
						new Vector2[] { Vector2.zero, Vector2.right, Vector2.up, Vector2.one}
						);
					break;
				case Positioning.MiddleDown:
					m = CreateProceduralMesh(
						new Vector3[] { Vector3.left*0.5f + nrm, Vector3.left*0.5f, Vector3.right*0.5f + nrm, Vector3.right*0.5f},
						new Vector2[] { Vector2.up, Vector2.zero, Vector2.one, Vector2.right}
						);
					break;
			}
	
			return m;
		}
	
		public static Mesh CreateProceduralMesh (Vector3[] vertices, Vector2[] uv)
		{
			Mesh m = new Mesh ();
			m.Clear ();
			m.vertices = vertices;
			m.uv = uv;
			// Both cases' triangles share these indices, so each case's vertex order decides the
			// winding.
			m.triangles = new int[] { 0, 2, 1, 2, 3, 1 };
			m.RecalculateBounds ();
			m.RecalculateNormals ();
			m.Optimize ();
			m.name = "[Procedural]";
			return m;
		}
		
		public static Material CreateProceduralMaterial ()
		{
			return CreateProceduralMaterial("Diffuse");
		}
		
		public static Material CreateProceduralMaterial (string shaderName)
		{
			Material m = new Material (Shader.Find(shaderName));
			m.name = "[Procedural]";
			return m;
		}
		
		public static Material CreateProceduralMaterial (Texture texture)
		{	
			return CreateProceduralMaterial("Diffuse", texture);
		}
		
		public static Material CreateProceduralMaterial (string shaderName, Texture texture)
		{
			Material m = CreateProceduralMaterial (shaderName);
			m.mainTexture = texture;
			return m;
		}
		
		
		public static Texture2D FilteredTexture (Texture2D original, Texture2D filter)
		{	
			// The output takes the filter's size while the loop covers the original's. Each color,
			// alpha included, is scaled by one minus the filter's grayscale, so a grayscale of
			// 0.25 keeps 75%.
			Texture2D texture = new Texture2D (filter.width, filter.height);
			for (int i = 0; i < original.height; i++) {
				for (int j = 0; j < original.width; j++) {
					texture.SetPixel (j, i, original.GetPixel (j, i) * (1f - filter.GetPixel (j, i).grayscale));
				}
			}
			// Apply uploads the SetPixel changes to the GPU.
			texture.Apply ();
			return texture;
		}

		public static IEnumerator MoveToPoint (Transform transform, Vector3 toPoint, Space spaceRelation, float speed)
	    {
			Vector3 currentPoint;
		
			if(spaceRelation == Space.Self)
				currentPoint = transform.localPosition;
			else
				currentPoint = transform.position;
		
			// MoveTowards returns the target once it is within one step, which ends the loop.
			// speed is a distance per frame, not scaled by Time.deltaTime.
			while (currentPoint != toPoint)
		    {
	            currentPoint = Vector3.MoveTowards(currentPoint, toPoint, speed);
			
				if(spaceRelation == Space.Self)
					transform.localPosition = currentPoint;
				else
					transform.position = currentPoint;
			
		        yield return null;
		    }
	    }
		
	    public static IEnumerator MoveToPoint (Transform transform, Vector3 toPoint, float time, Space spaceRelation)
    	{
	        // Each frame delta grows by deltaTime divided by time. For example, time 2 at 60 fps
	        // finishes after about 120 frames. Lerp clamps delta at 1, so the last frame lands on
	        // toPoint, and a time of 0 finishes in one frame.
	        float rate = 1.0f/time;
	        float delta = 0.0f;
			
			Vector3 startPoint = (spaceRelation == Space.Self) ? transform.localPosition : transform.position;
			
	        while (delta < 1.0f) 
	        {
	            delta += rate * Time.deltaTime;
				if(spaceRelation == Space.Self)
					transform.localPosition = Vector3.Lerp(startPoint, toPoint, delta);
				else
					transform.position = Vector3.Lerp(startPoint, toPoint, delta);
					
	            yield return null;
	        }
		}
		
	}
}
