/*
 * Destroys its GameObject on the first frame in which every ParticleSystem on it or its children
 * reports stopped; if none exist, this happens on the first Update.
 */
using UnityEngine;

public class ParticleSystemAutoDestroy : MonoBehaviour
{
    ParticleSystem[] particleSystems;
    void Start()
    {
        particleSystems = transform.GetComponentsInChildren<ParticleSystem>();
    }
    void Update()
    {
        bool isAllStopped = true;
        for (int i = 0; i < particleSystems.Length; i++)
        {
            if (particleSystems[i].isStopped == false)
                isAllStopped = false;
        }
        if (isAllStopped)
        {
            Destroy(gameObject);
        }
    }
}
