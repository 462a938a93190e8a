/*
 * Shows or hides the ship and fire objects from two saved PlayerPrefs flags. The static Inst is
 * set in Awake, so other scripts can call ShipActivator after they change a flag.
 */
using UnityEngine;

public class ShipController : MonoBehaviour
{
    [SerializeField] GameObject _megatronShip;
    [SerializeField] GameObject _fires;

    public static ShipController Inst;

    private void Awake()
    {
        Inst = this;
    }
    void Start()
    {
        ShipActivator();
    }

    public void ShipActivator()
    {
        // GetInt returns 0 for a missing key, so each object stays hidden until its flag is saved
        // as 1 or more.
        if (PlayerPrefs.GetInt("SpaceShipEnabled") >= 1)
        {
            _megatronShip.SetActive(true);
        }
        else
        {
            _megatronShip.SetActive(false);
        }

        if (PlayerPrefs.GetInt("FireShipEnabled") >= 1)
        {
            _fires.SetActive(true);
        }
        else
        {
            _fires.SetActive(false);
        }
    }
}
