/*
 * Sets a layer on a GameObject and then, by depth-first recursion, on every object below it.
 */
using UnityEngine;

public static class IcyUtils
{
    public static void ChangeLayersRecursively(GameObject obj, int layer)
    {
        obj.layer = layer;

        for (int i = 0; i < obj.transform.childCount; i++)
        {
            ChangeLayersRecursively(obj.transform.GetChild(i).gameObject, layer);
        }
    }
}
