using UnityEngine;

/// <summary>
/// On a left click, raycasts from the cursor and remembers the hit object if it is tagged
/// "Interactable".
/// </summary>
public class PointerLogic : MonoBehaviour
{

    // We declare variables
    public Camera camera;

    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 curScreenPoint;
    private Vector3 curPosition;

    /// <summary>
    /// Kept until another interactable object is clicked.
    /// </summary>
    private GameObject pickedupItem;

    // Update is called once per frame
    void Update()
    {
        screenPoint = camera.WorldToScreenPoint(Input.mousePosition); // We calculate Vector3 position of where our pointer is

        offset = Input.mousePosition - camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - 2)); // We calculate offset from our pointer to the object that interacts

        // When we click on any tagged object, we assign that object to the script
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePos = Input.mousePosition; // We get our pointer's current position

            Ray ray = camera.ScreenPointToRay(mousePos); // We cast a ray into the scene, from our screen
            // Infinite distance, but only objects with colliders can be hit.
            if (Physics.Raycast(ray, out RaycastHit hit, float.PositiveInfinity)) // If the ray hits something
            {
                Debug.Log(hit.transform.position); // We display notification where that something is located
                GameObject pickedUpObj = hit.transform.gameObject; // And take it's object

                // A hit on an untagged object leaves the previously picked item unchanged.
                if (pickedUpObj.tag == "Interactable") // If tag is "Interactable"
                    assignItem(pickedUpObj); // We assign our object clicked on

                else return;
            }
        }

    }

    // Simple function to assign an item
    public void assignItem(GameObject objectToPickup)
    {
        pickedupItem = objectToPickup;
        Debug.Log("Picked up: " + pickedupItem);
    }
}
