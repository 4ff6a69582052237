/*
 * Tracks the Animal- or Tree-tagged colliders that currently overlap the weapon's trigger. Callers
 * can fetch the first tracked object that carries a given component.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponTrigger : MonoBehaviour {
    public List<GameObject> objects;
    WeaponController weaponController;
    
    void Start () {
        weaponController = GameController.Instance.weaponController;
        // Replaces any list set in the Inspector, so tracking starts empty.
        objects = new List<GameObject>();
    }

    public T GetComponentInTrigger<T>()
    {
        for(int i = 0; i < objects.Count; i++)
        {
            if(objects[i].GetComponent<T>() != null)
            {
                return objects[i].GetComponent<T>();
            }
        }
        // Reached only when no tracked object has T; otherwise the first match in entry order is
        // returned.
        return default(T);
    }

    public void OnTriggerEnter (Collider col) {
        if (col.tag == "Animal" || col.tag == "Tree") {
            AddItem (col.gameObject);
        }
    }

    void OnTriggerExit (Collider col) {
        if (col.tag == "Animal" || col.tag == "Tree") {
            RemoveItem (col.gameObject);
        }
    }

    public void AddItem (GameObject go) {
        // A repeated enter is ignored, so each object appears at most once.
        if (!objects.Contains(go)) {
            objects.Add(go);
        }
    }

    public void RemoveItem (GameObject go) {
        if(objects.Contains(go)){
            objects.Remove(go);
        }
    }

}
