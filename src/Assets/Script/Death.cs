/*
 * Keeps MechaSpider's parts kinematic with their MeshColliders off until its Battery raises
 * onDeath, then re-enables the colliders and physics so the parts fall apart. This object's own
 * Rigidbody is left out of the initial freeze.
 */
using System;
using UnityEngine;

public class Death : MonoBehaviour
{
	[SerializeField]
	private GameObject MechaSpider;
	[SerializeField]
	private bool Gravity; 
	
	private void Start ()
	{
		Battery battery = MechaSpider.GetComponent<Battery>();

		MeshCollider[] deadBody =
			MechaSpider.GetComponentsInChildren<MeshCollider>();


		foreach (MeshCollider body in deadBody)
		{
			body.enabled = false;
		}

		Rigidbody[] bodyRigidBody = MechaSpider.GetComponentsInChildren<Rigidbody>();
		Rigidbody halfOfProtoMan = gameObject.GetComponent<Rigidbody>();
		
		foreach (Rigidbody part in bodyRigidBody)
		{
			if (part != halfOfProtoMan)
			{
				part.useGravity = Gravity;
				part.isKinematic = true;
			}
		}
		
		battery.onDeath += Explode;

	}
	
	private void Update ()
	{

	}

	private void Explode(System.Object sender, EventArgs args)
	{
		
		// Needs a BoxCollider and a Rigidbody on this object. It disables the collider and makes
		// the body kinematic before releasing every Rigidbody under MechaSpider.
		gameObject.GetComponent<BoxCollider>().enabled = false;
		gameObject.GetComponent<Rigidbody>().isKinematic = true;

		MeshCollider[] deadBody =
			MechaSpider.GetComponentsInChildren<MeshCollider>();


		foreach (MeshCollider body in deadBody)
		{
			body.enabled = true;
		}

		Rigidbody[] bodyRigidBody = MechaSpider.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody part in bodyRigidBody)
		{
			part.isKinematic = false;
		}
	}
}
