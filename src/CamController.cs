/*
 * Turns raw mouse motion into a first-person look each frame: horizontal motion adds to yaw,
 * vertical motion changes a clamped pitch, the camera takes both angles and the orientation
 * transform takes yaw only.
 */
using UnityEngine;

public class CamController : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        
    }
    // Update is called once per frame
    private void Update()
    {
        CameraMovement();
    }
    private void CameraMovement()
    {
        float mouseInputX = Input.GetAxisRaw("Mouse X") * Time.deltaTime * sensX;
        float mouseInputY = Input.GetAxisRaw("Mouse Y") * Time.deltaTime * sensY;

        yRotation += mouseInputX;
        

        xRotation -= mouseInputY;
        // Pitch stays between -75 and 75 degrees, so a value of 80 becomes 75.
        xRotation = Mathf.Clamp(xRotation,-75f,75f);
        transform.rotation = Quaternion.Euler(xRotation,yRotation, 0f);
        // Orientation takes only yaw, so its forward direction stays level.
        orientation.rotation = Quaternion.Euler(0f, yRotation, 0f);
    }
    
    [SerializeField]
    private float sensX;
    [SerializeField]
    private float sensY;
    [SerializeField]
    protected Transform orientation;
    protected float xRotation;
    protected float yRotation;

}
