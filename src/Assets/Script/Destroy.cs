/*
 * Removes this GameObject when a collider tagged Player enters its trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Destroy : MonoBehaviour {

	public Destroy()
	{
	}
    void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Player")
        {
            Destroy(gameObject);
        }
    }
}
