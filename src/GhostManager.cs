/*
 * Fades the shared ghost material in or out and ends the level once every child ghost is matched.
 * ShowGhosts sets a target _Level of 0 or 1. Each frame the value moves a fraction deltaTime times
 * 2 toward it, about 3% of the remaining gap at 60 fps.
 */
using UnityEngine;

public class GhostManager : MonoBehaviour
{
    public Material ghostMat;
    private float dissolveLevel = 1f;
    private bool levelEnded;

    private void Awake()
    {
        ghostMat.SetFloat("_Level", 1f);
    }

    private void Update()
    {
        ghostMat.SetFloat("_Level", Mathf.Lerp(ghostMat.GetFloat("_Level"), dissolveLevel, Time.deltaTime * 2f));
    }

    public void ShowGhosts(bool state)
    {
        if (state)
        {
            dissolveLevel = 0f;
        }
        else
        {
            dissolveLevel = 1f;
        }
    }

    public void CheckGhostMatch()
    {
        FurniGhost[] furniGhosts = gameObject.GetComponentsInChildren<FurniGhost>();
        foreach(FurniGhost ghost in furniGhosts)
        {
            if (!ghost.matched)
            {
                return;
            }
        }
        // The flag keeps repeated trigger calls from starting the transition more than once.
        if (!levelEnded)
        {
            levelEnded = true;
            StartCoroutine(GameManager.instance.LoadNextLevel());
        }
    }
}
