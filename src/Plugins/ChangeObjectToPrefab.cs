/*
 * Editor tool that also runs in edit mode. When doIt is ticked, every listed transform is replaced
 * by an instance of prefab at the same position and rotation, parented here and named after the
 * prefab, and doIt is then cleared. With no list set, Start gathers all children carrying a Tree
 * component.
 */
using UnityEngine;
using System.Linq;




[ExecuteInEditMode]
public class ChangeObjectToPrefab : MonoBehaviour
{

    public Transform[] objects;
    public Object prefab;
    public bool doIt;
    // Use this for initialization
    void Start()
    {
        if (objects == null || objects.Length == 0)
        {
            objects = GetComponentsInChildren<Tree>().Select(ob => ob.GetComponent<Transform>()).ToArray();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (doIt)
        {
            for (int i = 0; i < objects.Length; i++)
            {
                var copyPos = objects[i];
                var o = Instantiate(prefab, copyPos.position, copyPos.rotation) as GameObject;
                o.name = prefab.name;
                o.transform.parent = transform;
                // DestroyImmediate is used because deferred Destroy does not act in edit mode.
                DestroyImmediate(objects[i].gameObject);
            }


            // Clearing the flag makes the replacement run once per tick of the box.
            doIt = false;
        }
    }
}
