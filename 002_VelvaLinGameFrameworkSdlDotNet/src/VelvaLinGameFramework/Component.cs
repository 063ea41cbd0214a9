/*
 * Base class for the objects the game updates and draws. Update runs the subclass hook and then
 * counts the call in Frames, while Render only runs its hook.
 */
namespace VelvaLin.GameFramework {
    public abstract class Component<TUpdateArgs, TRenderArgs>
        where TUpdateArgs : UpdateArgs
        where TRenderArgs : RenderArgs {

        public int Frames {
            get;
            private set;
        }

        public void Update(TUpdateArgs args) {
            UpdateImplementation(args);
            // Frames goes up after the hook, so it still reads 0 during the first
            // UpdateImplementation.
            ++this.Frames;
        }

        public void Render(TRenderArgs args) {
            RenderImplementation(args);
        }

        protected virtual void UpdateImplementation(TUpdateArgs args) {
        }

        protected virtual void RenderImplementation(TRenderArgs args) {
        }

    }

}
