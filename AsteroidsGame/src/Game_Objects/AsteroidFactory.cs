using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA;
using RhinoXNA.RhinoUtilities;
using RhinoXNA.RhinoGameObjects;
using AsteroidsGame.Base_Objects;

namespace AsteroidsGame.Game_Objects
{
    /// <summary>
    /// Description: This is the factory that creates, updates and stores the asteroids. 
    /// </summary>
    public sealed class AsteroidFactory
    {
        // The list of all the current asteroids.
        private List<Asteroid> _asteroids;
        /// <summary>
        /// Volatile together with the second null check inside the lock makes the lazy singleton
        /// build only one instance across threads.
        /// </summary>
        private static volatile AsteroidFactory _manager;
        private static object syncRoot = new Object();
        private List<string> _asteroidParams;
        // Counts every rock made, so each one gets a handle of its own.
        private int _asteroidNumber;

        /// <summary>
        /// Description: The private constructor for the asteroid factory.
        /// </summary>
        private AsteroidFactory() 
        {
            _asteroids = new List<Asteroid>();
        }

        /// <summary>
        /// Description: This method generates a new default asteroid with a random
        /// set of starting values for position and rotation. The scale stays the same as well as the movement direction.
        /// </summary>
        private void GenerateNewAsteroid()
        {
            // Positional parameters: type, texture, handle, then numeric values; WIDTH and HEIGHT
            // mark this as an asteroid.
            _asteroidParams = new List<string>
            {
                "Asteroid",
                "Sprites\\asteroid",
                "asteroid" + (_asteroidNumber++).ToString(),
                "0",  "0",  "0", "0.5", "0.5", "0.5", "true", "0", "0", 
                "WIDTH", "HEIGHT" // The last two values are exclusively for asteroids.
            };

            _asteroids.Add(new Asteroid(_asteroidParams, true));
        }

        /// <summary>
        /// This property returns the list of all asteroids.
        /// </summary>
        public List<Asteroid> Asteroids
        {
            get { return _asteroids; }
        }

        /// <summary>
        /// This property returns the instance of the Asteroid Factory class.
        /// </summary>
        public static AsteroidFactory Instance
        {
            get
            {
                if (_manager == null)
                {
                    lock (syncRoot)
                    {
                        if (_manager == null)
                            _manager = new AsteroidFactory();
                    }
                }

                return _manager;
            }
        }

