/*
 * Shows the window fullscreen without a cursor, closes it on Escape, and keeps a looping song in
 * step with Animation. Starting the animation seeks the song to the animation's current time and
 * plays it; stopping the animation pauses it.
 */
using Uno;
using Uno.Audio;
using Uno.Platform;
using Uno.Scenes;

namespace MiveLix
{
	public class MusicPlayer
	{
		private readonly Channel _channel;
		private Animation _animation;
		
		public Animation Animation
		{
			get { return _animation;}
			set { 
				_animation = value;
				_animation.Started += AnimationStarted;
				_animation.Stopped += AnimationStopped;
			}
		}

		void ExitOnEsc(object sender, KeyEventArgs e)
		{
			if (Keys.Escape == e.KeyCode)
				Uno.Application.Window.Close();
		}

		public MusicPlayer()
		{
			Uno.Application.Window.Title = "Lorsara - Expontential Growth";

			Uno.Application.Window.Fullscreen = true;
			Uno.Application.Window.KeyDown += ExitOnEsc;
			Uno.Application.Window.Cursor = Uno.Platform.PointerCursor.None;

			var song = AppBundleRegistry.Get(17) as Sound;
			
			_channel = song.PlayLoop();
			// Pauses at once so nothing sounds before the animation starts.
			_channel.Pause = true;
		}	
		
		void AnimationStarted() {
			_channel.Position = _animation.CurrentTime;
			_channel.Pause = false;
		}
		
		void AnimationStopped() {
			_channel.Pause = true;
		}
	}
}
