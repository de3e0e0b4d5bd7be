/*
 * Declares an empty model class with only a parameterless constructor.
 */
namespace Intel.DSA.CommonCore.Models {
    public class ArcOutput {
        public ArcOutput() {
        }
    }
}
