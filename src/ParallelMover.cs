/*
 * Moves one of two paired 2D characters with the arrow and space keys, and only when its playerID
 * matches the shared activePlayer and no dialog is running. Each instance registers itself in a
 * static slot in Awake and picks up its partner in Start, so both must exist before either Start
 * runs. When the active player moves, it calls the partner's UpdateTransform. That call shifts the
 * idle partner by however far its platform has moved since the last collision frame.
 */
using UnityEngine;


public class ParallelMover : MonoBehaviour
{

	static internal ParallelMover activePlayerA;
	static internal ParallelMover activePlayerB;

	public enum ActivePlayer
	{
		PlayerA,
		PlayerB
	}

	static internal ActivePlayer activePlayer = ActivePlayer.PlayerA;


	public ActivePlayer playerID;



	public float horizontalForce;
	public float verticalForce;


	private ParallelMover otherPlayer;

	public delegate void OnProgressEventHandler(bool positive);
	public event OnProgressEventHandler OnProgress;


	private float gravity;
	private Vector3 lastPosition;
	private Collider2D currentCol;
	private bool onPlatform;

	public bool grounded = true;

	void Awake()
	{
		gravity = rigidbody2D.gravityScale;
		if (playerID == ActivePlayer.PlayerA) {
			activePlayerA = this;
		} else {
			activePlayerB = this;
		}
	}

	// Use this for initialization
	void Start ()
	{

		if(playerID == ActivePlayer.PlayerA){
			otherPlayer = activePlayerB;
			this.transform.GetChild(0).renderer.enabled = true;
		}else{
			otherPlayer = activePlayerA;
		}
	}


	void Update ()
	{

		if(!DialogSystem.gameStarted)
		{
			return;
		}

		if( Input.GetKey(KeyCode.RightArrow) ){
			if(playerID == activePlayer)
			{
				rigidbody2D.velocity = new Vector2 (horizontalForce, rigidbody2D.velocity.y);
				if (OnProgress!=null)
				{
					OnProgress(true);
				}

				//Move other player:
				otherPlayer.UpdateTransform();
			}
		} else if( Input.GetKey(KeyCode.LeftArrow) ){
			if(playerID == activePlayer)
			{
				rigidbody2D.velocity = new Vector2 (-horizontalForce, rigidbody2D.velocity.y);
				if (OnProgress!=null)
				{
					OnProgress(false);
				}
				otherPlayer.UpdateTransform();
			}
		}
		else {
			rigidbody2D.velocity = new Vector2 (0, rigidbody2D.velocity.y);
		}

		// PlayerB jumps with a negative force, so its jump points downward. grounded then stays
		// false until a Ground or Platform collision sets it again.
		if (Input.GetKeyDown (KeyCode.Space) && playerID == activePlayer && grounded) {
			if(playerID == ActivePlayer.PlayerA)
				rigidbody2D.AddForce (new Vector2 (0, verticalForce));
			else
				rigidbody2D.AddForce (new Vector2 (0, -verticalForce));
			grounded = false;
		}
	}
	
	void OnCollisionEnter2D(Collision2D col)
	{
		if(col.gameObject.tag == "Ground" || col.gameObject.tag == "Platform")
		{
			grounded = true;
		}
	}

	void OnCollisionStay2D(Collision2D col)
	{
		if(col.gameObject.tag == "Platform" && grounded && activePlayer != playerID)
		{
			onPlatform = true;
			currentCol = col.collider;
			// Gravity is turned off while the idle player rides the platform, so it is carried
			// only by UpdateTransform's offsets.
			rigidbody2D.gravityScale = 0;
			// Stores the platform-to-player offset, which UpdateTransform subtracts to get the
			// platform's movement since this frame.
			lastPosition = currentCol.transform.position - transform.position;
		}
		else
		{
			currentCol = null;
		}
	}

	void OnCollisionExit2D(Collision2D col)
	{
		if(col.gameObject.tag == "Platform")
		{
			onPlatform = false;
			// Restores the gravity scale cached in Awake.
			rigidbody2D.gravityScale = gravity;
		}
	}

	public void UpdateTransform()
	{
		if(!onPlatform)
			return;

		if(currentCol == null) return;

		Vector3 diff;

		diff = currentCol.transform.position - transform.position;
		diff -= lastPosition;
		diff.z = 0;

		transform.position += diff;
	}		
}
