/*
 * An empty component: Start and Update have no body.
 */
using UnityEngine;

public class FightingEffects : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
