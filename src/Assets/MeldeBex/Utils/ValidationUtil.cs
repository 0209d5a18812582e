/*
 * Checks form input: most fields are trimmed and then matched against one anchored regular
 * expression each, while user names and passwords are checked only by length.
 */
using System.Text.RegularExpressions;

namespace Assets.MeldeBex.Utils
{
    /// <summary>
    /// Checks of the form fields. A null or empty value is never valid.
    /// </summary>
    public static class ValidationUtil
    {
        private const int MIN_PASSWORD_LENGTH = 6;
        private const int MIN_USERNAME_LENGTH = 3;
        // Facebook names are cut to this length before they are offered as user names.
        internal const int MAX_USERNAME_LENGTH = 25;

        private static readonly Regex EMAIL = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]{2,}$");
        /// <summary>
        /// A letter first, then up to 49 letters, spaces, apostrophes, hyphens or dots, so 1 to 50
        /// characters in all; digits fail. Countries use it too.
        /// </summary>
        private static readonly Regex NAME = new Regex(@"^\p{L}[\p{L} '\-\.]{0,49}$");
        /// <summary>
        /// A letter or digit first, 2 to 100 characters in all, slashes allowed.
        /// </summary>
        private static readonly Regex STREET = new Regex(@"^[\p{L}\d][\p{L}\d '\-\./]{1,99}$");
        /// <summary>
        /// At least one leading digit, then up to 9 more characters: 12a passes, a12 fails.
        /// </summary>
        private static readonly Regex STREET_NUMBER = new Regex(@"^\d+[\p{L}\d \-/]{0,9}$");
        /// <summary>
        /// 3 to 10 letters, digits, spaces or hyphens, starting with a letter or digit.
        /// </summary>
        private static readonly Regex ZIP_CODE = new Regex(@"^[\p{L}\d][\p{L}\d \-]{2,9}$");
        /// <summary>
        /// Like NAME, but parentheses and slashes are also allowed.
        /// </summary>
        private static readonly Regex CITY = new Regex(@"^\p{L}[\p{L} '\-\.()/]{0,49}$");

        public static bool IsEmailValid(string email)
        {
            return Matches(EMAIL, email);
        }

        public static bool IsPasswordValid(string password)
        {
            // Not trimmed, so spaces count toward the six characters.
            return password != null && password.Length >= MIN_PASSWORD_LENGTH;
        }

        public static bool IsUsernameValid(string username)
        {
            if (username == null)
            {
                return false;
            }
            // The trimmed length counts, so a name of only spaces fails.
            int length = username.Trim().Length;
            return length >= MIN_USERNAME_LENGTH && length <= MAX_USERNAME_LENGTH;
        }

        public static bool IsFirstNameValid(string firstName)
        {
            return Matches(NAME, firstName);
        }

        public static bool IsLastNameValid(string lastName)
        {
            return Matches(NAME, lastName);
        }

        public static bool IsStreetValid(string street)
        {
            return Matches(STREET, street);
        }

        public static bool IsStreetNumberValid(string streetNumber)
        {
            return Matches(STREET_NUMBER, streetNumber);
        }

        public static bool IsZipCodeValid(string zipCode)
        {
            return Matches(ZIP_CODE, zipCode);
        }

        public static bool IsCityValid(string city)
        {
            return Matches(CITY, city);
        }

        public static bool IsCountryValid(string country)
        {
            return Matches(NAME, country);
        }

        private static bool Matches(Regex regex, string value)
        {
            // Surrounding spaces never fail a field, and a blank value fails because every pattern
            // needs at least one character.
            return value != null && regex.IsMatch(value.Trim());
        }
    }
}
