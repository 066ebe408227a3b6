/*
 * Trigger zones, one per player, share a static pair of flags, and the next level loads only while
 * Player-tagged colliders occupy both zones at once.
 */
using UnityEngine;

public class WinLevel : MonoBehaviour {

    public int nextlevel;
    public ParallelMover.ActivePlayer winID;

    /// <summary>
    /// Static, so every WinLevel instance shares it: index 0 belongs to PlayerA zones, index 1 to
    /// PlayerB zones.
    /// </summary>
    private static bool[] reachedCheckPoint = new bool[2];

    /// <summary>
    /// Runs for each instance when a scene loads, clearing flags that carry over from the previous
    /// level.
    /// </summary>
    void Awake() {
        reachedCheckPoint[0] = false;
        reachedCheckPoint[1] = false;
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.collider2D.tag == "Player" && winID == ParallelMover.ActivePlayer.PlayerA)
            reachedCheckPoint[0] = true;
        else if(other.collider2D.tag == "Player" && winID == ParallelMover.ActivePlayer.PlayerB)
            reachedCheckPoint[1] = true;

        // Checked on every entry, so whichever zone is entered second triggers the load.
        if (reachedCheckPoint[0] && reachedCheckPoint[1]) {
            Application.LoadLevel(nextlevel);
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.collider2D.tag == "Player" && winID == ParallelMover.ActivePlayer.PlayerA)
            reachedCheckPoint[0] = false;
        else if (other.collider2D.tag == "Player" && winID == ParallelMover.ActivePlayer.PlayerB)
            reachedCheckPoint[1] = false;
    }
}
