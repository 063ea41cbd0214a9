// A stand-in for SdlDotNet (SDL.NET): sounds and mixer channels, played with SDL_mixer over Tao.Sdl.
using System;
using System.Runtime.InteropServices;
using Tao.Sdl;

namespace SdlDotNet.Audio {
    public class Sound : IDisposable {

        public Sound(byte[] data) {
            Mixer.Open();
            GCHandle pinned = GCHandle.Alloc(data, GCHandleType.Pinned);
            try {
                Load(SdlMixer.Mix_LoadWAV_RW(Sdl.SDL_RWFromMem(pinned.AddrOfPinnedObject(), data.Length), 1));
            }
            finally {
                pinned.Free();
            }
        }

        public Sound(string fileName) {
            Mixer.Open();
            Load(SdlMixer.Mix_LoadWAV(fileName));
        }

        internal IntPtr Handle {
            get;
            private set;
        }

        public void Dispose() {
            SdlMixer.Mix_FreeChunk(this.Handle);
            this.Handle = IntPtr.Zero;
        }

        private void Load(IntPtr chunk) {
            if (chunk == IntPtr.Zero) {
                throw new InvalidOperationException(SdlMixer.Mix_GetError());
            }
            this.Handle = chunk;
        }

    }

    public class Channel {

        private int index;

        public Channel(int index) {
            this.index = index;
        }

        // The sound that this channel plays now, or played last.
        public Sound Sound {
            get;
            private set;
        }

        public int Volume {
            get {
                return SdlMixer.Mix_Volume(this.index, -1);
            }
            set {
                SdlMixer.Mix_Volume(this.index, value);
            }
        }

        public void Play(Sound sound) {
            Play(sound, false);
        }

        public void Play(Sound sound, bool loop) {
            this.Sound = sound;
            SdlMixer.Mix_PlayChannel(this.index, sound.Handle, loop ? -1 : 0);
        }

        public void Stop() {
            SdlMixer.Mix_HaltChannel(this.index);
        }

        public bool IsPlaying() {
            return SdlMixer.Mix_Playing(this.index) != 0;
        }

    }

    public static class Mixer {

        public static int ChannelsAllocated {
            set {
                SdlMixer.Mix_AllocateChannels(value);
            }
        }

        // Audio opens when the first sound is made.
        internal static void Open() {
            int frequency, channels;
            short format;
            if (SdlMixer.Mix_QuerySpec(out frequency, out format, out channels) != 0) return;
            if (Sdl.SDL_InitSubSystem(Sdl.SDL_INIT_AUDIO) != 0
                || SdlMixer.Mix_OpenAudio(SdlMixer.MIX_DEFAULT_FREQUENCY, (short)SdlMixer.MIX_DEFAULT_FORMAT, SdlMixer.MIX_DEFAULT_CHANNELS, 1024) != 0) {
                throw new InvalidOperationException(SdlMixer.Mix_GetError());
            }
        }

    }

}
