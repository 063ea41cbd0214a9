/*
 * Update arguments for the SdlDotNet backend; they add no members to UpdateArgs.
 */
namespace VelvaLin.GameFramework.SdlDotNet {
    public class SdlDotNetUpdateArgs : UpdateArgs {

        public SdlDotNetUpdateArgs() {
        }

    }

}
