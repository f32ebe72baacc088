/*
 * Hands this object's children to its parent, or to the scene root when it has none, then destroys
 * the object itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class DetachChildrenAndDestroy : MonoBehaviour
{
    void Start()
    {
        if (transform.parent == null)
        {
            transform.DetachChildren();
        }
        else
        {
            // Copy the children first, because reparenting while enumerating the transform would
            // alter it.
            var childList = new List<Transform>();
            foreach (Transform child in transform)
                childList.Add(child);
            foreach (Transform child in childList)
                child.parent = transform.parent;
        }
        Destroy(gameObject);
    }
}
