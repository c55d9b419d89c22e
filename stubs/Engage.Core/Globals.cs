// Stand-in for the core library (Engage.Core), which cannot be had here: build modes and general constants.
namespace Engage.Core.Globals
{
    /// <summary>
    /// Environment a form is built for; Unspecified means "the current mode".
    /// </summary>
    public enum BuildMode
    {
        Unspecified = 0,
        Test = 1,
        UAT = 2,
        Production = 3
    }
}

namespace Engage.Core.Globals.Constants
{
    public static class General
    {
        /// <summary>
        /// Image shown where an image or thumbnail cannot be resolved.
        /// </summary>
        public const string ImageNotFoundURL = "/images/image-not-found.png";

        /// <summary>
        /// Line-break token that may stand in stored text beside the usual line breaks.
        /// </summary>
        public const string NewLine = "[# NewLine #]";
    }
}
