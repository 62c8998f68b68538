/*
 * Backs the level buttons. Reset and exit pass through to GameManager. Toggling ghosts flips a
 * flag, hides the movement buttons while the ghosts are shown, and passes the state to
 * GhostManager.
 */
using UnityEngine;

public class GeneralControls : MonoBehaviour
{
    public GameObject[] movementButtons;
    private bool showGhosts;
    private GhostManager ghostManager;

    private void Awake()
    {
        ghostManager = FindObjectOfType<GhostManager>();
    }

    public void ResetLevel()
    {
        StartCoroutine(GameManager.instance.ResetLevel());
    }

    public void ExitGame()
    {
        GameManager.instance.GoCredits();
    }

    public void ToggleGhosts()
    {
        showGhosts = !showGhosts;

        foreach(GameObject go in movementButtons)
        {
            go.SetActive(!showGhosts);
        }

        ghostManager.ShowGhosts(showGhosts);
    }
}
