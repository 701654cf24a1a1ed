using System;
using System.IO;
using Android.Media;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Records a voice message from the microphone into a WAV file (16-bit mono PCM, 16 kHz).
    /// RecordVoice blocks its thread until IsRecording is cleared and StopRecording is called,
    /// then writes the file and returns its path.
    /// </summary>
    public static class RecordVoiceWaveFile
    {
        private const int SampleRate = 16000;
        private static AudioRecord recorder;

        public static bool IsRecording { get; set; }

        /// <summary>
        /// The file goes to the chat's folder (made on first use), where sending renames it.
        /// </summary>
        public static string RecordVoice(string friendId)
        {
            var filePath = SharedUtils.LocalFileDirectory(friendId, $"AUD_SM{Util.GetDateFileFormat}.wav", ActorSystemRefs.ActiveAccount);
            int bufferSize = AudioRecord.GetMinBufferSize(SampleRate, ChannelIn.Mono, Encoding.Pcm16bit);
            var buffer = new byte[bufferSize];
            using (var pcm = new MemoryStream())
            {
                recorder = new AudioRecord(AudioSource.Mic, SampleRate, ChannelIn.Mono, Encoding.Pcm16bit, bufferSize);
                recorder.StartRecording();
                while (IsRecording)
                {
                    int read = recorder.Read(buffer, 0, buffer.Length);
                    if (read > 0)
                    {
                        pcm.Write(buffer, 0, read);
                    }
                }
                recorder.Release();
                recorder = null;
                WriteWaveFile(filePath, pcm.ToArray());
            }
            return filePath;
        }

        public static void StopRecording()
        {
            recorder?.Stop();
        }

        /// <summary>
        /// The 44-byte RIFF header of a PCM WAV file, then the samples.
        /// </summary>
        private static void WriteWaveFile(string filePath, byte[] samples)
        {
            const short channels = 1, bitsPerSample = 16;
            using (var writer = new BinaryWriter(File.Create(filePath)))
            {
                writer.Write("RIFF".ToCharArray());
                writer.Write(36 + samples.Length);
                writer.Write("WAVEfmt ".ToCharArray());
                writer.Write(16);
                writer.Write((short)1);
                writer.Write(channels);
                writer.Write(SampleRate);
                writer.Write(SampleRate * channels * bitsPerSample / 8);
                writer.Write((short)(channels * bitsPerSample / 8));
                writer.Write(bitsPerSample);
                writer.Write("data".ToCharArray());
                writer.Write(samples.Length);
                writer.Write(samples);
            }
        }
    }
}
