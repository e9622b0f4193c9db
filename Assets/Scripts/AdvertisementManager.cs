/*
 * Attaches to a GameObject, but its Start and OnDisable hooks are empty, so it does nothing.
 */
using UnityEngine;

public class AdvertisementManager : MonoBehaviour
{
private void Start()
{
}

private void OnDisable()
{
}
}
