// Stand-in for the engine's audio device (Uno.Audio), which cannot be had here: nothing is decoded
// or played. A channel keeps its position and pause state as time passes, as a playing one would.
using System.Diagnostics;

namespace Uno.Audio
{
    public enum PlayHint
    {
        None,
    }

    public class Sound
    {
        public Sound(Buffer data, PlayHint hint)
        {
        }

        /// <summary>Starts the sound looping on a new channel.</summary>
        public Channel PlayLoop()
        {
            return new Channel();
        }
    }

    public class Channel
    {
        readonly Stopwatch _playing = Stopwatch.StartNew();
        double _position;

        /// <summary>Seconds into the sound; it advances while the channel is not paused.</summary>
        public double Position
        {
            get { return _position + _playing.Elapsed.TotalSeconds; }
            set
            {
                _position = value;
                if (_playing.IsRunning)
                    _playing.Restart();
                else
                    _playing.Reset();
            }
        }

        public bool Pause
        {
            get { return !_playing.IsRunning; }
            set
            {
                if (value)
                    _playing.Stop();
                else
                    _playing.Start();
            }
        }
    }
}
