/*
 * Loads the XACT audio engine with its sound and wave banks once, on first access through
 * Instance, and plays cues by name from the sound bank. Each play call gets a new cue from the
 * bank and starts it, so repeated shots or explosions can overlap.
 */
using System;
using Microsoft.Xna.Framework.Audio;

namespace AsteroidsGame.Base_Objects
{
    /// <summary>
    /// Singleton game audio engine. This initializes the sound banks needed and
    /// allows the game to play audio.
    /// </summary>
    public sealed class GameAudioEngine {
        static volatile GameAudioEngine _manager;
        static object syncRoot = new Object();
        private SoundBank _sound;
        private WaveBank _wave;
        private AudioEngine _audioEngine;

        private GameAudioEngine()
        {
            // The engine is created first because both banks are built against it. The paths are
            // relative to the working directory.
            _audioEngine = new AudioEngine("Content\\Audio\\AmbushAudio.xgs");
            _sound = new SoundBank(_audioEngine, "Content\\Audio\\AmbushSound.xsb");
            _wave = new WaveBank(_audioEngine, "Content\\Audio\\AmbushWave.xwb");

        }

        public static GameAudioEngine Instance
        {
            get
            {
                if (_manager == null)
                {
                    lock (syncRoot)
                    {
                        // Checked again inside the lock so that two threads which both saw null
                        // build only one engine.
                        if (_manager == null)
                            _manager = new GameAudioEngine();
                    }
                }

                return _manager;
            }
        }

        public void PlayShotSound()
        {
            Cue shotCue = _sound.GetCue("Shot");
            shotCue.Play();
        }

        public void PlayExplosionSound()
        {
            Cue explosionCue = _sound.GetCue("Explosion");
            explosionCue.Play();
        }

        public void PlayTitleTrack()
        {
            Cue titleCue = _sound.GetCue("TitleSong");
            titleCue.Play();
        }
    }
}
