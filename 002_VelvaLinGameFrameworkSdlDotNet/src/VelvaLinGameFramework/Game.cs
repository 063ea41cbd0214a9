/*
 * Runs a game: each update and render goes to the current Phase, and the game can queue callbacks
 * to run a set number of updates later. ReserveProcess stores a callback with its frame count.
 * After each phase update, entries whose count is 1 or 0 run, and the rest go back in the queue
 * with one less. Phase must be set before the first Update or Render, since both call it directly.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace VelvaLin.GameFramework {
    public abstract class Game<TUpdateArgs, TRenderArgs> : Component<TUpdateArgs, TRenderArgs>
        where TUpdateArgs : UpdateArgs
        where TRenderArgs : RenderArgs {

        private List<KeyValuePair<uint, MethodInvoker>> reservedProcesses = new List<KeyValuePair<uint, MethodInvoker>>();

        public Phase<TUpdateArgs, TRenderArgs> Phase {
            get;
            set;
        }

        public abstract void Run();

        public abstract void Quit();

        public void ReserveProcess(uint delayFrames, MethodInvoker process) {
            this.reservedProcesses.Add(new KeyValuePair<uint, MethodInvoker>(delayFrames, process));
        }

        protected override void UpdateImplementation(TUpdateArgs args) {
            base.UpdateImplementation(args);
            this.Phase.Update(args);

            // The list is swapped for a new one before any callback runs, so a callback can call
            // ReserveProcess without changing the list being walked; such reservations wait for a
            // later update.
            var processes = this.reservedProcesses;
            this.reservedProcesses = new List<KeyValuePair<uint, MethodInvoker>>();
            foreach (var process in processes) {
                // Example: delay 2 is put back as 1 on the first update and runs on the second;
                // delay 0 or 1 runs on the next update.
                if (process.Key <= 1) {
                    process.Value();
                }
                else {
                    this.reservedProcesses.Add(new KeyValuePair<uint, MethodInvoker>(process.Key - 1, process.Value));
                }
            }
        }

        protected override void RenderImplementation(TRenderArgs args) {
            base.RenderImplementation(args);
            this.Phase.Render(args);
        }

    }

}
