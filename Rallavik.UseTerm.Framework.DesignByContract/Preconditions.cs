using System;

namespace Rallavik.UseTerm.Framework.DesignByContract
{
    using System.Collections;

    using Rallavik.UseTerm.Framework.DesignByContract.Exceptions;

    /// <summary>
    /// Preconditions class contains the helper methods to check preconditions in a readable manner. 
    /// No exceptions from this class are not handled or catched, as they mean a bug in the code.
    /// </summary>
    public static class Preconditions
    {
        #region Methods

        /// <summary>
        /// Ensures that an expression is of type T.
        /// </summary>
        /// <typeparam name="T">Type required</typeparam>
        /// <param name="expression">An object expression</param>
        public static void Is<T>(object expression, 
            string expressionText, out T expressionAsT) 
                        where T : class
        {
            // 'as' yields null both for a null input and for a value of another type, so one check
            // covers both. The class constraint is what allows 'as' here.
            expressionAsT = expression as T;

            if (expressionAsT == null)
            {
                // Example: Is<string>(5, "arg", out s) throws with "arg(System.Int32) is of type
                // System.String". For a null input the parenthesised type is left out, because
                // GetType cannot be called on null.
                throw new PreconditionViolatedException(expressionText 
                    + (expression == null ? string.Empty : "(" + expression.GetType().FullName + ")")
                    + " is of type " + typeof(T).FullName);
            }
        }

        /// <summary>
        /// Throws with expressionText as given, so pass a readable form of the condition, for
        /// example "count &gt; 0".
        /// </summary>
        public static void Ensure(bool arbitraryExpression, string expressionText)
        {
            if (!arbitraryExpression)
            {
                throw new PreconditionViolatedException(expressionText);
            }
        }

        /// <summary>
        /// Ensures that argument is not null
        /// </summary>
        /// <param name="expression">Object reference</param>
        public static void NotNull(object expression, string expressionText)
        {
            // The text states the expectation; "id" becomes "Precondition 'id is not null' is
            // violated".
            if (expression == null)
            {
                throw new PreconditionViolatedException(expressionText + " is not null");
            }
        }

        /// <summary>
        /// Ensures that argument is not null
        /// </summary>
        /// <param name="expression">Object reference</param>
        public static void NotEmpty(object expression, string expressionText)
        {
            // Overloads are chosen by static type. A collection, string or Guid passed as object,
            // or a collection without the non-generic ICollection such as a HashSet, ends up
            // here; a collection or string is checked through enumeration.
            if (expression == null)
            {
                throw new PreconditionViolatedException(expressionText + " is not null");
            }
            var enumerable = expression as IEnumerable;
            if (enumerable != null && !enumerable.GetEnumerator().MoveNext())
            {
                throw new PreconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Object reference</param>
        public static void NotEmpty(ICollection expression, string expressionText)
        {
            // Short-circuit keeps Count from being read on null. Only types that implement the
            // non-generic ICollection bind to this overload.
            if (expression == null || expression.Count == 0)
            {
                throw new PreconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">String</param>
        public static void NotEmpty(string expression, string expressionText)
        {
            // Whitespace-only strings pass this check. The wording here is "is not null or empty",
            // unlike the postcondition's "is not empty".
            if (string.IsNullOrEmpty(expression))
            {
                throw new PreconditionViolatedException(expressionText + " is not null or empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Int32</param>
        public static void NotEmpty(int expression, string expressionText)
        {
            // Zero counts as "empty" for every integral overload; negative values pass.
            if (expression == 0)
            {
                throw new PreconditionViolatedException(expressionText + " is not empty");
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
                throw new PreconditionViolatedException(expressionText + " is not empty");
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
                throw new PreconditionViolatedException(expressionText + " is not empty");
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
                throw new PreconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Single</param>
        public static void NotEmpty(float expression, string expressionText)
        {
            // -0.0f equals 0 and is rejected. NaN is never equal to 0, so it passes along with the
            // infinities.
            if (expression == 0)
            {
                throw new PreconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Double</param>
        public static void NotEmpty(double expression, string expressionText)
        {
            // Same as float: negative zero is rejected, while NaN and the infinities pass.
            if (expression == 0)
            {
                throw new PreconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Decimal</param>
        public static void NotEmpty(decimal expression, string expressionText)
        {
            // 0.00m compares equal to 0m regardless of scale and is rejected.
            if (expression == 0)
            {
                throw new PreconditionViolatedException(expressionText + " is not empty");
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
                throw new PreconditionViolatedException(expressionText + " is not empty");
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
                throw new PreconditionViolatedException(expressionText + " is not empty");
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
                throw new PreconditionViolatedException(expressionText + " is not empty");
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
                throw new PreconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or empty (check for null rederence applied first, 
        /// then - for empty value or zero-length )
        /// </summary>
        /// <param name="expression">Char</param>
        public static void NotEmpty(char expression, string expressionText)
        {
            // Only the character with code 0 is rejected; spaces and other whitespace pass.
            if (expression == 0)
            {
                throw new PreconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not an empty Guid
        /// </summary>
        /// <param name="expression">Guid</param>
        public static void NotEmpty(Guid expression, string expressionText)
        {
            // Only Guid.Empty fails; any other Guid passes.
            if (expression == Guid.Empty)
            {
                throw new PreconditionViolatedException(expressionText + " is not empty");
            }
        }

        /// <summary>
        /// Ensures that argument is not null or silly (check for null rederence applied first, then - for empty value or zero-length)
        /// </summary>
        /// <param name="expression">String</param>
        public static void NotSilly(string expression, string expressionText)
        {
            // Delegates to Utils.IsSilly, so null, empty and whitespace-only strings all fail.
            if (Utils.IsSilly(expression))
            {
                throw new PreconditionViolatedException(expressionText + " contains meaningful symbols");
            }
        }

        #endregion
    }
}
