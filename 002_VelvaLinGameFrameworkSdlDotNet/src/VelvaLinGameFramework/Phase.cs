/*
 * Base class for one game stage; Game forwards update and render to its current Phase.
 */
namespace VelvaLin.GameFramework {
    public abstract class Phase<TUpdateArgs, TRenderArgs> : Component<TUpdateArgs, TRenderArgs>
        where TUpdateArgs : UpdateArgs
        where TRenderArgs : RenderArgs {
    }

}
