/*
 * Plays one sound on a channel that it remembers, so the sound can be stopped and its volume
 * changed later. Channels are shared through Core and may be handed to another sound once this one
 * stops. For that reason IsPlaying also checks that the channel still holds this sound, and Stop
 * acts only when it does. Volume is kept in _volume and pushed onto the channel whenever a channel
 * is held.
 */
using System;
using System.IO;
using Raw = SdlDotNet.Audio;

namespace VelvaLin.GameFramework.SdlDotNet {

    public class Music : IDisposable {

        private Raw.Sound sound;
        private Raw.Channel channel;
        /// <summary>
        /// 128 is full volume in SDL_mixer.
        /// </summary>
        private int _volume = 128;

        public Music(byte[] data) {
            this.sound = new Raw.Sound(data);
        }

        public Music(string file) {
            this.sound = new Raw.Sound(file);
        }

        public Music(Stream stream) {
            // Reads as many bytes as the stream's Length reports, from the current position, and
            // decodes from that array.
            byte[] data = new BinaryReader(stream).ReadBytes((int)stream.Length);
            this.sound = new Raw.Sound(data);
        }

        public int Volume {
            get {
                if (this.channel != null) {
                    // Puts the stored volume back onto the channel, since another sound that
                    // reused the channel may have changed it.
                    if (this.channel.Volume != _volume) {
                        this.channel.Volume = _volume;
                    }
                    return this.channel.Volume;
                }
                else {
                    return _volume;
                }
            }
            set {
                if (this.channel != null) {
                    this.channel.Volume = value;
                }
                _volume = value;
            }
        }

        public bool IsPlaying {
            get {
                return this.channel != null && this.channel.Sound == this.sound && this.channel.IsPlaying();
            }
        }

        public void Play(bool loop) {
            if (IsPlaying == false) {
                // A fresh free channel is taken on each start; the old one may now belong to
                // another sound.
                this.channel = Core.FreeChannel;
                this.channel.Volume = this.Volume;
                this.channel.Play(this.sound, loop);
            }
        }

        public void Stop() {
            if (IsPlaying == true) {
                // Skipped when the channel has passed to another sound, so that sound keeps
                // playing.
                this.channel.Stop();
            }
        }

        public void Dispose() {
            // Stops first so the channel does not keep playing data that is about to be freed.
            Stop();
            this.sound.Dispose();
        }

    }

}
