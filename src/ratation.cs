/*
 * Spins the object about the world Y axis at 30 degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class ratation : MonoBehaviour
{
    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
        transform.Rotate(0, 30 * Time.deltaTime, 0, Space.World);
    }

}
