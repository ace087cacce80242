/*
 * Validates an email address with a single case-insensitive regular expression, returning whether
 * the whole string matches.
 */
using UnityEngine;
using System.Text.RegularExpressions;


namespace AlvoDor  {
    public class FHUtility  {

        public static bool IsValidEmail (string email) {

            var  emailRegEx = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|"
                + @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)"
                + @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";

            // IgnoreCase lets the lowercase-only character classes accept uppercase letters too.
            var regex = new Regex (emailRegEx, RegexOptions.IgnoreCase);
            return regex.IsMatch (email);
        }
        
    }

}
