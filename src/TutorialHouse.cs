/*
 * Runs a timed tutorial intro. Start shows the ghosts and hides the furniture buttons. Five
 * seconds later StopTutorial hides the ghosts, selects startSelectedFurniture unless the player
 * has already clicked a piece, and shows the buttons again.
 */
using UnityEngine;

public class TutorialHouse : MonoBehaviour
{
    public Transform startSelectedFurniture;
    public GameObject furnitureButtons;

    private GhostManager ghostManager;
    private FurnitureController furniController;

    // Start is called before the first frame update
    void Start()
    {
        ghostManager = FindObjectOfType<GhostManager>();
        furniController = FindObjectOfType<FurnitureController>();

        ghostManager.ShowGhosts(true);
        furnitureButtons.SetActive(false);

        Invoke("StopTutorial", 5f);
    }

    private void StopTutorial()
    {
        ghostManager.ShowGhosts(false);

        if(furniController.selectedFurniture == null)
        {
            furniController.SetSelectedFurniture(startSelectedFurniture);
        }
        furnitureButtons.SetActive(true);
    }
}
