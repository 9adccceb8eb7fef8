using UnityEngine;

/// <summary>
/// Drags objects tagged "Flower" at constant camera depth; once this object rises above otherOne,
/// it is replaced by nextOne.
/// </summary>
public class DragDropScript : MonoBehaviour
{
    GameObject getTarget;
    bool isMouseDragging;
    Vector3 offsetValue;
    Vector3 positionOfScreen;

    int i;
    public GameObject otherOne;
    public GameObject nextOne;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {

            RaycastHit hitInfo;
            getTarget = ReturnClickedObject(out hitInfo);
            if (getTarget != null)
            {
                isMouseDragging = true;
                //Convert world position to screen position.
                positionOfScreen = Camera.main.WorldToScreenPoint(getTarget.transform.position);
                // The offset keeps the grab point under the cursor, so the object doesn't jump to
                // centre on it.
                offsetValue = getTarget.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, positionOfScreen.z));
            }

        }

        // Checked every frame, dragged or not; after Destroy the rest of this frame still runs.
        if(this.transform.position.y > otherOne.gameObject.transform.position.y)
        {
            nextOne.gameObject.SetActive(true);
            Destroy(gameObject);
        }

        //Mouse button up, dragging finished
        if (Input.GetMouseButtonUp(0))
        {
            isMouseDragging = false;
        }

        if (isMouseDragging)
        {
            //Track mouse position.
            Vector3 currentScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, positionOfScreen.z);

            //Convert screen position to world position with offset changes.
            Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenSpace) + offsetValue;

            //It will update target gameobject's current postion.
            getTarget.transform.position = currentPosition;



        }
    }
    //Method to Return Clicked Object
    GameObject ReturnClickedObject(out RaycastHit hit)
    {
        GameObject target = null;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Multiplying the direction by 10 doesn't limit distance; with no maxDistance argument the
        // ray is unbounded.
        if (Physics.Raycast(ray.origin, ray.direction * 10, out hit))
        {
                if (hit.collider.gameObject.CompareTag("Flower"))
            {
                target = hit.collider.gameObject;
            }
        }
        return target;
    }

}
