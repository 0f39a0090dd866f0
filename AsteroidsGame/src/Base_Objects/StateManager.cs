/*
 * Defines the game's states and one shared stack of them, created lazily on first access through
 * Instance. Push, Pop and Peek come from the inherited Stack<GameState>.
 */
using System;
using System.Collections.Generic;
using RhinoXNA.RhinoGraphics.Rhino2D;

namespace AsteroidsGame.Base_Objects
{
    public enum GameState
    {
        MainMenu,
        InGame,
        Paused,
        ForceQuit,
        CreditsMenu,
        HelpMenu,
        Reset,
        GameOver
    }
    /// <summary>
    /// This class implements a class that manages the multiple states
    /// that the game can be in.
    /// </summary>
    public sealed class StateManager : Stack<GameState>
    {
        static volatile StateManager _manager;
        static object syncRoot = new Object();

        public static StateManager Instance
        {
            get
            {
                if (_manager == null)
                {
                    lock (syncRoot)
                    {
                        // The second null check inside the lock keeps a racing thread from
                        // replacing an instance that has already been built.
                        if (_manager == null)
                            _manager = new StateManager();
                    }
                }
                
                return _manager;
            }
        }
    }
}
