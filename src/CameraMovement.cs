/*
 * Pans the main camera along its x and z axes while the left mouse button is held. Each frame's
 * pointer change is divided by the screen's pixel size taken at Start, so a 50 px drag on a 1000
 * px wide screen gives delta.x 0.05, and with sensibility 100 the camera x drops by 5.
 */
using DG.Tweening;
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public float sensibility = 100;
    private Vector3 lastMousePosition;
    private bool isMoving;
    private Vector2 cameraDimensions;

    // Start is called before the first frame update
    void Start()
    {
        cameraDimensions = new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight);
    }

    // Update is called once per frame
    void Update()
    {
        // The press frame only records the baseline, so the first pan happens on the next held
        // frame and is measured from the press point.
        if (!isMoving)
        {
            if (Input.GetMouseButtonDown(0))
            {
                lastMousePosition = RelativeVector(Input.mousePosition, cameraDimensions);
                isMoving = true;
            }
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                Vector3 newMousePosition = RelativeVector(Input.mousePosition, cameraDimensions);
                Vector3 delta = newMousePosition - lastMousePosition;
                lastMousePosition = RelativeVector(Input.mousePosition, cameraDimensions);

                if (delta == Vector3.zero)
                    return;

                Vector3 currentCam = Camera.main.transform.localPosition;
                // Moving the pointer up the screen lowers world z, and moving it right lowers x,
                // so the scene appears to follow the pointer.
                Camera.main.transform.localPosition = new Vector3(currentCam.x - delta.x * sensibility,
                                                                    currentCam.y,
                                                                    currentCam.z - delta.y * sensibility);
            }
        }

        // This is checked in both states, so a release always ends the drag and the next press
        // starts a new baseline.
        if (Input.GetMouseButtonUp(0))
        {
            isMoving = false;
        }
    }

    private Vector3 RelativeVector(Vector3 vector, Vector3 baseVector)
    {
        return new Vector3(vector.x / baseVector.x, vector.y / baseVector.y, vector.z / baseVector.z);
    }
}