        /// <summary>
        /// This method generates the default amount of asteroids at the start of the game. This method should only be used
        /// once in the game.
        /// </summary>
        /// <param name="asteroidCount">the number of asteroids to generate</param>
        public void GenerateDefaultAsteroids(int asteroidCount)
        {
            for (var count = 0; count < asteroidCount; ++count)
            {
                GenerateNewAsteroid();
            }
        }
        /// <summary>
        /// This method updates the list of every asteroids in unison.
        /// </summary>
        /// <param name="gameTime">the game time object</param>
        public void Update(GameTime gameTime)
        {
            for (var i = 0; i < _asteroids.Count; i++)
            {
                _asteroids[i].Update(gameTime);

                // Finds every other asteroid whose box overlaps this one, comparing by handle
                // rather than by reference.
                var list = _asteroids.FindAll(a => a.Handle != _asteroids[i].Handle && _asteroids[i].BasicBoundingBox.Intersects(a.BasicBoundingBox));
                // LastCollision is cleared once the rocks stop overlapping, so the same pair can
                // bounce again later.
                if (!list.Contains(_asteroids[i].LastCollision))
                {
                    _asteroids[i].LastCollision = null;
                }
                for (var j = 0; j < list.Count; j++)
                {
                    // A pair that has already bounced is not flipped again until the two part.
                    if (_asteroids[i].LastCollision == list[j] || list[j].LastCollision == _asteroids[i])
                        continue;

                    var distance = Vector2.Zero;

                    // The corners that are compared depend on which side and which half the other
                    // rock lies on, giving how deep the boxes overlap on each axis.
                    if (_asteroids[i].Position.X <= list[j].Position.X)
                    {
                        if (_asteroids[i].Position.Y <= list[j].Position.Y)
                        {
                            distance = new Vector2(Math.Abs(_asteroids[i].BasicBoundingBox.Right - list[j].BasicBoundingBox.Left),
                                                    Math.Abs(_asteroids[i].BasicBoundingBox.Bottom - list[j].BasicBoundingBox.Top));
                        }
                        else
                        {
                            distance = new Vector2(Math.Abs(_asteroids[i].BasicBoundingBox.Right - list[j].BasicBoundingBox.Left),
                                                    Math.Abs(_asteroids[i].BasicBoundingBox.Top - list[j].BasicBoundingBox.Bottom));

                        }
                    }
                    else
                    {
                        if (_asteroids[i].Position.Y <= list[j].Position.Y)
                        {
                            distance = new Vector2(Math.Abs(_asteroids[i].BasicBoundingBox.Left - list[j].BasicBoundingBox.Right),
                                                    Math.Abs(_asteroids[i].BasicBoundingBox.Bottom - list[j].BasicBoundingBox.Top));
                        }
                        else
                        {
                            distance = new Vector2(Math.Abs(_asteroids[i].BasicBoundingBox.Left - list[j].BasicBoundingBox.Right),
                                                    Math.Abs(_asteroids[i].BasicBoundingBox.Top - list[j].BasicBoundingBox.Bottom));
                        }
                    }

                    // A wider horizontal overlap means the rocks met from above or below, so Y is
                    // flipped; otherwise X is flipped.
                    if (distance.X >= distance.Y)
                    {
                        // Both rocks are flipped, once for each contact: from the other rock's turn,
                        // LastCollision skips the pair.
                        _asteroids[i].MovementDirection = new Vector2(_asteroids[i].MovementDirection.X, -_asteroids[i].MovementDirection.Y);
                        list[j].MovementDirection = new Vector2(list[j].MovementDirection.X, -list[j].MovementDirection.Y);
                    }
                    else if (distance.X < distance.Y)
                    {
                        _asteroids[i].MovementDirection = new Vector2(-_asteroids[i].MovementDirection.X, _asteroids[i].MovementDirection.Y);
                        list[j].MovementDirection = new Vector2(-list[j].MovementDirection.X, list[j].MovementDirection.Y);
                    }
                    _asteroids[i].LastCollision = list[j];

                }
            }
        }

        /// <summary>
        /// This method draws all of the asteroids this class is storing.
        /// </summary>
        public void Render()
        {
            foreach (var item in _asteroids)
            {
                item.Render();
            }
        }

        public void SplitAsteroid(Asteroid asteroid)
        {
            // Rocks with MaxHealth of 1 or less are removed without splitting, which ends the
            // chain.
            if (asteroid.MaxHealth > 1)
            {
                
                for (var i = 0; i < 2; ++i)
                {
                    // The modifier mirrors the X direction, so the two halves leave in opposite
                    // horizontal directions.
                    var modifier = 1;
                    if (i == 1)
                    {
                        modifier = -1;
                    }

                    // Halves take half the scale and half the MaxHealth in integer division, so 4
                    // becomes 2 and then 1.
                    _asteroidParams = new List<string>
                    {
                        "Asteroid",
                        "Sprites\\asteroid",
                        "asteroid" + (_asteroidNumber++).ToString(),
                        asteroid.Position.X.ToString(), asteroid.Position.Y.ToString(), "0", 
                        (asteroid.Scale.X / 2.0f).ToString(), (asteroid.Scale.Y / 2.0f).ToString(), "0.5", "true", "0", "0", 
                        "WIDTH", "HEIGHT", (asteroid.MaxHealth / 2).ToString(), 
                        (modifier * asteroid.MovementDirection.X).ToString(), asteroid.MovementDirection.Y.ToString(), modifier.ToString()
                    };

                    _asteroids.Add(new Asteroid(_asteroidParams, false));
                }
                
            }

            // The parent is removed after its halves are added.
            _asteroids.Remove(asteroid);
        }

        /// <summary>
        /// This method removes all asteroids in the class.
        /// </summary>
        public void Clear()
        {
                _asteroids.Clear();
        }
    }
}
