/*
 * Types sentences letter by letter into a GUI box, and blocks player movement through the static
 * gameStarted flag while enabled. Clicking the collider either finishes the current sentence at
 * once or, if it is already complete, moves to the next. After the last sentence the component
 * disables itself, which restores the flag and turns the collider off.
 */
using UnityEngine;
using System.Collections;                         

public class DialogSystem : MonoBehaviour 
{

	public static bool gameStarted = true;


	public string[] sentences;
	private int currentSentence;
	public GUIStyle style;
	public Rect typingArea;
	public float letterPause = 0.2f;
	private string autoText = string.Empty;

	void OnEnable()
	{

		gameStarted = false;


		this.GetComponent<BoxCollider2D>().enabled = true;
		currentSentence = 0;
		StartCoroutine(TypeText());
		
	}


	void OnDisable()
	{

		gameStarted = true;
		this.GetComponent<BoxCollider2D>().enabled = false;

	}

	IEnumerator TypeText()
	{
		foreach (char letter in sentences[currentSentence].ToCharArray())
		{
			autoText += letter;
			yield return new WaitForSeconds(letterPause);
		}
	}


	public void OnMouseUpAsButton()
	{
		if (enabled)
		{
			// Comparing lengths tells whether the coroutine is still typing this sentence.
			if (autoText.Length < sentences[currentSentence].Length)
			{
				StopAllCoroutines();
				autoText = sentences[currentSentence];
			}
			else
			{
				currentSentence++;
				autoText = string.Empty;

				if (currentSentence < sentences.Length)
				{
					StartCoroutine(TypeText());
				}
				else
				{
					enabled = false;
				}
			}
		}
	}

	void OnGUI()
	{
		GUI.Box(typingArea, autoText, style);
	}

}
