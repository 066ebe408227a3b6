/*
 * Static helpers that rotate vertex and UV arrays in place, and that build random boolean and
 * integer arrays with Unity's Random.
 */
using UnityEngine;

namespace Talvolor
{	
	public class Calculation
	{
		public static Vector3[] RotateVertices (float angle, Axis axis, params Vector3[] points)
		{
			Vector3 original;
			
			switch(axis)
			{
				case Axis.X:
					original = Vector3.right;
					break;
				case Axis.Y:
					original = Vector3.up;
					break;
				default:
					original = Vector3.forward;
					break;
			}
			
			Quaternion q = Quaternion.AngleAxis(angle, original);
			
			for (int i=0; i<points.Length; i++)
			{
				// Each point is overwritten in the caller's array, which is also the one returned.
				// Any axis other than X or Y rotates about Z.
				points[i] = q*points[i];
			}
			return points;
		}
		
		public static Vector2[] RotateUV(float angle, params Vector2[] points)
		{
			Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
			for (int i=0; i<points.Length; i++)
			{
				points[i] = (Vector2)(q*(Vector3)points[i]);
			}
			return points;
		}
		
		public static bool[] RandomBooleanArray(int arrLength, int trueElementsCount)
		{
			bool[] array = new bool[arrLength];
			
			for (int i=0, j=0; i< array.Length; i++)
			{
				if(j < trueElementsCount)
				{
					// Forces true once the remaining slots equal the trues still owed. For
					// example, with length 4 and count 2, if i=2 and j=0, both last slots become
					// true. When count does not exceed the length, exactly that many trues appear.
					if(RandomBoolean() || array.Length - i <= trueElementsCount - j)
					{
						array[i] = true;
						j ++;
						continue;
					}
				}
				array[i] = false;
			}
			
			return array;
		}
		
		public static bool RandomBoolean()
		{
			// Range(0,101) yields 0 to 100, so 51 to 100 give true, which is 50 of 101 values.
			return Random.Range(0,101) > 50;
		}
		
		public static int[] RandomNumberArray(int num1, int num2)
		{
			int arrLength = Mathf.Abs(num1 - num2);
			int min = (num1 > num2) ? num2 : num1;
			int max = (min == num1) ? num2 : num1;
			
			if(arrLength > 0)
			{
				int[] array = new int[arrLength];
				for (int i=0; i< arrLength; i++)
					array[i] = -99999;
				
				for (int i=0; i< arrLength; i++)
				{
					// The integer Range excludes max, so the array of max-min entries ends as a
					// shuffle of min to max-1.
					int num = Random.Range(min, max);
					bool restart = false;
					do
					{
						restart = false;
						for (int j=0; j < arrLength; j++)
						{
							if(num == array[j])
							{
								restart = true;
								num = Random.Range(min, max);
							}
						}
					}while(restart);
					
					array[i] = num;
				}
				
				return array;
			}
			
			// Equal inputs give a single -1.
			return new int[] { -1 };
		}
		
	}
	
}
