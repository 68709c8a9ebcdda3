/*
 * Condition contract with a read-only IsTrue value, an Invalidated event and a settable Disabled
 * flag.
 */
using System;

namespace Rallavik.UseTerm.Abstract.Commands
{
    public interface Condition
    {
        bool IsTrue { get; }
        event EventHandler Invalidated;

        bool Disabled { get; set; }
    }
}
