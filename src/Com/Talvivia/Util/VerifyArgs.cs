using System;
using System.Collections.Generic;

namespace Com.Talvivia.Util {
    /// <summary>
    /// The <code>VerifyArgs</code> class checks that method parameters values
    /// are correct.
    /// 
    /// This class throws various exceptions if they are not.
    /// </summary>
    public class VerifyArgs {
        
        /// <summary>
        /// Checks that <code>argumentValue</code> is a not <code>null</code>.
        /// </summary>
        /// <param name="argumentValue">The value of an argument.</param>
        /// <param name="argumentName">The name of the argument.</param>
        public static void IsNotNull (object argumentValue, string argumentName) {
            if (argumentValue == null) {
                throw new ArgumentNullException(argumentName);
            }
        }

        /// <summary>
        /// Checks that the string <code>argumentValue</code> is not 
        /// <code>null</code> and is not empty.
        /// </summary>
        /// <param name="argumentValue">The string argument.</param>
        /// <param name="argumentName">The name of the argument.</param>
        public static void IsStringNotNullOrEmpty (string argumentValue, string argumentName) {
            // The null check runs first so that null raises ArgumentNullException and only an
            // empty string reaches the ArgumentException below.
            IsNotNull(argumentValue, argumentName);
            if (String.IsNullOrEmpty(argumentValue)) {
                // The argument name is passed as the exception message.
                throw new ArgumentException(argumentName);
            }
        }


        /// <summary>
        /// Checks that the boolean <code>argumentValue</code> is <code>true</code>.
        /// </summary>
        /// <param name="argumentValue">The boolean argument value.</param>
        /// <param name="argumentName">The name of the argument.</param>
        public static void IsTrue(bool argumentValue, string argumentName) {
            if (!argumentValue) {
                throw new ArgumentException(String.Format("!!!Argument {0} must be true.", argumentName));
            }
        }

        /// <summary>
        /// Checks that the list is not <code>null</code> and is not empty.
        /// </summary>
        /// <typeparam name="T">A template type parameter</typeparam>
        /// <param name="argumentValue">The list</param>
        /// <param name="argumentName">The name of the argument</param>
        public static void IsListNotNullOrEmpty<T>(List<T> argumentValue, string argumentName) {
            // This must run before Count is read, so that a null list raises ArgumentNullException
            // rather than a NullReferenceException.
            VerifyArgs.IsNotNull(argumentValue, argumentName);
            // A list holding only null or default elements still passes, because only the count is
            // checked.
            if (argumentValue.Count == 0) {
                throw new ArgumentException(argumentName);
            }
        }

        /// <summary>
        /// Both bounds are inclusive: with min 1 and max 10, the values 1 and 10 pass while 0 and
        /// 11 throw. If min is greater than max, every value throws.
        /// </summary>
        public static void IsInRange (long argumentValue, long minValueRef, long maxValueRef, string argumentName) {
            if (argumentValue < minValueRef || argumentValue > maxValueRef) {
                throw new ArgumentOutOfRangeException(
                    String.Format(
                    "!!!Argument {0} must be in range [{1}, {2}].",
                    argumentName, minValueRef, maxValueRef));
            }
        }

        /// <summary>
        /// The <code>DoAssert</code> method performs no check.
        /// </summary>
        /// <param name="assertExpression">An asserted expression.</param>
        /// <param name="errorMsg">The error message.</param>
        public static void DoAssert(
            bool assertExpression,
            string errorMsg) {
        }
    }
}
