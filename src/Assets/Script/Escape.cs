/*
 * On the frame Escape is pressed, starts loading the scene at build index 0 asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Escape : MonoBehaviour {

	public Escape()
	{
	}
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadSceneAsync(0);
        }
        
    }
}
