using System;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Media;
using Landatro.CSuite.SharedClient.Services.VOIP;

namespace Landatro.CSuite.Droid.Services
{
    /// <summary>
    /// Call sounds and the loudspeaker. Tones are the app's raw resources, named as the call
    /// manager names them with or without extension and in any case, for example "busy.wav" or
    /// "Network_lost.wav". One tone plays at a time, in Util.mediaPlayer.
    /// </summary>
    public class AudioService : IAudioService
    {
        /// <summary>
        /// The tone an incoming call rings with when none is chosen.
        /// </summary>
        private const string DefaultRingtone = "Stepping_stones";

        public void SpeakerChange(bool speakerflag = false)
        {
            var audioManager = (AudioManager)Util.Context.GetSystemService(Context.AudioService);
            audioManager.SpeakerphoneOn = speakerflag;
        }

        /// <summary>
        /// A ringing tone repeats until it is stopped; other tones play once.
        /// </summary>
        public void StartRingtone(string strSelectedToneName, bool isRinging, TypeOfRingTone typeOfRingTone = TypeOfRingTone.CallsRingTones)
        {
            var tone = typeof(Resource.Raw).GetField(System.IO.Path.GetFileNameWithoutExtension(strSelectedToneName),
                BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (tone == null)
            {
                return;
            }
            Util.StopRingTone();
            Util.mediaPlayer = MediaPlayer.Create(Util.Context, (int)tone.GetValue(null));
            Util.mediaPlayer.Looping = isRinging;
            Util.mediaPlayer.Start();
        }

        public void StopRingtone()
        {
            Util.StopRingTone();
        }

        public void PlayRings(TypeOfRingTone typeOfRingTone, string strSelectedToneName = "")
        {
            StartRingtone(string.IsNullOrEmpty(strSelectedToneName) ? DefaultRingtone : strSelectedToneName, true, typeOfRingTone);
        }

        /// <summary>
        /// The call screen follows the proximity sensor itself (CallInProgressActivity), so there
        /// is nothing to start here.
        /// </summary>
        public void ProximitySensor()
        {
        }

        /// <summary>
        /// The names of the tones the app has.
        /// </summary>
        public Array GetRingtonesFiles(TypeOfRingTone ringTones = TypeOfRingTone.CallsRingTones)
        {
            return typeof(Resource.Raw).GetFields(BindingFlags.Public | BindingFlags.Static).Select(field => field.Name).ToArray();
        }
    }
}
