/*
 * Command contract pairing a CanRun flag and its CanRunInvalidated event with a RunIfCan call that
 * returns a bool.
 */
using System;

namespace Rallavik.UseTerm.Abstract.Commands
{
    public interface Command
    {
        event EventHandler CanRunInvalidated;
        bool CanRun { get; }
        bool RunIfCan();
    }
}
