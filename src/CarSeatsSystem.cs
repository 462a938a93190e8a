/*
 * Provides a vehicle's driver seat and its two entry points, and builds fallback transforms at
 * Start for any that are not assigned. Start also finds the largest renderer under the vehicle
 * root and stores how high its bounds reach above the seat. The driver object follows this
 * component: it is hidden on disable, shown on enable and destroyed with it. Clearing HumanDriver
 * zeroes the inputs of the parent GTAVehicleAdapter.
 */
using UnityEngine;


public class CarSeatsSystem : MonoBehaviour
{

    [SerializeField] private Transform _driverEnterPoint;
    [SerializeField] private Transform _driverPassangerEnterPoint;
    [SerializeField] private Transform _driverSeatPlace;
    [SerializeField] private CarInteractiveDoor _driverDoor;
    [SerializeField] private CarInteractiveDoor _driverPassangerDoor;

    public Transform DriverEnterPoint { get { return _driverEnterPoint; } }
    public Transform DriverPassangerEnterPoint { get { return _driverPassangerEnterPoint; } }
    public Transform DriverSeatPlace { get { return _driverSeatPlace; } }
    public CarInteractiveDoor DriverDoor { get { return _driverDoor; } }
    public CarInteractiveDoor DriverPassangerDoor { get { return _driverPassangerDoor; } }
    public bool IsCharVisible { get { return _isCharVisible; } }
    public float DistDriverSitPlaseToRoof { get { return _distDriverSitPlaseToRoof; } }
    float _distDriverSitPlaseToRoof;
    private Transform _humanDriver;
    private bool _isCharVisible = true;

    /// <summary>
    /// Volume as the product of the three sizes; any axis of size zero gives 0.
    /// </summary>
    private float GetBoundsVolume(Bounds bounds)
    {
        return bounds.size.x * bounds.size.y * bounds.size.z;
    }

    public Transform HumanDriver
    {
        get { return _humanDriver; }
        set
        {
            _humanDriver = value;
            // When the driver is cleared, steering, throttle and brake are reset so the last input
            // does not persist.
            if (_humanDriver == null)
            {
                GetComponentInParent<GTAVehicleAdapter>().HorizontalAxis = 0.0f;
                GetComponentInParent<GTAVehicleAdapter>().VerticalAxis = 0.0f;
                GetComponentInParent<GTAVehicleAdapter>().BrakeAxis = 0.0f;
                return;
            }
        }
    }


    private void RecalcDistDriverSitPlaseToRoof(Bounds bounds)
    {
        // Vertical offset from the seat to the bounds center, plus the full bounds height. For
        // example, a center at y 1.0, a seat at 0.5 and a height of 1.5 give 2.0.
        _distDriverSitPlaseToRoof = (bounds.center - DriverSeatPlace.position).y + bounds.size.y;
    }
    private void OnDestroy()
    {
        if (HumanDriver)
        {
            Destroy(HumanDriver.gameObject);
        }
    }
    private void OnDisable()
    {
        if (HumanDriver)
        {
            HumanDriver.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        if (HumanDriver)
        {
            HumanDriver.gameObject.SetActive(true);
        }
    }


    void Start()
    {
        // The fallback seat must exist before the bounds loop and the entry points, since both
        // read _driverSeatPlace. It sits 0.5 units below this transform, and the character is
        // marked not visible.
        if (_driverSeatPlace == null)
        {
            _isCharVisible = false;
            GameObject pointSit = new GameObject("point");
            pointSit.transform.SetParent(transform);
            pointSit.transform.localPosition = Vector3.zero;
            pointSit.transform.position -= transform.up * 0.5f;
            pointSit.transform.localEulerAngles = Vector3.zero;
            _driverSeatPlace = pointSit.transform;
        }

        // The bounds start with zero volume, so the first renderer with a positive volume replaces
        // them. The strict comparison keeps the earlier renderer when two have the same volume.
        Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);

        // Passing true includes renderers on inactive objects under the vehicle root.
        foreach (Renderer r in transform.root.GetComponentsInChildren<Renderer>(true))
        {
            if (GetBoundsVolume(bounds) < GetBoundsVolume(r.bounds))
            {
                bounds = r.bounds;
                RecalcDistDriverSitPlaseToRoof(r.bounds);
            }
        }


        if (_driverEnterPoint == null)
        {
            GameObject pointEnter = new GameObject("point");
            pointEnter.transform.SetParent(transform);
            pointEnter.transform.localPosition = Vector3.zero;
            // The driver entry point sits 1.5 units toward this transform's left and is turned to
            // face the seat; the passenger point mirrors it to the right.
            pointEnter.transform.position = pointEnter.transform.position - transform.right * 1.5f;
            pointEnter.transform.localEulerAngles = Vector3.zero;
            pointEnter.transform.LookAt(_driverSeatPlace);

            _driverEnterPoint = pointEnter.transform;
        }

        if (_driverPassangerEnterPoint == null)
        {
            GameObject pointEnter = new GameObject("point");
            pointEnter.transform.SetParent(transform);
            pointEnter.transform.localPosition = Vector3.zero;
            pointEnter.transform.position = pointEnter.transform.position + transform.right * 1.5f;
            pointEnter.transform.localEulerAngles = Vector3.zero;
            pointEnter.transform.LookAt(_driverSeatPlace);

            _driverPassangerEnterPoint = pointEnter.transform;
        }
    }

    void Update()
    {

    }
}
