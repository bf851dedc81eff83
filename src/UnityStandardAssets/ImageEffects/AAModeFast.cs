/*
 * Defines an enum with one member, whose only named value is 1.
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum AAModeFast
    {
        /// <summary>
        /// Because this is set to 1, the default value 0 matches no member, so an unset field of
        /// this type holds an unnamed value.
        /// </summary>
        FXAA3Console = 1,
    }
}
