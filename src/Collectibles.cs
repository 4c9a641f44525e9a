/*
 * Lets the player pick up an item with E while inside its trigger. Entering and leaving the
 * trigger set a range flag and show or hide the prompt, and a pickup adds one to GameManager's
 * general count and hides the item.
 */
using UnityEngine;

public class Collectibles : MonoBehaviour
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
        PickUpCollecible();
    }
    private void PickUpCollecible()
    {
        // Fires on the frame E is released, and only while the player is still inside the trigger.
        if(Input.GetKeyUp(KeyCode.E) && inRange)
        {
            gameManager.PlusOneCollectible();
            // An inactive object no longer runs Update, so one item is counted only once.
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
