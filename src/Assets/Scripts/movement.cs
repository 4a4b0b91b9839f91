/*
 * Moves the object in one-unit steps. Every 0.05 s a coroutine reads W, S, A or D, shifts the
 * object along z or x, sets the animator's Move flag and plays a random clip from audio while
 * moving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class movement : MonoBehaviour
{
    public AudioSource source;
    [SerializeField] private Animator a; 
    private bool move;
    public List<AudioClip> audio = new List<AudioClip>();

    void Start()
    {
        StartCoroutine(movementTick());
    }


    void Update()
    {
    }

    

    void moveTop()
    {
        gameObject.transform.position = gameObject.transform.position + new Vector3(0, 5, 0);
    }

    void moveForward(int axis)
    {
        gameObject.transform.position = gameObject.transform.position + (new Vector3(0, 0, 1) * axis);
    }

    

    void moveRight(int axis)
    {
        gameObject.transform.position = gameObject.transform.position + (new Vector3(1, 0, 0) * axis);
    }

    IEnumerator movementTick()
    {
        while (true)
        {
            move = true;
            // Only one direction is applied per tick; with several keys held, the first of W, S,
            // A, D wins, so there is no diagonal move.
            if(Input.GetKey(KeyCode.W)) moveForward(1);
            else if(Input.GetKey(KeyCode.S)) moveForward(-1);
            else if(Input.GetKey(KeyCode.A)) moveRight(-1);
            else if(Input.GetKey(KeyCode.D)) moveRight(1);
            else move = false;

            a.SetBool("Move", move);

            // The integer Random.Range excludes its maximum, so indices 0 to 5 are drawn and audio
            // must hold at least six clips.
            if (move) {source.PlayOneShot(audio[Random.Range(0,6)]);}

            yield return new WaitForSeconds(.05f);
        }
    }
}
