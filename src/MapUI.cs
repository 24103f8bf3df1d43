/*
 * Map screen UI layer whose Start and Update do nothing.
 */
using UnityEngine;

public class MapUI : UILayer
{
    private void Start()
    {
    }

    private void Update()
    {
    }

}
