/*
 * Pressing Tab flips the shared active player between A and B and toggles the first child renderer
 * of each, so the marker moves to whichever one is now controlled. It relies on
 * ParallelMover.Awake having filled both static slots.
 */
using UnityEngine;

public class PlayerSwitcher : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Tab))
		{
			ParallelMover.activePlayer = ParallelMover.activePlayer == ParallelMover.ActivePlayer.PlayerA ? ParallelMover.ActivePlayer.PlayerB : ParallelMover.ActivePlayer.PlayerA;

			ParallelMover.activePlayerA.transform.GetChild(0).renderer.enabled = !ParallelMover.activePlayerA.transform.GetChild(0).renderer.enabled;
			ParallelMover.activePlayerB.transform.GetChild(0).renderer.enabled = !ParallelMover.activePlayerB.transform.GetChild(0).renderer.enabled;

		}


	}
}
