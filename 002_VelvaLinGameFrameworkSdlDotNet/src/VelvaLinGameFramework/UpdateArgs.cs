/*
 * Empty base classes that game-specific argument types derive from to meet Component's generic
 * constraints.
 */
namespace VelvaLin.GameFramework {
    public class UpdateArgs {
    }

    public class RenderArgs {
    }

}
