/*
 * Shares mixer channels among Sound and Music. FreeChannel returns the first channel that is not
 * playing. When all are busy, it adds one channel and raises the mixer's channel count to match.
 * For example, three busy channels lead to the creation of channel 3 and a count of 4. The list
 * never shrinks.
 */
using System;
using System.Collections.Generic;
using SdlDotNet.Audio;

namespace VelvaLin.GameFramework.SdlDotNet {

    internal static class Core {

        private static List<Channel> channels = new List<Channel>();

        public static Channel FreeChannel {
            get {
                int i;
                for (i = 0; i < Core.channels.Count; ++i) {
                    if (!Core.channels[i].IsPlaying()) break;
                }
                if (i == Core.channels.Count) {
                    // Each channel's number equals its index in the list.
                    Core.channels.Add(new Channel(i));
                    Mixer.ChannelsAllocated = Core.channels.Count;
                }
                return Core.channels[i];
            }
        }

    }

}
