/*
 * Managed layouts of iaxclient's native structs for events, audio devices, sounds and network
 * stats, so native memory can be read as C# values. Many fields are unsafe fixed buffers or
 * pointers, so using them needs an unsafe context.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Landatro.CSuite.SharedClient.Services.VOIP
{
    #region Structs
    /// <summary>
    /// Every member sits at offset 0, which makes this a union: one event kind fills it, and its
    /// size is that of the largest member, iaxc_ev_call_state, at 3 ints plus 4 × 256 bytes = 1036
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct iaxc_event
    {
        [FieldOffset(0)]
        public iaxc_ev_levels levels;
        [FieldOffset(0)]
        public iaxc_ev_text text;
        [FieldOffset(0)]
        public iaxc_ev_call_state call;
        [FieldOffset(0)]
        public iaxc_ev_netstats netstats;
        [FieldOffset(0)]
        public iaxc_ev_url url;
        [FieldOffset(0)]
        public iaxc_ev_video video;
        [FieldOffset(0)]
        public iaxc_ev_registration reg;
    }

    /// <summary>
    /// Wraps one event with a type and a next pointer; the union ev records no kind of its own, so
    /// type is what tells which of its members to read.
    /// </summary>
    public struct iaxc_event_mar
    {
        public unsafe IntPtr* next;
        public IntPtr type;
        public iaxc_event ev;
    }

    public struct iaxc_audio_device
    {
        public string name;
        public AudioCapability capabilities;
        public int devID;
    }

    /// <summary>
    /// next links one sound to another, and Play_sound takes this struct by reference.
    /// </summary>
    public struct iaxc_sound
    {
        public IntPtr data;
        public int len;
        public int malloced;
        public int channel;
        public int repeat;
        public int pos;
        public int id;
        public IntPtr next;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct iaxc_ev_levels
    {
        public float input;
        public float output;
    }
    [StructLayout(LayoutKind.Sequential)]
    public struct iaxc_ev_text
    {
        public int type;
        public int callNo;
        /// <summary>
        /// The text is held inline as 256 bytes rather than as a string, so it must be copied out
        /// of the fixed buffer before it can be read.
        /// </summary>
        public unsafe fixed byte message[256];
    }
    [StructLayout(LayoutKind.Sequential)]
    public struct iaxc_ev_call_state
    {
        public int callNo;
        public int state;
        public int format;
        public unsafe fixed byte remote[256];
        public unsafe fixed byte remote_name[256];
        public unsafe fixed byte local[256];
        public unsafe fixed byte local_context[256];
    }
    public struct iaxc_ev_netstats
    {
        public int callNo;
        public int rtt;
        public iaxc_netstat local;
        public iaxc_netstat remote;
    }

    public struct iaxc_netstat
    {
        public int jitter;
        public int losspct;
        public int losscnt;
        public int packets;
        public int delay;
        public int dropped; /* remote only */
        public int ooo; /* remote only */
    }

    public struct iaxc_ev_url
    {
        public int callNo;
        public int type;
        public unsafe fixed byte url[256];
    };
    public struct iaxc_ev_video
    {
        public int callNo;
        public int format;
        public int width;
        public int height;
        public unsafe void* data;
    };
    
    public struct iaxc_ev_registration
    {
        public int id;
        public int reply;
        public int msgcount;
    };
#endregion
}
