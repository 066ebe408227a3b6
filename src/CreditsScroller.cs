using UnityEngine;

public class CreditsScroller : MonoBehaviour {



	public GameObject creditsSprite;
	public float offsetY;

	private Vector2 origin = Vector2.zero;

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {



		// Keeps the credits sprite pinned offsetY above this object on every frame, whatever else
		// moves it.
		creditsSprite.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + offsetY, this.transform.position.z);

		// Once this object has risen above y = 16 the credits are over and scene index 1 is
		// loaded.
		if (this.transform.position.y > 16f){
			Application.LoadLevel(1);
		}
		
	}
}
