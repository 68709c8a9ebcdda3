using System.Collections.Generic;
using System;

namespace Rallavik.UseTerm.Abstract.Store
{
    /// <summary>
    /// Terms are addressed by string Id. TryGetById reports a miss through its bool result rather
    /// than a null term.
    /// </summary>
    public interface Repository
    {
        IEnumerable<Term> GetAll ();

        /// <summary>
        /// Saves terms to the repository.
        /// </summary>
        /// <param name="handlerOnDuplicateFound">
        /// The handler called when duplicate found.
        /// Handler is called instead of save operation and is responsible for performing appropriate actions.
        /// For example, it could show dialog, that user can use to determine whether to save duplicate term or not.
        /// </param>
        void SaveAll (IEnumerable<Term> terms, Action<Term> handlerOnDuplicateFound);

        bool IsEmpty();

        bool TryGetById(string id, out Term term);
    }
}
