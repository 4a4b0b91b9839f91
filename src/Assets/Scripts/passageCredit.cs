/*
 * Loads the scene at build index 2 asynchronously when a Player-tagged collider enters the
 * trigger.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class passageCredit : MonoBehaviour
{
    private void OnTriggerEnter(Collider Other)
    {
        if(Other.tag == "Player")
        {
            SceneManager.LoadSceneAsync(2);
        }
    }
}
