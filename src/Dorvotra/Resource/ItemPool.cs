/*
 * Hands out list items by prefab name. A hidden free item whose name starts with that name is
 * reused first; otherwise the prefab is loaded and instantiated. RecyleItem hides items and marks
 * them free, and SetActive toggles every item the pool ever made, whether free or in use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dorvotra.Resource
{
    /// <summary>
    /// Keeps list items made from prefabs under UI/ so that a list reuses them instead of making new
    /// ones.
    /// </summary>
    public class ItemPool
    {
        private List<GameObject> items = new List<GameObject>();
        private List<GameObject> freeItems = new List<GameObject>();

        public GameObject GetItem(string name)
        {
            // The match is by prefix because an instantiated copy's name gets a suffix after the
            // prefab name. Destroyed items compare equal to null and are skipped.
            GameObject item = freeItems.Find(i => i != null && i.name.StartsWith(name));
            if (item != null)
            {
                freeItems.Remove(item);
            }
            else
            {
                item = Object.Instantiate(Resources.Load("UI/" + name)) as GameObject;
                items.Add(item);
            }
            item.SetActive(true);
            return item;
        }

        public void RecyleItem(List<GameObject> list)
        {
            foreach (GameObject item in list)
            {
                item.SetActive(false);
                freeItems.Add(item);
            }
        }

        public void SetActive(bool isActive)
        {
            foreach (GameObject item in items)
            {
                if (item != null)
                {
                    item.SetActive(isActive);
                }
            }
        }
    }
}
