namespace Rallavik.UseTerm.Framework.DesignByContract.Exceptions
{
    using System;

    /// <summary>
    /// Raised when a precondition is not fullfilled.
    /// </summary>
    public class PreconditionViolatedException : DesignByContractException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PreconditionViolatedException"/> class.
        /// </summary>
        public PreconditionViolatedException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PreconditionViolatedException"/> class.
        /// </summary>
        /// <param name="conditionText">A string representation of the condition text that is violated.
        /// </param>
        public PreconditionViolatedException(string conditionText)
            : base(conditionText)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PreconditionViolatedException"/> class
        /// </summary>
        /// <param name="conditionText">A string representation of the condition text that is violated.
        /// </param>
        /// <param name="inner"></param>
        public PreconditionViolatedException(string conditionText, Exception inner)
            : base(conditionText, inner)
        {
        }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        public override string Message
        {
            get
            {
                // "id is not null" becomes "Precondition 'id is not null' is violated". After the
                // parameterless constructor, base.Message is the framework's default text, and
                // that text is quoted instead of a condition.
                return "Precondition '" + (base.Message ?? "") + "' is violated";
            }
        }
    }
}
