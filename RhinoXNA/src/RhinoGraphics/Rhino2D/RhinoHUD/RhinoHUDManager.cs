using System;
using System.Collections.Generic;
using RhinoXNA.RhinoGameObjects;
using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA.RhinoGraphics.Rhino2D.RhinoHUD;

namespace RhinoXNA.RhinoGraphics.Rhino2D.RhinoHUD
{
    /// <summary>
    /// The RhinoHUD Manager is used to update and draw your HUD - we recommend using the override provided in Rhino Levels
    /// for updating this after your loop is thru
    /// </summary>
    public sealed class RhinoHUDManager
    {
        /// <summary>
        /// This singleton field is not volatile, unlike the adapter's and the entity manager's.
        /// </summary>
        private static RhinoHUDManager _instance;
        /// <summary>
        /// These entities are updated and drawn after the level's own logic, so they appear above
        /// the world.
        /// </summary>
        private List<IRhinoGraphicsComponent> _entities;
        public List<IRhinoGraphicsComponent> Entities
        {
            get
            {
                return _entities;
            }
        }

        private static readonly object syncRoot = new Object();

        public static RhinoHUDManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                            _instance = new RhinoHUDManager();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// A constructor 
        /// </summary>
        private RhinoHUDManager()
        {
            _entities = new List<IRhinoGraphicsComponent>();
        }

        /// <summary>
        /// Adds a RhinoGraphicsComponent to the Entity Manager
        /// </summary>
        /// <param name="entity">The entity to add to the HUD Manager</param>
        public void AddEntity(IRhinoGraphicsComponent entity)
        {
            _entities.Add(entity);
        }

        /// <summary>
        /// Clears the HUD Manager
        /// </summary>
        public void Clear()
        {
            _entities.Clear();
        }

        /// <summary>
        /// Adds a list of RhinoGraphicsComponent's to the Entity Manager
        /// </summary>
        /// <param name="entities">The entities to add to the HUD Manager</param>
        public void AddEntities(List<IRhinoGraphicsComponent> entities)
        {
            foreach (IRhinoGraphicsComponent entity in entities)
            {
                _entities.Add(entity);
            }
        }

        public void RemoveEntity(String entityHandle)
        {
            // Removes every HUD item whose handle matches.
            _entities.RemoveAll((ir) => ir.Handle == entityHandle);
        }
    }
}
