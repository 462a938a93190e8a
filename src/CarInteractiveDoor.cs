/*
 * Swings a vehicle door between its start rotation and a rotation 90 degrees about the vehicle's
 * up axis. Start captures both rotations. Setting IsOpened animates the door with a coroutine when
 * it is active, or snaps it straight to the end rotation when it is inactive, because coroutines
 * cannot start on an inactive object.
 */
using UnityEngine;
using System.Collections;


public class CarInteractiveDoor : MonoBehaviour
{
    private bool _isOpened;
    private Quaternion _closedRot = new Quaternion();
    private Quaternion _openedRot = new Quaternion();

    public bool IsOpened
    {
        get { return _isOpened; }
        set
        {
            // Setting the same value again starts no animation, so a door that is already open is
            // not replayed.
            if (_isOpened != value)
            {
                if (value)
                {
                    if (!gameObject.activeInHierarchy)
                        transform.localRotation = _openedRot;
                    else
                        StartCoroutine(OpenDoor());
                }
                else
                {
                    if (!gameObject.activeInHierarchy)
                        transform.localRotation = _closedRot;
                    else
                        StartCoroutine(CloseDoor());
                }
            }
            _isOpened = value;
        }
    }

    private void Start()
    {
        _closedRot = transform.localRotation;
        // The door's position in the vehicle root's local space picks the hinge direction: a door
        // on the negative-x side opens with +90 degrees, the other side with -90.
        if (transform.root.InverseTransformPoint(transform.position).x < 0.0f)
            _openedRot = transform.localRotation * Quaternion.AngleAxis(90, transform.InverseTransformVector(transform.root.up));
        else
            _openedRot = transform.localRotation * Quaternion.AngleAxis(-90, transform.InverseTransformVector(transform.root.up));
    }

    private IEnumerator OpenDoor()
    {
        float lerpVol = 0.0f;
        while (lerpVol < 1.0f)
        {
            // With a fixed step of 0.02 s, lerpVol grows by 0.06 per step, so the swing takes 17
            // steps, about a third of a second.
            lerpVol += Time.fixedDeltaTime * 3;
            transform.localRotation = Quaternion.Lerp(_closedRot, _openedRot, lerpVol);
            yield return new WaitForFixedUpdate();
        }
        // Lerp on the last step can land past 1, so the rotation is set to the exact end value.
        transform.localRotation = _openedRot;
    }

    private IEnumerator CloseDoor()
    {
        float lerpVol = 0.0f;
        while (lerpVol < 1.0f)
        {
            lerpVol += Time.fixedDeltaTime * 3;
            transform.localRotation = Quaternion.Lerp(_openedRot, _closedRot, lerpVol);
            yield return new WaitForFixedUpdate();
        }
        transform.localRotation = _closedRot;
    }
}
