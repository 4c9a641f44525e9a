using UnityEngine;

public class PickUpWeapon : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        // The held weapon stays hidden until this pickup is used.
        playerWeapon.SetActive(false);
        pickUpText.SetActive(false);
    }
    // Update is called once per frame
    private void Update()
    {
        EquipWeapon();
    }
    //Funtion enabling pickup and functions of the weapon on pick up by making it active and
    //set the variables needed in the WeaponScript to true
    private void EquipWeapon()
    {
        // GetKeyDown fires once per press; combined with disabling this object, the weapon equips
        // only once.
        if(Input.GetKeyDown(KeyCode.E) && inRange)
        {
            Debug.Log("E pressed");
            playerWeapon.SetActive(true);
            gameObject.SetActive(false);
            // Both flags are needed; WeaponScript fires only when equipped and ready.
            weaponScript.isWeaponEquipped = true;
            weaponScript.readyToShoot = true;
            pickUpText.gameObject.SetActive(false);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Only the Player tag shows the prompt.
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
    private GameObject playerWeapon;
    [SerializeField]
    private GameObject pickUpText;
    [SerializeField]
    private WeaponScript weaponScript;
    private bool inRange;
}
