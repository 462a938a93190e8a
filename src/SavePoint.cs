/*
 * When the Player enters this trigger, it spawns the particle prefab at the bomb place and marks
 * the parent quest as completed successfully.
 */
using UnityEngine;

public class SavePoint : MonoBehaviour
{
    [SerializeField] private Transform _bombPlace;
    [SerializeField] private GameObject _prefabParticles;
    
    void Start()
    {

    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            GameObject go = Instantiate(_prefabParticles, _bombPlace.position, _bombPlace.rotation);
           // The spawned effect is removed two seconds later.
           Destroy(go, 2);
            

            GetComponentInParent<BaseQuest>().Completed(true);
        }
    }
}
