/*
 * Checks that a string equals the value of some public static string field of a given type, and
 * throws a UnityException naming the value and type when no field matches. The check exists only
 * in builds that define SPIRIT_BUBBLES_CI.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;

namespace alsanor.spiritbubbles
{
    public static class StringConstantsHelper
    {
        /// <summary>
        /// Without the SPIRIT_BUBBLES_CI symbol, calls to this method and the evaluation of their
        /// arguments are removed.
        /// </summary>
        [Conditional("SPIRIT_BUBBLES_CI")]
        public static void AssertThatMatchingFieldExists(Type type, string fieldValue)
        {
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo field in fields)
            {
                // The "as string" cast turns non-string fields into null, so they never match.
                string value = field.GetValue(null) as string;
                if (value != null && value == fieldValue)
                {
                    // Found matching value in this class, exit check
                    return;
                }
            }

            throw new UnityException(String.Format("Field with value {0} not found in class {1}", fieldValue, type.ToString()));
        }
    }
}
