using Intel.DSA.CommonCore.Interfaces;

namespace Intel.DSA.CommonCore.Controllers
{
    /// <summary>
    /// The kind of build, from the build configuration: a Debug build is a development build, a
    /// build with BETA defined a beta build, any other a production build.
    /// </summary>
    public class BuildKindController : IBuildKind
    {
        /// <inheritdoc />
        public bool IsProdBuild()
        {
            return !IsDevBuild() && !IsBetaBuild();
        }

        /// <inheritdoc />
        public bool IsBetaBuild()
        {
#if BETA
            return true;
#else
            return false;
#endif
        }

        /// <inheritdoc />
        public bool IsDevBuild()
        {
#if DEBUG
            return true;
#else
            return false;
#endif
        }
    }
}
