/*
 * Spawns copies of a prefab at a set point when Pressed is called, up to MaxOfInstances alive at
 * once and no sooner than Delay seconds apart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ReleaseObjectWithButton : MonoBehaviour
{
    public GameObject ToBeInstantiated;
    public int MaxOfInstances;
    public List<GameObject> Instances;
    public Transform PositionToBeInstantiated;
    public float Delay;
    private float TimeInstantiateNext;
    
    public void Pressed()
    {
        CreateInstance();
    }

    void CreateInstance()
    {
        if (Instances == null)
            Instances = new List<GameObject>();
        CleanList();
       
        // With Max 3 and Delay 2, presses at t = 0 and t = 1 spawn only once; the next spawn needs
        // t ≥ 2.
        if (Instances.Count < MaxOfInstances && Time.time >= TimeInstantiateNext)
        {
            TimeInstantiateNext = Time.time + Delay;
            Instances.Add(Instantiate(ToBeInstantiated, PositionToBeInstantiated.position, Quaternion.identity));
           
        }
    }

    void CleanList()
    {
        // Destroyed Unity objects compare equal to null, so removing them frees slots. The i--
        // re-checks the element that shifted into index i.
        for (int i = 0; i < Instances.Count; i++)
        {
            if (Instances[i] == null)
            {
                Instances.RemoveAt(i);
                i--;
            }

        }
    }
}
