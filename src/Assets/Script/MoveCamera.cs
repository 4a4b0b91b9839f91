/*
 * Each frame while go is positive, moves the main camera toward endPoint by up to speedster units,
 * measured from cam's position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveCamera : MonoBehaviour
{
    public GameObject endPoint;
    public int go;
    public float speedster;

    public Camera cam;

    public MoveCamera()
    {
    }

    void Start()
    {
        go = 1;
    }

    void Update()
    {
        if (go > 0)
            Camera.main.transform.position = Vector3.MoveTowards(cam.transform.position, endPoint.transform.position, speedster);
    }
}
