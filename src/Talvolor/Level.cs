/*
 * A coroutine that yields each frame while a level is loading, then invokes the given callback.
 */
using UnityEngine;
using System.Collections;

namespace Talvolor
{
	public class Level
	{	
		public delegate void OnLoadLevelFunction();
		
		public static IEnumerator OnLoadLevelComplete (OnLoadLevelFunction onLoadLevelFunc)
		{
			
			while (Application.isLoadingLevel)
				yield return null;
			
			onLoadLevelFunc();
		}
	}
}
