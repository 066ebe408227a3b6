/*
 * On contact with the player, hands control back to PlayerA and loads the configured level index.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {


	public int level;

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.collider2D.tag == "Player")
		{
			ParallelMover.activePlayer = ParallelMover.ActivePlayer.PlayerA;
			Application.LoadLevel(level);
		}


	}
}
