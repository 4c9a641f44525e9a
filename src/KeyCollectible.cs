/*
 * Lets the player pick up a key with E while standing in its trigger. Entering and leaving the
 * trigger set a range flag and show or hide the prompt, and a pickup adds one to GameManager's key
 * count and hides the key.
 */
using UnityEngine;

public class KeyCollectible : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        gameManager = GameObject.Find("GameManager")
            .GetComponent<GameManager>();
        pickUpText.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
        PickUpKeyCollecible();
    }
    private void PickUpKeyCollecible()
    {
        // Fires on the frame E is released, and only while the player is still inside the trigger.
        if (Input.GetKeyUp(KeyCode.E) && inRange)
        {
            gameManager.PlusKeyCollectible();
            // Once the key is inactive its Update stops running, so it is counted only once.
            gameObject.SetActive(false);
            pickUpText.SetActive(false);
        }
    }
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Player"))
        {
            pickUpText.SetActive(true);
            Debug.Log("Player found");
            inRange = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            pickUpText.SetActive(false);
            Debug.Log("left pickupRange");
            inRange = false;
        }
    }
    [SerializeField]
    private GameObject pickUpText;

    [SerializeField]
    private GameManager gameManager;
    private bool inRange;
}
