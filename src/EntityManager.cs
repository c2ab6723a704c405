/*
 * Holds every registered entity in one list, filled through the static Register shortcut on the
 * singleton instance, and answers radius queries by scanning the whole list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityManager : AutoSingleton<EntityManager>
{
    #region Private Variables

    private List<Entity> _entities = new List<Entity>(); 

    #endregion 

    #region Public Methods

    public static void Register(Entity entity)
    {
        Instance.RegisterEntity(entity);
    }

    public List<Entity> GetEntitiesInRadius(Vector3 position, float radius, Entity exclude)
    {
        List<Entity> entities = new List<Entity>();
        float radiusSqr = radius * radius;

        foreach (Entity entity in _entities)
        {
            if (entity == exclude)
                continue; 

            // Squared distances avoid a square root; radius 3 compares against 9, and the strict
            // bound drops an entity exactly on the edge.
            if ((position - entity.Position).sqrMagnitude < radiusSqr)
                entities.Add(entity); 
        }

        return entities; 
    }

    #endregion

    private void RegisterEntity(Entity entity)
    {
        _entities.Add(entity); 
    }
}
