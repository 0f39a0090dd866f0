using System;
using System.Collections.Generic;
using System.Linq;

namespace RhinoXNA.RhinoGameObjects
{
    /// <summary>
    /// This is a Rhino Entity Manager - it is recommended that you use on for dealing with your levels and game.
    /// Also what it is is essentially a big list, but i felt that gave the wrong connotations, and thus created it.
    /// </summary>
    public sealed class RhinoEntityManager
    {
        /// <summary>
        /// The list is static but is created by the private constructor, so it is null until
        /// Instance has been read once.
        /// </summary>
        private static List<IRhinoGraphicsComponent> _entities;
        public List<IRhinoGraphicsComponent> Entities
        {
            get
            {
                return _entities;
            }
        }

        /// <summary>
        /// Same lazy double-checked singleton as the adapter.
        /// </summary>
        private static volatile RhinoEntityManager _manager;
        private static readonly object syncRoot = new Object();

        /// <summary>
        /// Creates a new EntityManager
        /// </summary>
        private RhinoEntityManager()
        {
            _entities = new List<IRhinoGraphicsComponent>();
        }

        /// <summary>
        /// THE WAY TO GET THE ENTITY MANAGER
        /// </summary>
        public static RhinoEntityManager Instance
        {
            get
            {
                if (_manager == null)
                {
                    lock (syncRoot)
                    {
                        if (_manager == null)
                            _manager = new RhinoEntityManager();
                    }
                }

                return _manager;
            }
        }

        /// <summary>
        /// Adds an Entity to the Entity Manager
        /// </summary>
        /// <param name="entity">Entity to add</param>
        public void AddEntity(IRhinoGraphicsComponent entity)
        {
            // Duplicates are not checked; the same object added twice is updated and rendered
            // twice.
            _entities.Add(entity);
        }

        /// <summary>
        /// Adds a list of entities to the entity manager
        /// </summary>
        /// <param name="entities">A list of entities to be added to the entity manager</param>
        public void AddEntities(List<IRhinoGraphicsComponent> entities)
        {
            // Throws if entities is null; entries are appended in order after the existing ones.
            foreach (IRhinoGraphicsComponent entity in entities)
            {
                _entities.Add(entity);
            }
        }

        /// <summary>
        /// Clears the entity manager entirely
        /// </summary>
        public void Clear()
        {
            _entities.Clear();
        }

        /// <summary>
        /// Removes an entity using the handle specified in the RhinBaseObject Class
        /// </summary>
        /// <param name="entityHandle">handle of an entity to remove from the manager</param>
        public void RemoveEntity(String entityHandle)
        {
            // Every entity with a matching handle is removed, not just the first; a handle that
            // matches nothing leaves the list unchanged.
            _entities.RemoveAll((ir) => ir.Handle == entityHandle);
        }
    }
}
