using System;
using System.Threading;
using Rallavik.UseTerm.Common.Utils.Data;

namespace Rallavik.UseTerm.Common.Localization.Exceptions
{
    /// <summary>
    /// Исключительная ситуация, возникающая,
    /// когда требуемый ресурс не найден.
    /// </summary>
    public class ResourceNotFoundException : Exception
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public ResourceNotFoundException(string resourceStringName) :
            base(String.Format("The resource with name '{0}' is not found for '{1}' culture", resourceStringName, Thread.CurrentThread.CurrentUICulture.EnglishName))
        {}
    }
}
