/*
 * Lays a path of copies of cube from this object to each object in Output and lights it red cube
 * by cube, passing the signal on to the targets' Cable components. Awake snaps the object to a
 * grid and registers it in the static AlreadyGenCube table. Start builds or reuses each path,
 * subscribes every target's handlers to this cable's events, and starts lighting when Emiter is
 * set. Reaching a path's last cube fires onTransmit, which starts any idle target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class Cable : MonoBehaviour
{
    [SerializeField]
    protected float SpaceBetweenPin;
    [SerializeField]
    protected float PinSize;
    [SerializeField]
    protected List<GameObject> Output;
    [SerializeField]
    protected GameObject cube;
    [SerializeField]
    protected bool Emiter; //Define an illuminator, start cable
    [SerializeField]
    protected float timeBeforeIllumination;



    //Pour eviter de generer 2 fois le meme cable, je le stocke dans un dictionnaire afin de le re-utiliser ( arrive quand 2 cables pointe sur le meme bout illuminable )
    static protected Dictionary<GameObject, Dictionary<GameObject,List<GameObject>>> AlreadyGenCube= new Dictionary<GameObject, Dictionary<GameObject, List<GameObject>>>();

    protected void Awake()
    {
        // Truncate, then round x and z to the nearest multiple of gridSize; y becomes 1. Example:
        // PinSize 1 and SpaceBetweenPin 1 give gridSize 2. x 5.7 is truncated to 5, 5 / 2 = 2.5
        // rounds to 2 (Mathf.Round picks the even value at .5), and x ends at 4.
        gameObject.transform.position = new Vector3((int)gameObject.transform.position.x, (int)gameObject.transform.position.y, (int) gameObject.transform.position.z);

        //Pour simplifié on s'aligne sur la grille
        Vector3 pos = gameObject.transform.position;

        float gridSize = (SpaceBetweenPin +1)*PinSize;

        gameObject.transform.position = new Vector3( Mathf.Round(pos.x / gridSize ) * gridSize,1,Mathf.Round(pos.z / gridSize) * gridSize);

        AlreadyGenCube.Add(gameObject, new Dictionary<GameObject, List<GameObject>>());
    }

    // Use this for initialization
    protected void Start()
    {
        if (Output != null)
        {
            foreach (var output in Output)
            {
                // If the target already built its path to this cable, the same list is shared. Its
                // cubes run from the target toward this cable, and the check below then skips
                // generation.
                if (AlreadyGenCube.ContainsKey(output) && AlreadyGenCube[output].ContainsKey(gameObject))
                {
                    AlreadyGenCube[gameObject].Add(output, AlreadyGenCube[output][gameObject]);
                }

                if (AlreadyGenCube[gameObject].ContainsKey(output))
                {
                    continue;
                }

                AlreadyGenCube[gameObject].Add(output, new List<GameObject>());


                Vector3 objPos = output.transform.position;
                Vector3 currentPos = gameObject.transform.position;

                //On genere jusqu'a ce qu'on est a la meme position que le point d'arriver.
                List<GameObject> zCubes = new List<GameObject>();
                List<GameObject> xCubes = new List<GameObject>();

                // Two legs make an L. With PinSize 1 from (0,1,0) to (3,1,2): x cubes at x 0 to 3
                // on z 0, then z cubes at x 3 for z 0 to 2.
                int total = (int)Mathf.Round(Mathf.Abs((currentPos.x - objPos.x)) / PinSize);
                int dir = (currentPos.x < objPos.x) ? 1 : -1;
                for (int j = 0; j < total + 1; j++)
                {

                    GameObject g = Instantiate(cube);
                    g.transform.position = new Vector3(currentPos.x + (PinSize * dir) * j, 1, currentPos.z);
                    xCubes.Add(g);

                }

                currentPos.x = (PinSize * dir) * total;


                total = (int)Mathf.Round(Mathf.Abs((currentPos.z - objPos.z)) / PinSize);
                dir = (currentPos.z < objPos.z) ? 1 : -1;
                for (int j = 0; j < total + 1; j++)
                {

                    GameObject g = Instantiate(cube);
                    g.transform.position = new Vector3(objPos.x, 1, currentPos.z + (PinSize * dir) * j);
                    // Inserting at the front and then calling Reverse leaves zCubes in creation
                    // order, from this object's z toward the target's.
                    zCubes.Insert(0, g);
                }

                zCubes.Reverse();

                AlreadyGenCube[gameObject][output].AddRange(xCubes);
                AlreadyGenCube[gameObject][output].AddRange(zCubes);
            }
        }


        // Every target needs a Cable component. All targets share one event, so reaching the end
        // of any single path signals every target.
        foreach (var output in Output)
        {
            Cable cab = output.GetComponent<Cable>();


            onTransmit += cab.startIlluminate;
            onEndTransmit += cab.endIlluminate;
        }
        


        if (Emiter)
        {
            foreach (var item in Output)
            {
                StartCoroutine(Illuminate(item));
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }




    //Le type d'allumage peut eetre differentes suivant le type de cable
    protected IEnumerator Illuminate(GameObject outputAimed)
    {
        // Lights one cube per timeBeforeIllumination seconds and fires onTransmit after the last
        // one. A non-emitter then stops, while an emitter restarts at index 0 and fires again
        // after each run.
        List<GameObject> cubes = AlreadyGenCube[gameObject][outputAimed];
        if (cubes.Count != 0)
        {
            int i = 0;
            while (i < cubes.Count)
            {
                cubes[i].GetComponent<MeshRenderer>().material.color = new Color(1, 0, 0);
                yield return new WaitForSeconds(timeBeforeIllumination);
                ++i;

                //Si on est arrivé en fin de ligne on signale au prochain
                if (i > cubes.Count - 1)
                {
                    if(onTransmit.GetInvocationList().Length != 0)
                        onTransmit(this, EventArgs.Empty);
                    if(!Emiter)
                        break;
                    i = 0;
                }
            }
        }
    }


    protected IEnumerator DeIlluminate(GameObject outputAimed)
    {
        List<GameObject> cubes = AlreadyGenCube[gameObject][outputAimed];
        if (cubes.Count != 0)
        {
            for (int i = 0; i < cubes.Count; ++i)
            {
                cubes[i].GetComponent<MeshRenderer>().material.color = new Color(0, 0, 0);
                yield return new WaitForSeconds(timeBeforeIllumination);
            }

            Emiter = false;
            if (onEndTransmit.GetInvocationList().Length != 0)
                onEndTransmit(this, EventArgs.Empty);
        }
    }







    public delegate void transmit(object sender, EventArgs args);


    public event transmit onTransmit;
    public event transmit onEndTransmit;

    //On est un succeseur, on attend un signal pour s'activer
    protected void startIlluminate(object sender, EventArgs args)
    {
        // The guard lets only the first signal start coroutines. Setting Emiter also makes those
        // runs loop until endIlluminate clears it.
        if (!Emiter)
        {
            Emiter = true;
            foreach (var item in Output)
            {
                StartCoroutine(Illuminate(item));
            }
        }
    }

    protected void endIlluminate(object sender, EventArgs args)
    {
        if (Emiter)
        {
            Emiter = false;
            foreach (var item in Output)
            {
                StartCoroutine(DeIlluminate(item));
            }
        }
    }
}
