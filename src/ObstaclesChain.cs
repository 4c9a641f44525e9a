using UnityEngine;

public class ObstaclesChain : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        player = GameObject.Find("Orientation");
        cameraView = Camera.main;
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
    /// <summary>
    /// Fires on exit and never destroys itself, so every pass spawns another bubble.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Instantiate(speechBubble, SpawnPos(), Quaternion.identity);
        }
    }
    //Managing position of the speech bubble spawn to make spawn behind object if spawnpos is
    //to close to the player.
    private Vector3 SpawnPos()
    {
        float range = BubbleSpawnRandomizer();
        Vector3 spawnPos;
        Ray viewRay = cameraView.ViewportPointToRay(new Vector3(.5f, .5f, 0));
        RaycastHit rayHit;

        // A hit nearer than the random range halves the distance so the bubble stays before the
        // obstacle.
        if (Physics.Raycast(viewRay, out rayHit) && rayHit.distance < range)
        {
            Debug.Log("Raydist:" + rayHit.distance);
            // Midpoint between the orientation object and the hit point.
            spawnPos = player.transform.position + (rayHit.point - player.transform.position) / 2;
        }
        else
        {
            Debug.Log("Raydist:" + rayHit.distance);
            // Without a close hit, spawns the chosen 3 to 7 units along the view centre.
            spawnPos = viewRay.GetPoint(range);
        }

        return spawnPos;
    }
    //Randomize range for distance to spawn.
    private float BubbleSpawnRandomizer()
    {
        // Range is picked per spawn, so repeated bubbles land at varied distances.
        float randomizedRange = Random.Range(3f, 7f);
        Debug.Log("Range:" + randomizedRange);
        return randomizedRange;
    }

    [SerializeField]
    private GameObject speechBubble;
    [SerializeField]
    private GameObject player;
    [SerializeField]
    private Camera cameraView;
}
