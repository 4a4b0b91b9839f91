/*
 * Moves a Player-tagged collider that enters this trigger to tpEnd's position and plays a sound.
 * It then goes inactive for timer seconds, keeping TpEndCollider disabled until the countdown
 * ends.
 */
using UnityEngine;


public class teleporter : MonoBehaviour
{
    public GameObject tpOrigin;
    public GameObject tpEnd;
    public Collider TpEndCollider;
    public float timer;
    private float timerOrigin;
    public bool Activation;
    public AudioSource source;
    public AudioClip teleportationSound;
    // Start is called before the first frame update
    void Awake()
    {
        Activation = true;
        // Saves the inspector value of timer as the cooldown length, which is restored after each
        // teleport.
        timerOrigin = timer;
        TpEndCollider.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {  
        if(Activation == true){
            TpEndCollider.enabled = true;
        }
        if(Activation == false)
        {
            // TpEndCollider stays off until the cooldown ends.
            TpEndCollider.enabled = false;
            // With timer at 2, about two seconds of frame time pass before Activation is set back
            // to true.
            timer -= 1 * Time.deltaTime;

            if(timer <= 0)
            {
                Activation = true;
            }
        }
    }

    void OnTriggerEnter(Collider Other)
    {
        if( Other.tag == "Player")
        {
            if(Activation)
            {
                source.PlayOneShot(teleportationSound);
                Other.transform.position = tpEnd.transform.position;
                Activation = false;
                timer = timerOrigin;
            }

        }
    }
}
