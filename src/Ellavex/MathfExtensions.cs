namespace Ellavex
{
    public static class MathfExtensions
    {
        /// <summary>
        /// True for "yes", "true" or "1" in any case; anything else, null included, is false.
        /// </summary>
        public static bool parseBool(this string value)
        {
            return value != null && (value.stringsMatch("yes") || value.stringsMatch("true") || value == "1");
        }

        public static bool stringsMatch(this string value, string other)
        {
            return string.Equals(value, other, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
