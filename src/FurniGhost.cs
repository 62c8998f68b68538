/*
 * Marks a ghost placeholder as matched while an object whose name contains realFurnitureName stays
 * in its trigger within 1 unit of its centre. On each such physics step it asks the parent
 * GhostManager to check every ghost.
 */
using UnityEngine;

public class FurniGhost : MonoBehaviour
{
    public string realFurnitureName;
    public bool matched;
    private Renderer[] meshes;
    private GhostManager ghostManager;

    private void Awake()
    {
        meshes = GetComponentsInChildren<Renderer>();
    }
    // Start is called before the first frame update
    void Start()
    {
        ghostManager = GetComponentInParent<GhostManager>();
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name.Contains(realFurnitureName))
        {
            if (Vector3.Distance(other.gameObject.transform.position, transform.position) <= 1f)
            {
                matched = true;
                ghostManager.CheckGhostMatch();
            }
            else
            {
                matched = false;
            }
        }
    }

    /// <summary>
    /// Any collider leaving clears the match, including one with an unrelated name.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        matched = false;
    }
}
