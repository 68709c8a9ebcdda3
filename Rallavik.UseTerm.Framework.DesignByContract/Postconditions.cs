namespace Rallavik.UseTerm.Framework.DesignByContract
{
    using System.Collections;

    using Rallavik.UseTerm.Framework.DesignByContract.Exceptions;

    /// <summary>
    /// Postconditions class contains the helper methods to check post condition in a readable manner.
    /// </summary>
    public static class Postconditions
    {
        #region Methods

        /// <summary>
        /// Ensures post condition
        /// </summary>
        /// <param name="arbitraryExpression">Any condition</param>
        public static void Ensure(bool arbitraryExpression, string expressionText)
        {
            // expressionText becomes the message as given; the exception's Message property wraps
            // it as "Postcondition '<text>' is violated".
            if (!arbitraryExpression)
            {
                throw new PostconditionViolatedException(expressionText);
            }
        }

        /// <summary>
        /// Ensures that argument is not null
        /// </summary>
        /// <param name="expression">Object reference</param>
        public static void NotNull(object expression, string expressionText)
        {
            // The text describes the expected state, not the failure. For example, "result" yields
            // "Postcondition 'result is not null' is violated".
            if (expression == null)
            {
                throw new PostconditionViolatedException(expressionText + " is not null");
            }
        }

        /// <summary>
        /// Ensures that argument is not null
        /// </summary>
        /// <param name="expression">Object reference</param>
        public static void NotEmpty(object expression, string expressionText)
        {
            // Overloads are picked at compile time from the argument's static type. A collection
            // or string held in an object variable, or a collection without the non-generic
            // ICollection such as a HashSet, lands here and is checked through enumeration.
            if (expression == null)
            {
                throw new PostconditionViolatedException(expressionText + " is not null");
            }
            var enumerable = expression as IEnumerable;
            if (enumerable != null && !enumerable.GetEnumerator().MoveNext())
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Object reference</param>
        public static void NotEmpty(ICollection expression, string expressionText)
        {
            // The || short-circuits, so Count is never read on null. Only types that implement the
            // non-generic ICollection, such as arrays and List<T>, reach this overload.
            if (expression == null || expression.Count == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">String</param>
        public static void NotEmpty(string expression, string expressionText)
        {
            // Whitespace-only text passes here; use NotSilly to reject it as well.
            if (string.IsNullOrEmpty(expression))
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Int32</param>
        public static void NotEmpty(int expression, string expressionText)
        {
            // In the numeric overloads zero stands for "empty", and every other value, negatives
            // included, passes.
            if (expression == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">UInt32</param>
        public static void NotEmpty(uint expression, string expressionText)
        {
            if (expression == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Int64</param>
        public static void NotEmpty(long expression, string expressionText)
        {
            if (expression == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">UInt64</param>
        public static void NotEmpty(ulong expression, string expressionText)
        {
            if (expression == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Single</param>
        public static void NotEmpty(float expression, string expressionText)
        {
            // Negative zero equals 0 and is rejected. NaN never compares equal to 0, so it passes,
            // as do the infinities.
            if (expression == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Double</param>
        public static void NotEmpty(double expression, string expressionText)
        {
            // Same rule as for float: -0.0 is rejected, while NaN and the infinities pass.
            if (expression == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Decimal</param>
        public static void NotEmpty(decimal expression, string expressionText)
        {
            // Decimal equality ignores scale, so 0.00m is rejected just like 0m.
            if (expression == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Byte</param>
        public static void NotEmpty(byte expression, string expressionText)
        {
            if (expression == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">SByte</param>
        public static void NotEmpty(sbyte expression, string expressionText)
        {
            if (expression == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Int16</param>
        public static void NotEmpty(short expression, string expressionText)
        {
            if (expression == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">UInt16</param>
        public static void NotEmpty(ushort expression, string expressionText)
        {
            if (expression == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Char</param>
        public static void NotEmpty(char expression, string expressionText)
        {
            // Only the character with code 0 is rejected; ' ' and other whitespace characters
            // pass.
            if (expression == 0)
            {
                throw new PostconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or silly (check for null rederence applied first, then - for empty value or zero-length)
        /// </summary>
        /// <param name="expression">String</param>
        public static void NotSilly(string expression, string expressionText)
        {
            // This is the same test as Utils.IsSilly, written inline. As with the other checks,
            // the text names what was expected, so a blank name "title" reads "Postcondition
            // 'title contains meaningful symbols' is violated".
            if (string.IsNullOrEmpty(expression) || !Utils.NonSillyStringRegEx.IsMatch(expression))
            {
                throw new PostconditionViolatedException(expressionText + " contains meaningful symbols");
            }
        }

        #endregion
    }
}
