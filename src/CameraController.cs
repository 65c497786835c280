using UnityEngine;

/// <summary>
/// Pans the camera along x with A/D and zooms with the scroll wheel by changing the field of view.
/// </summary>
public class CameraController : MonoBehaviour
{
    // We declare variables
    Transform minXPosition;
    Transform maxXPosition;
    Vector3 initialPosition;

    private void Start()
    {
        // We set the initial position of our camera
        initialPosition = new Vector3(0.25f, 1.45f, -0.35f);
    }

    // Update is called once per frame
    void Update()
    {
        // We place bounds for our camera movement
        transform.position = new Vector3(
            Mathf.Clamp(transform.position.x, -2.0f, 4.0f), 
            transform.position.y, 
            transform.position.z);

        // We detect keys for camera movement
        if (Input.GetKey(KeyCode.A)) transform.position += Vector3.left * Time.deltaTime * 2.5f;
        // Moves 2.5 units per second, and deltaTime keeps the speed the same at any frame rate.
        if (Input.GetKey(KeyCode.D)) transform.position += Vector3.right * Time.deltaTime * 2.5f;

        // We detect which direction we scrolled and set FOV accordingly
        if (Input.GetAxis("Mouse ScrollWheel") < 0 && Camera.main.fieldOfView < 70)
        {
            // One step per scroll frame keeps the field of view between 50 and 70.
            Camera.main.fieldOfView += 1;
        }
        else if (Input.GetAxis("Mouse ScrollWheel") > 0 && Camera.main.fieldOfView > 50)
        {
            Camera.main.fieldOfView -= 1;
        }
    }
}
