/*
 * Shows or hides a piece's selection particles and holds its box-cast origin.
 */
using UnityEngine;

public class Furniture : MonoBehaviour
{
    public GameObject particles;
    public Transform boxCast;

    public void Select()
    {
        particles.SetActive(true);
    }

    public void Deselect()
    {
        particles.SetActive(false);
    }

}
