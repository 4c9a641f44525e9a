using UnityEngine;

public class Obstacles : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        // Bubble placement measures from the object named "Orientation", not the camera.
        player = GameObject.Find("Orientation");
        cameraView = Camera.main;
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Instantiate(speechBubble, SpawnPos(), Quaternion.identity);
            // The trigger removes itself, so each obstacle spawns only one bubble.
            Destroy(gameObject);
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

        // A wall closer than the random range pulls the spawn to half the way there, keeping it in
        // front.
        if (Physics.Raycast(viewRay, out rayHit) && rayHit.distance < range)
        {
            Debug.Log("Raydist:"+rayHit.distance);
            // With a hit 4 units away, the bubble appears 2 units toward it.
            spawnPos = player.transform.position + (rayHit.point - player.transform.position) / 2;
        }
        else
        {
            Debug.Log("Raydist:" + rayHit.distance);
            // With nothing in between, the bubble sits at the random range along the view ray.
            spawnPos = viewRay.GetPoint(range);
        }

        return spawnPos;
    }
    //Randomize range for distance to spawn.
    private float BubbleSpawnRandomizer()
    {
        // Float Random.Range gives a distance from 3 to 7 units.
        float randomizedRange = Random.Range(3f, 7f);
        Debug.Log("Range:"+ randomizedRange);
        return randomizedRange;
    }

    [SerializeField]
    private GameObject speechBubble;
    [SerializeField]
    private GameObject player;
    [SerializeField]
    private Camera cameraView;

}
