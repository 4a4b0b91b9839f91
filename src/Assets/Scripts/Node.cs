/*
 * Declares a contract for nodes that expose a settable list of output objects.
 */
using System.Collections.Generic;
using UnityEngine;

public interface INode
{
    List<GameObject> Output {get;set;}
}
