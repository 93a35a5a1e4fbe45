/*
 * Plays one audio file at a time through the Windows MCI command-string interface under the alias
 * given to the constructor. Play calls Stop on that alias first, converts the path to its short
 * form, then sends open and play-from-start commands.
 */
using System;
using System.Text;
using SOLVETRA.Win32;

namespace SOLVETRA.Audio
{
	public class MP3Player
	{
		private string alias = null;

		public MP3Player(string alias)
		{
			this.alias = alias;
		}

		public bool Play(string fileName)
		{
			this.Stop();

			bool playing = false;

			StringBuilder stringBuilder = new StringBuilder(new string(' ', 256));
			// A zero return means the short path could not be obtained, so nothing is opened and
			// Play returns false.
			if (DLLImports.GetShortPathName(fileName, stringBuilder, stringBuilder.Length) > 0)
			{
				int result = DLLImports.mciSendString( string.Format("open \"{0}\" type MPEGVideo alias {1}", stringBuilder.ToString(), alias), string.Empty, 0, IntPtr.Zero);
				int playResult = -1;
				if (result == 0)
				{
					playResult = DLLImports.mciSendString(string.Format("play {0} from 0", alias), string.Empty, 0, IntPtr.Zero);
				}
			
				playing = (playResult == 0);
			}

			return playing;
		}

		public bool Stop()
		{
			bool stopped = false;

			// Close is sent only after a successful stop, so Stop returns false when the alias has
			// nothing open.
			if (DLLImports.mciSendString(string.Format("stop {0}", alias),string.Empty, 0, IntPtr.Zero) == 0)
			{
				stopped = DLLImports.mciSendString(string.Format("close {0}", alias), string.Empty, 0, IntPtr.Zero) == 0;
			}

			return stopped;
		}
	}
}
