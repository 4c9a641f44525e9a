using UnityEngine;

public class StickToPlayer : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        
    }
    // Update is called once per frame
    private void Update()
    {
        // Runs every frame to follow the camera point with no lag.
        transform.position = cameraPos.position;
    }
    public Transform cameraPos;
}
