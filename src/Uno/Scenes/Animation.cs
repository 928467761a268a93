using System;

namespace Uno.Scenes
{
	/// <summary>
	/// A timeline clock. While it plays, each Update moves CurrentTime on by the frame interval;
	/// every Update then has its owner sample the tracks at CurrentTime.
	/// </summary>
	public class Animation
	{
		readonly Action _sampleTracks;
		bool _playing;

		public Animation(Action sampleTracks)
		{
			_sampleTracks = sampleTracks;
		}

		public double CurrentTime { get; set; }

		public event Action Started;
		public event Action Stopped;

		public void Play()
		{
			if (_playing)
				return;
			_playing = true;
			if (Started != null)
				Started();
		}

		public void Stop()
		{
			if (!_playing)
				return;
			_playing = false;
			if (Stopped != null)
				Stopped();
		}

		public void Update()
		{
			if (_playing)
				CurrentTime += Application.FrameInterval;
			_sampleTracks();
		}
	}
}
