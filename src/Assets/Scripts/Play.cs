/*
 * Turns the attached button into a start control. On click it disables itself, rotates truc about
 * z from 359 down to 295 degrees one degree at a time, and loads the scene whose build index is
 * zingzing3000.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Play : MonoBehaviour
{
    [SerializeField] GameObject truc;
    [SerializeField][Tooltip("Il n'y a pas de Kokumo dans ce village, non. Kokumo? Non...")] int zingzing3000;
    Button button;

    // Start is called before the first frame update
    void Start()
    {
        button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(StartGame);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void StartGame(){
        button.interactable = false;
        StartCoroutine(Animation());
        // The load starts at the same time as the rotation coroutine, so the animation may be cut
        // short once the new scene activates.
        SceneManager.LoadSceneAsync(zingzing3000);
    }

    IEnumerator Animation(){
        truc.transform.eulerAngles = new Vector3(truc.transform.eulerAngles.x, truc.transform.eulerAngles.y, 359);
        while(truc.transform.eulerAngles.z > 295){
            truc.transform.eulerAngles -= new Vector3(0, 0, 1);
            // A wait this short still resumes only on a later frame, so the rotation advances
            // about one degree per frame.
            yield return new WaitForSeconds(.001f);
        }
    }
}
