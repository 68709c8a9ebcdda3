/*
 * Disposable reader whose Read method yields a sequence of Terms.
 */
using System;
using System.Collections.Generic;

namespace Rallavik.UseTerm.Abstract
{
    public interface TermReader: IDisposable
    {
        IEnumerable<Term> Read();
    }
}
