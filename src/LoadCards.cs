/*
 * Loads or creates the saved item collections when its object awakes.
 */
using UnityEngine;

public class LoadCards : MonoBehaviour {

    private void Awake()
    {
        ItemsController.LoadItems();
    }
}
