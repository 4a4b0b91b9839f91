/*
 * Acts as a pressure switch in the cable network whenever Token is null. When the player enters,
 * the button model is lowered and startIlluminate is raised. While the player stays, the switch is
 * marked as emitting and Illuminate runs for each output. When the player leaves, the button rises
 * and endIlluminate is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Switch : Cable
{
    [SerializeField] private GameObject button;
    GameObject player;
    public GameObject Token;
    public GameObject distribute;

    

    void Awake()
    {
        // The base Awake runs first, then distribute stays hidden until a player triggers the
        // switch.
        base.Awake();
        distribute.SetActive(false);
    }

    void Start()
    {
        player = GameObject.Find("player");
        // Emiter is cleared before base.Start runs, so the switch starts as not emitting.
        Emiter = false;
        base.Start();
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // Any assigned Token makes all three trigger handlers do nothing.
            if(Token == null)
            {
                StartCoroutine(Press());
                startIlluminate(this, System.EventArgs.Empty);
                distribute.SetActive(true);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if(other.tag == "Player")
        {
            if(Token == null)
            {
                Emiter = true;
                // OnTriggerStay fires every physics step, so a new Illuminate coroutine starts for
                // each output on each step.
                foreach(GameObject gm in Output)
                {
                    StartCoroutine(Illuminate(gm));
                }
                distribute.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player")
        {
            if(Token == null)
            {
                StartCoroutine(Release());
                endIlluminate(this, System.EventArgs.Empty);
                // Exit also shows distribute rather than hiding it, so once revealed it stays
                // visible.
                distribute.SetActive(true);
            }
        }
    }

    IEnumerator Press()
    {
        // Each step moves 0.2 units every 0.01 s, so from y = 3 it takes about ten steps to reach
        // 1.
        while(button.transform.position.y > 1f)
        {
            button.transform.position -= new Vector3(0f,0.2f,0f);
            yield return new WaitForSeconds(0.01f);
        }
    }

    IEnumerator Release()
    {
        while(button.transform.position.y < 3f)
        {
            button.transform.position += new Vector3(0f,0.2f,0f);
            yield return new WaitForSeconds(0.01f);
        }
    }
}
