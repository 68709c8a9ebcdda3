namespace Rallavik.UseTerm.Framework.DesignByContract.Exceptions
{
    using System;
    

    /// <summary>
    /// Base class that should be used when implementing a custom design by contract exception.
    /// </summary>
    public class DesignByContractException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DesignByContractException"/> class.
        /// </summary>
        protected DesignByContractException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignByContractException"/> class with a specified error message. 
        /// </summary>
        /// <param name="message"></param>
        protected DesignByContractException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignByContractException"/> class with a specified error message
        ///  and a reference to the inner exception that is the cause of this exception. 
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        protected DesignByContractException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
