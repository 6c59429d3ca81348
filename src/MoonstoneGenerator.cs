/*
 * Places a pooled moonstone at a given spot; each Awake overwrites instance, so it refers to the
 * latest scene's generator.
 */
using UnityEngine;

public class MoonstoneGenerator : MonoBehaviour
{
    public static MoonstoneGenerator instance;

    public ObjectPooling moonstonePool;

    private void Awake()
    {
        instance = this;
    }

    public void SpawnMoonstones(Vector3 startPos)
    {
        GameObject moonstone = moonstonePool.GetPooledObject();
        // The position is set before activation, so the stone does not appear at its old place.
        moonstone.transform.position = startPos;

        moonstone.SetActive(true);           
    }
}
