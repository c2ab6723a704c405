/*
 * Base for anything registered for neighbour lookups or driven by machines.
 */
using UnityEngine;

public class Entity
{
    public Vector3 Position { get; set; }
}
