namespace Rallavik.UseTerm.Framework.DesignByContract.Exceptions
{
    using System;

    /// <summary>
    /// Raised when a post condition is violated.
    /// </summary>
    public class PostconditionViolatedException : DesignByContractException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PostconditionViolatedException"/> class.
        /// </summary>
        public PostconditionViolatedException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PostconditionViolatedException"/> class
        /// </summary>
        /// <param name="conditionText">A string representation of the condition text that is violated.
        /// </param>
        public PostconditionViolatedException(string conditionText)
            : base(conditionText)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PostconditionViolatedException"/> class
        /// 
        /// </summary>
        /// <param name="conditionText">A string representation of the condition text that is violated.
        /// </param>
        /// <param name="inner"></param>
        public PostconditionViolatedException(string conditionText, Exception inner)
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
               // The condition text is wrapped in a fixed frame: "x is not null" becomes
               // "Postcondition 'x is not null' is violated". After the parameterless constructor,
               // base.Message holds the framework's default "Exception of type ... was thrown."
               // text, which ends up inside the quotes.
               return "Postcondition '" + (base.Message ?? string.Empty) + "' is violated";
            }
        }
    }
}
