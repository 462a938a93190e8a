/*
 * When an object tagged Player enters this trigger, it shows the bomb model and the save point,
 * then deactivates its own object so the swap runs once.
 */
using UnityEngine;

public class BombPlaced : MonoBehaviour
{
    [SerializeField] private GameObject _bombModel;
    [SerializeField] private GameObject _savePoint;

    void Start()
    {

    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            _bombModel.SetActive(true);
            _savePoint.SetActive(true);
            gameObject.SetActive(false);

        }
    }
}
