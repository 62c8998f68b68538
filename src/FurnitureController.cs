/*
 * Selects furniture by mouse click and moves the selected piece one grid step at a time. Releasing
 * the button over a Furniture-layer collider deselects the previous piece and selects the hit one.
 * The four direction methods all call MoveTowards, which box-casts ahead first and cancels the
 * step if furniture or a wall lies within one step.
 */
using UnityEngine;

public class FurnitureController : MonoBehaviour
{
    public Transform selectedFurniture;
    public float gridMovement = 6f;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if(Physics.Raycast(ray, out RaycastHit hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Furniture")))
            {
                if (selectedFurniture)
                    selectedFurniture.GetComponent<Furniture>().Deselect();
                SetSelectedFurniture(hit.collider.transform);
            }
        }
    }

    public void SetSelectedFurniture(Transform furniture)
    {
        selectedFurniture = furniture;
        selectedFurniture.GetComponent<Furniture>().Select();
    }

    public void MoveForward()
    {
        MoveTowards(Vector3.forward);
    }

    public void MoveBackwards()
    {
        MoveTowards(Vector3.back);
    }

    public void MoveRight()
    {
        MoveTowards(Vector3.right);
    }

    public void MoveLeft()
    {
        MoveTowards(Vector3.left);
    }

    public void MoveTowards(Vector3 dir)
    {
        if (CheckCollision(dir))
            return;
        // The step is in world space and is gridMovement long, 6 units by default, whatever the
        // piece's rotation.
        selectedFurniture.transform.position += dir * gridMovement;
    }
    
    private bool CheckCollision(Vector3 dir)
    {
        BoxCollider collider = selectedFurniture.GetComponent<BoxCollider>();
        // The half extents are a quarter of the collider's local size, so the box is half the
        // collider's width. It travels gridMovement units, the same distance as one step, from the
        // piece's boxCast point.
        if (Physics.BoxCast(selectedFurniture.GetComponent<Furniture>().boxCast.position, collider.size * 0.25f, dir, out RaycastHit hit,
                            Quaternion.identity, gridMovement, 1 << LayerMask.NameToLayer("Furniture") | 1 << LayerMask.NameToLayer("Wall")))
        {
            return true;
        }
        return false;
    }
}
