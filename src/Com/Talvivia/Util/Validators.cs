/*
 * Static checks for form input, each returning a new ValidationResult. Message is filled from
 * localized strings only when a check fails.
 */
using System;
using System.Text.RegularExpressions;
using Com.Talvivia.Localization;

namespace Com.Talvivia.Util
{
    public class Validators
    {
        private const string MATCH_EMAIL_PATTERN = @".+@.+";
        private const int MIN_FIELD_LENGTH = 4;

        //email
        public static ValidationResult IsEmailValid(String email)
        {
            ValidationResult result = new ValidationResult();

            // Null and empty input fail with the same message as a malformed address.
            if ((null != email) && (!"".Equals(email)))
            {
                result.Result = Regex.IsMatch(email, MATCH_EMAIL_PATTERN);

                if (!result.Result)
                    result.Message = Localize.LocalizeString("validator.email.STRING");
            }
            else
            {
                result.Result = false;
                result.Message = Localize.LocalizeString("validator.email.STRING");

            }

            return result;
        }

        //null or empty
        public static ValidationResult IsNotNullOrEmpty(String field, String label)
        {
            return IsNotNullOrEmpty(field, label, null);
        }

        public static ValidationResult IsNotNullOrEmpty(String field, String label, String errorMessageKey)
        {
            ValidationResult result = new ValidationResult();

            if ((null != field) && (!"".Equals(field)))
            {
                result.Result = true;
            }
            else
            {
                result.Result = false;

                // A non-empty errorMessageKey replaces the generic message, and the label is then
                // not used.
                if (errorMessageKey != null && errorMessageKey.Length > 0)
                {
                    result.Message = Localize.LocalizeString(errorMessageKey);
                }
                else
                {
                    result.Message = Localize.LocalizeString("validator.field.STRING", "", new string[] { label });
                }
            }

            return result;
        }

        //passwords
        public static ValidationResult IsPasswordsEqual(String value1, String value2)
        {
            ValidationResult result = new ValidationResult();

            // The comparison is ordinal and case-sensitive, and two empty values fail even though
            // they match.
            if (!string.IsNullOrEmpty(value1) && !string.IsNullOrEmpty(value2) && value1.Equals(value2))
            {
                result.Result = true;
            }
            else
            {
                result.Result = false;
                result.Message = Localize.LocalizeString("validator.password.STRING");
            }

            return result;
        }

        //size
        public static ValidationResult MinFieldSize(String field, String label)
        {
            ValidationResult result = new ValidationResult();

            // MIN_FIELD_LENGTH is 4, so "abc" fails, "abcd" passes and null fails.
            if (null != field && field.Length >= MIN_FIELD_LENGTH)
            {
                result.Result = true;
            }
            else
            {
                result.Result = false;

                // The message receives the label and the minimum length "4" as its arguments.
                result.Message = Localize.LocalizeString("validator.min.STRING", "", new string[] { label, MIN_FIELD_LENGTH.ToString() });
            }

            return result;

        }


    }
}
