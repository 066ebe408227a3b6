/*
 * Keeps the assigned audio source alive across scene loads.
 */
using UnityEngine;

public class Audiopreserve : MonoBehaviour {

	public AudioSource source;
	
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(source);
	}
	
	void Start () {
		DontDestroyOnLoad(source);
	
	}
}
