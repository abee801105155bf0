/*
 * When IsFree is set, deactivates every object in ObjToDisable once at Start; otherwise it does
 * nothing.
 */
using UnityEngine;

public class FreeVersionHandler : MonoBehaviour
{
    public bool IsFree;
    public GameObject[] ObjToDisable; 

    void Start()
    {
        if (IsFree)
        {
            for (int i = 0; i < ObjToDisable.Length; i++)
            {
                ObjToDisable[i].SetActive(false);
            }
        }
    }

    void Update()
    {

    }
}
