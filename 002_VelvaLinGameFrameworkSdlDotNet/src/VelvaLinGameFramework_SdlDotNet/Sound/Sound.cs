/*
 * Plays short one-shot effects. Each Play takes a free channel from Core and does not keep it, so
 * overlapping plays of the same effect sound together. No play can be stopped once started.
 */
using System;
using System.IO;
using Raw = SdlDotNet.Audio;

namespace VelvaLin.GameFramework.SdlDotNet {

    public class Sound : IDisposable {

        private Raw.Sound sound;

        public Sound(byte[] data) {
            this.sound = new Raw.Sound(data);
        }

        public Sound(string file) {
            this.sound = new Raw.Sound(file);
        }

        public Sound(Stream stream) {
            // Loads the whole stream into memory as in Music, reading as many bytes as its Length
            // reports.
            byte[] data = new BinaryReader(stream).ReadBytes((int)stream.Length);
            this.sound = new Raw.Sound(data);
        }

        // SDL_mixer's full volume, until one is set.
        public int Volume {
            get;
            set;
        } = 128;

        public void Play() {
            Raw.Channel channel = Core.FreeChannel;
            // The volume is applied per play, so a change affects only later plays.
            channel.Volume = this.Volume;
            channel.Play(this.sound);
        }

        public void Dispose() {
            this.sound.Dispose();
        }

    }

}
