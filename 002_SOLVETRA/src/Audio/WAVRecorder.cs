/*
 * Records audio to a WAV file through MCI command strings. StartRecording opens a waveaudio device
 * under the alias "capture", sets 16-bit stereo 44.1 kHz PCM and starts recording, and
 * StopRecording saves to a file and closes that alias, so the two are called in that order.
 */
using System;

namespace SOLVETRA {
  //-------------------------------------------------------------------------------
  #region Audio Namespace
  namespace Audio {
    //-------------------------------------------------------------------------------
    public class WAVRecorder {
      /// <summary>
      /// MCI Wrapper for recording directly to WAV
      /// </summary>
      public static void StartRecording() {
        int bitsPerSample = 16;
        int channels = 2;
        int samplesPerSec = 44100;

        // Worked values: 16 × 2 × 44100 / 8 = 176400 bytes per second, and 16 × 2 / 8 = 4 bytes of
        // block alignment per sample frame.
        int bytesPerSec = (bitsPerSample * channels * samplesPerSec) / 8;
        int alignment = (bitsPerSample * channels) / 8;
        string commandString = string.Format("set capture bitspersample {0} "
          + "channels {1} alignment {2} samplespersec {3} bytespersec {4} "
          + "format tag pcm wait", bitsPerSample, channels, alignment,
          samplesPerSec, bytesPerSec);

        // Open a new WAV recording
        Win32.DLLImports.mciSendString("open new type waveaudio alias capture", null, 0, IntPtr.Zero);
        Win32.DLLImports.mciSendString(commandString, null, 0, IntPtr.Zero);
        Win32.DLLImports.mciSendString("record capture", null, 0, IntPtr.Zero);
      }
      //-------------------------------------------------------------------------------
      /// <summary>
      /// MCI Wrapper for stopping recording
      /// </summary>
      public static void StopRecording(string filename) {
        // Quotes keep a path with spaces as one MCI argument; saving must come before close, which
        // releases the capture alias.
        string saveString = string.Format("save capture \"{0}\"", filename);
        Win32.DLLImports.mciSendString(saveString, null, 0, IntPtr.Zero);
        Win32.DLLImports.mciSendString("close capture", null, 0, IntPtr.Zero);
      }
    }
  }
  #endregion
}
